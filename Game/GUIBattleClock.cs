/*
 * Places a countdown clock over a world position. It runs the fill and hand tweens for the given
 * duration, blue for a friendly side and red otherwise. When that same duration has passed, a
 * finish sound plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//战斗系统

//战斗中时钟
public class GUIBattleClock : GUIBase
{

    //进度
    public GUITweenFillAmout mb_vFill = null;

    //时针
    public TweenRotation mb_vClock = null;

    public UISprite mb_vProcess = null;

    private void SetLocation(Vector3 vClockLocation)
    {
        Vector3 vPosition = new Vector3();
        ShadingHelper.TransWorldPosToScreenPos(vClockLocation, out vPosition);
        // The screen position is raised by one unit before being divided by the GUI scale into
        // local UI units.
        vPosition.y += 1;
        gameObject.transform.localPosition = (vPosition / GUIManager.Instance.Scale);

    }

    public void Init(float fDuration, Vector3 vLocation, bool bFriend)
    {
        Show();

        if (bFriend)
        {
            mb_vProcess.spriteName = GUIHelper.UI_ICON_WATCH_BLUE;
        }
        else
        {
            mb_vProcess.spriteName = GUIHelper.UI_ICON_WATCH_RED;
        }

        mb_vFill.duration = fDuration;
        mb_vFill.ResetToBeginning();
        mb_vFill.PlayForward();
        mb_vClock.duration = fDuration;
        mb_vClock.ResetToBeginning();
        mb_vClock.PlayForward();
        SetLocation(vLocation);

        // The coroutine waits fDuration in unscaled seconds, the same length given to both tweens,
        // so the sound lines up with their end.
        StartCoroutine(PlayClock(fDuration));
    }
    //播放时钟转完的声音
    private IEnumerator PlayClock(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLOCK_FINISH);
    }
}
