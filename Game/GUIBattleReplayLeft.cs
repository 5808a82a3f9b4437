/*
 * Replay control panel that pauses and resumes a battle replay and cycles its playback speed by
 * writing BattleManager.BattleScale, keeping a speed label, a row of up to four progress markers
 * and the play/pause icons in step. Show resets the panel to x1 and running. Pausing stores the
 * current scale and writes zero; resuming writes the stored value back. The speed button does
 * nothing while paused, so the stored scale always matches the selected speed.
 */
using UnityEngine;
using Protocol;

public class GUIBattleReplayLeft : GUIBase
{    
    /// <summary>
    /// Progress markers lit from the left by SetProcessNumber; the speed cases light one to four of
    /// them, so every slot needs an object assigned.
    /// </summary>
    public UnityEngine.GameObject[] mb_vProcessArray = new UnityEngine.GameObject[4];
    public UILabel mb_vSpeed;
    public UnityEngine.GameObject mb_vIconPlay;
    public UnityEngine.GameObject mb_vIconPause;
    public UnityEngine.GameObject mb_vProcess;

    private GUIBattleReplayLeft.SpeedType mb_eSpeedType;
    private bool mb_bPause;
    /// <summary>
    /// Scale captured at the moment of pausing and written back on resume.
    /// </summary>
    private Fix64 mb_fSaveScale;

    /// <summary>
    /// Ordered so that adding one and wrapping at ST_MAX steps through the speeds; ST_MAX is only
    /// the count (4) and is never a selected value.
    /// </summary>
    private enum SpeedType
    {
        ST_HALF,
        ST_ONE,
        ST_TWO, 
        ST_FOUR,
        ST_MAX,
    }

	public override void Show ()
    {
		base.Show ();
        mb_eSpeedType = SpeedType.ST_ONE;
        BattleManager.Instance.BattleScale = (Fix64)1;
        mb_vSpeed.text = "x1";
        SetProcessNumber(2);
        
        mb_vIconPlay.SetActive(false);
        mb_vIconPause.SetActive(true);
        GUIHelper.SetGameObjectGray(mb_vSpeed.gameObject, false);
        GUIHelper.SetGameObjectGray(mb_vProcess, false);

        mb_eSpeedType = SpeedType.ST_ONE;
        mb_bPause = false;
	}

    public void OnClickBtnQuit()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        GUICommonManager.Instance.ShowGameDialog(GUIHelper.RETURN_MAIN_CITY_TIP, GUIHelper.GameDialogType.GDT_CONFIRM);

        EventDelegate vDelegate = new EventDelegate(new EventDelegate.Callback(ConfirmQuit));
        GUICommonManager.Instance.RegisterDialogOKCallback(vDelegate);
    }

    public void ConfirmQuit()
    {
        // 切换到主城
        WorldManager.Instance.ChangeToMainCity();
    }

    public void OnClickBtnPause()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        
        // Pausing keeps the live scale before zeroing it and grays the speed label and markers to
        // show they are inert until resume.
        if (!mb_bPause)
        {
            mb_fSaveScale = BattleManager.Instance.BattleScale;
            BattleManager.Instance.BattleScale = Fix64.Zero;

            mb_bPause = true;

            GUIHelper.SetGameObjectGray(mb_vSpeed.gameObject, true);
            GUIHelper.SetGameObjectGray(mb_vProcess, true);
        }
        else
        {
            BattleManager.Instance.BattleScale = mb_fSaveScale;

            mb_bPause = false;

            GUIHelper.SetGameObjectGray(mb_vSpeed.gameObject, false);
            GUIHelper.SetGameObjectGray(mb_vProcess, false);
        }

        mb_vIconPlay.SetActive(mb_bPause);
        mb_vIconPause.SetActive(!mb_bPause);
    }

    public void OnClickBtnSpeed()
    {
        // Changing speed here would write a nonzero scale and restart playback while the panel
        // still shows paused, and the saved scale would no longer match.
        if (mb_bPause)
        {
            return;
        }

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // Wraps ST_ONE → ST_TWO → ST_FOUR → ST_HALF → ST_ONE; e.g. ST_FOUR is 3, and (3 + 1) % 4 =
        // 0 gives ST_HALF.
        mb_eSpeedType = (GUIBattleReplayLeft.SpeedType)(((int)mb_eSpeedType + 1) % (int)GUIBattleReplayLeft.SpeedType.ST_MAX);

        // The scale written is the reciprocal of the speed shown: "x0.5" writes 2, "x2" writes 0.5
        // and "x4" writes 0.25.
        switch(mb_eSpeedType)
        {
            case GUIBattleReplayLeft.SpeedType.ST_HALF:
                BattleManager.Instance.BattleScale = (Fix64)2.0f;
                mb_vSpeed.text = "x0.5";
                SetProcessNumber(1);
                break;

            case GUIBattleReplayLeft.SpeedType.ST_ONE:
                BattleManager.Instance.BattleScale = (Fix64)1;
                mb_vSpeed.text = "x1";
                SetProcessNumber(2);
                break;

            case GUIBattleReplayLeft.SpeedType.ST_TWO:
                BattleManager.Instance.BattleScale = (Fix64)0.5f;
                mb_vSpeed.text = "x2";
                SetProcessNumber(3);
                break;

            case GUIBattleReplayLeft.SpeedType.ST_FOUR:
                BattleManager.Instance.BattleScale = (Fix64)0.25f;
                mb_vSpeed.text = "x4";
                SetProcessNumber(4);
                break;
        }
    }

    /// <summary>
    /// Turns on the first iNumber markers and turns off the rest; e.g. 3 lights indexes 0 to 2 and
    /// hides 3. Zero hides all, and a value above the array length lights all.
    /// </summary>
    private void SetProcessNumber(int iNumber)
    {
        for (int i = 0; i < mb_vProcessArray.Length; i++)
        {
            mb_vProcessArray[i].SetActive(i < iNumber);
        }
    }
}
