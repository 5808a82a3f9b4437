/*
 * Shows the player's level and experience bar in a side panel and animates experience gains.
 * Refresh reads level and experience from ControlCenter.Instance.mb_vPlayer. PlayAddExpAnimation
 * stops any running routines, then starts AddExp, which steps the shown value through the gain,
 * and AddExpMusic, which loops a sound while mb_bPlayAddExpMusic is set. Nothing here writes back
 * to the player.
 */
using UnityEngine;
using System.Collections;

public class GUIMainTopLeft : GUIBase
{
    public UILabel mb_vLevelLabel;
    public UILabel mb_vExpLabel;
    public UIProgressBar mb_vExpProgressBar;

    private uint mb_uiExp;

    private uint mb_uiCurLevel;

    private bool mb_bPlayAddExpMusic = false;
    
    public override void Show()
    {
        base.Show();
    }

    public void Refresh()
    {
		mb_uiCurLevel = ControlCenter.Instance.mb_vPlayer.Level;
		mb_uiExp = ConfigHelper.GetPlayerCurLevelExp(ControlCenter.Instance.mb_vPlayer.Exp, mb_uiCurLevel);

		mb_vLevelLabel.text = ControlCenter.Instance.mb_vPlayer.Level.ToString();
		mb_vExpLabel.text = mb_uiExp.ToString() + "/" + ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel).ToString();
		mb_vExpProgressBar.value = (float)mb_uiExp / ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);
    }

    public void PlayAddExpAnimation(uint uiStartExp, uint uiEndExp)
    {
        // Stopping everything first means a new gain replaces an older count-up instead of running
        // beside it. AddExp then runs to its first wait, which sets the music flag before
        // AddExpMusic checks it.
        StopAllCoroutines();
        StartCoroutine(AddExp(uiStartExp, uiEndExp, 3f));
        StartCoroutine(AddExpMusic());
    }

    IEnumerator AddExp(uint uiStartCount, uint uiEndCount, float fTime)
    {
        float fInt = 0.01f;
        uint uiTotolCount = uiEndCount - uiStartCount;
        uint uiAddStep = 1;
        uint uiCurLevelEndExp = ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);

        // Same pacing as the top bar, about 300 ticks of 0.01 s; for example, a gain of 600 steps
        // by 2.
        if (uiEndCount - uiStartCount > Mathf.FloorToInt(fTime / fInt))
        {
            uiAddStep = (uint)(Mathf.FloorToInt(Mathf.Ceil((float)(uiEndCount - uiStartCount) / (float)(fTime / fInt))));
        }

        mb_bPlayAddExpMusic = true;
        while (true)
        {
            if (uiTotolCount <= uiAddStep)
            {
                uiAddStep = uiTotolCount;
            }

            uiTotolCount -= uiAddStep;
            mb_uiExp += uiAddStep;

            mb_vExpLabel.text = mb_uiExp.ToString() + "/" + ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel).ToString();
            mb_vExpProgressBar.value = (float)mb_uiExp / ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);

            // On reaching the requirement, the level label goes up and the shown experience
            // restarts at 0 instead of carrying the remainder.
            if (mb_uiExp >= uiCurLevelEndExp)
            {
                mb_uiCurLevel++;

                mb_vLevelLabel.text = mb_uiCurLevel.ToString();

                mb_uiExp = 0;
            }

            if (uiTotolCount == 0u)
            {
                break;
            }

            yield return new WaitForSeconds(fInt);
        }

        mb_bPlayAddExpMusic = false;

		// Raises the upgrade animation event as soon as counting ends, with no delay.
		GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_PLAYER_UPGRADE);
    }

    IEnumerator AddExpMusic()
    {
        while(mb_bPlayAddExpMusic)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                    GameControllerHelper.AUDIO_ADD_GOLD,
                                                    1f,
                                                    1,
                                                    null);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
