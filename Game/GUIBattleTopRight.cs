/*
 * Refreshes the battle clock and the fast-stage marker from BattleManager on each UpdateShow call.
 * It also offers a screenshot button that writes a timestamped PNG to the persistent data path
 * while the UI camera is switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIBattleTopRight : GUIBase
{
    public UILabel mb_vTimeLeft;
    public UnityEngine.GameObject mb_vFast;

	public override void Show ()
    {
		base.Show ();
	}

    public override void UpdateShow(float fCurrentTime)
    {
        UpdateStage();
        UpdateTime();
    }

    private void UpdateStage()
    {
        BattleManager.BattleStageType eStage = BattleManager.Instance.Stage;
        // Fast, final and clean-up stages show the marker, and the normal stage hides it; any
        // other stage leaves it unchanged.
        switch(eStage)
        {
            case BattleManager.BattleStageType.BST_NORMAL:
                mb_vFast.SetActive(false);
                break;

            case BattleManager.BattleStageType.BST_FAST:
            case BattleManager.BattleStageType.BST_FINAL:
            case BattleManager.BattleStageType.BST_CLEAN_UP:
                mb_vFast.SetActive(true);
                break;
        }
    }
    
    private void UpdateTime()
    {
        int iTimeLeft = BattleManager.Instance.BattleTimeLeft();

        SetTimeLeft(iTimeLeft);
    }

    private void SetTimeLeft(int iTimeLeft)
    {
        string strTime = ToolKitBaseHelper.GetTime(iTimeLeft);

        // In the last 30 seconds the text is red on even values and white on odd ones, so it
        // flashes as the count drops: 30 red, 29 white, 28 red.
        if (iTimeLeft % 2 == 0 && iTimeLeft <= 30)
        {
            mb_vTimeLeft.color = Color.red;
        }
        else
        {
            mb_vTimeLeft.color = Color.white;
        }
        
        mb_vTimeLeft.text = strTime;
    }

    public void OnClickCapture()
    {
        System.DateTime vNow = System.DateTime.Now;
        string strPath = Application.persistentDataPath + "/ScreenShot-" + GetTimeNowString() + ".png";

        Debug.LogError(strPath);

        Camera vUIRootCamera = UnityEngine.GameObject.Find("/ControlCenter/UI Root/Camera").GetComponent<Camera>();
        // The UI camera is off for the capture and turned back on by Wait one second later, so the
        // screenshot shows the scene without the UI.
        vUIRootCamera.enabled = false;
        Application.CaptureScreenshot(strPath);

        StartCoroutine(Wait(vUIRootCamera));
    }

    private IEnumerator Wait(Camera vCamera)
    {
        yield return new WaitForSeconds(1.0f);

        vCamera.enabled = true;
    }

    private string GetTimeNowString()
    {
        System.DateTime vNow = System.DateTime.Now;

        // Fields are joined with dashes without zero padding, so a single-digit month, day, hour,
        // minute or second takes one character.
        string vReturnString = vNow.Year.ToString() + "-" +
            vNow.Month.ToString() + "-" +
            vNow.Day.ToString() + "-" +
            vNow.Hour.ToString() + "-" +
            vNow.Minute.ToString() + "-" +
            vNow.Second.ToString();

        return vReturnString;
    }
}
