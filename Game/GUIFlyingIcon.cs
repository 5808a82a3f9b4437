/*
 * Animates an icon that appears after a delay, moves to a random nearby point, then flies to the
 * gold or experience spot in the top bar and hides. DelayShow resets the state and starts Delay,
 * which sets the sprite and plays the first tween. Delay2 then starts the second tween one second
 * later. OnFinishDelay2, described as the callback after that animation, hides the icon.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 飘带图标
/// </summary>
public class GUIFlyingIcon : GUIBase
{
    public TweenPosition mb_vFirstTween;
    public TweenPosition mb_vSecondTween;
    public UISprite mb_vIcon;          //图标

    private string mb_vIconName;
    private Vector3 mb_vFirstTo;

    #region 内部方法
    /// <summary>
    /// 用来延迟几秒显示，增加运气效果
    /// </summary>
    public void DelayShow(string vIcon,float fDelay)
    {
        Show();
        mb_vIconName = vIcon;
        // The sprite is blanked during the wait. Stopping coroutines cancels a pending Delay or
        // Delay2 from a previous call, so old timers cannot move the reset icon.
        mb_vIcon.spriteName = string.Empty;
        transform.localPosition = Vector3.zero;
        mb_vFirstTween.transform.localPosition = Vector3.zero;
        mb_vSecondTween.transform.localPosition = Vector3.zero;
        StopAllCoroutines();
        StartCoroutine(Delay(fDelay));
    }

    IEnumerator Delay(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        mb_vIcon.spriteName = mb_vIconName;
        mb_vFirstTween.from = Vector3.zero;
        // The first tween ends at a random offset, with x from RandomInt(-100, 100) and y from
        // RandomInt(-100, 0), so it only drops or stays level. The offset is kept for Delay2.
        mb_vFirstTween.to = new Vector3(ToolKitBaseHelper.RandomInt(-100, 100), ToolKitBaseHelper.RandomInt(-100, 0), 0);
        mb_vFirstTo = mb_vFirstTween.to;
        mb_vFirstTween.ResetToBeginning();
        mb_vFirstTween.PlayForward();

        StartCoroutine(Delay2(1));
    }
    IEnumerator Delay2(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        mb_vSecondTween.from = this.transform.localPosition;

        if(mb_vIconName == GUIHelper.UI_ICON_CASH_MONEY)
        {
            // The first tween's end offset is subtracted from the top bar position. For any other
            // icon name, the target is left from the previous flight.
            mb_vSecondTween.to = GUITopBottomManager.Instance.MainTop.FindGoldPosition() - mb_vFirstTo;
        }
        else if(mb_vIconName == GUIHelper.UI_ICON_CASH_EXP)
        {
            mb_vSecondTween.to = GUITopBottomManager.Instance.MainTop.FindExpPosition() - mb_vFirstTo;
        }
        mb_vSecondTween.ResetToBeginning();
        mb_vSecondTween.PlayForward();
    }
    /// <summary>
    /// 延迟之后播放动画完成的Event回调
    /// </summary>
    public void OnFinishDelay2()
    {
        Hide();
    }
    #endregion
}
