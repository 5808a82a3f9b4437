// GUICardCountProcess.cs

// \brief 卡牌数量进度条
using UnityEngine;




/// <summary>
/// Switches a progress bar between its can-level-up and cannot-level-up looks. It swaps the arrow,
/// sets the fill sprite to green or blue, and in the level-up case restarts the arrow tween and
/// both mask tweens from the beginning.
/// </summary>
public class GUICardCountProcess : MonoBehaviour
{
    public UISprite mb_vArrowCanNotLvUp;
    public TweenScale mb_vArrowCanLvUp;
    public TweenScale mb_vMaskTweenScale;
    public TweenPosition mb_vMaskTweenPosition;
    public UISprite mb_vProcess;

    public void Refresh(bool bCanLvUp)
    {
        // Exactly one arrow is active, and the mask is shown only in the level-up case.
        mb_vArrowCanNotLvUp.gameObject.SetActive(!bCanLvUp);
        mb_vArrowCanLvUp.gameObject.SetActive(bCanLvUp);
        mb_vMaskTweenScale.gameObject.SetActive(bCanLvUp);

        if (bCanLvUp)
        {
            mb_vArrowCanLvUp.ResetToBeginning();
            mb_vArrowCanLvUp.PlayForward();
            mb_vMaskTweenScale.ResetToBeginning();
            mb_vMaskTweenScale.PlayForward();
            mb_vMaskTweenPosition.ResetToBeginning ();
            mb_vMaskTweenPosition.PlayForward();

            mb_vProcess.spriteName = GUIHelper.UI_ICON_PROGRESS_FG_GREEN;
        }
        else
        {
            mb_vProcess.spriteName = GUIHelper.UI_ICON_PROGRESS_FG_BLUE;
        }
    }
}
