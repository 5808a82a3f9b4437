/*
 * Animates a side-colored seal flying from a battlefield point to that side's score label. Init
 * converts the world point to screen space, shows the panel, picks the blue or red seal, sets the
 * first layer's path and restarts all five layered tweens. OnSealFinish hides the panel again.
 */
using UnityEngine;
using Protocol;

public class GUIBattleSeal : GUIBase
{
    public TweenPosition mb_vSealLayer1TweenPosition;
    public TweenScale mb_vSealLayer1TweenScale;
    public TweenPosition mb_vSealLayer2TweenPosition;
    public TweenScale mb_vSealLayer2TweenScale;
    public TweenRotation mb_vSealLayer3TweenRotation;

    public UnityEngine.GameObject mb_vSealBlue;
    public UnityEngine.GameObject mb_vSealRed;

    public bool mb_bKingSeal = false;

    private UnityEngine.Vector3 mb_vPositionFrom = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 mb_vPositionTo = UnityEngine.Vector3.zero;

    public void Init(UnityEngine.Vector3 vLocationFrom, bool bMine)
    {
        UnityEngine.Vector3 vPositionFrom = new UnityEngine.Vector3();
        ShadingHelper.TransWorldPosToScreenPos(vLocationFrom, out vPositionFrom);
        // Dividing by the GUI scale puts the start point in the same units as the target, since
        // FindTargetPosition also divides by that scale.
        vPositionFrom /= GUIManager.Instance.Scale;

        //从战斗建筑的屏幕位置飞往右侧下注区域的屏幕位置
        Show();
        UnityEngine.Vector3 vTargetPosition = Vector3.zero;
        if (bMine)
        {
            mb_vSealBlue.SetActive(true);
            mb_vSealRed.SetActive(false);

            vTargetPosition = GUIBattleManager.Instance.BattleRight.FindTargetPosition(bMine);
        }
        else
        {
            mb_vSealBlue.SetActive(false);
            mb_vSealRed.SetActive(true);

            vTargetPosition = GUIBattleManager.Instance.BattleRight.FindTargetPosition(false);
        }

        // Only the first layer's position tween gets new endpoints; the other four tweens replay
        // with the values set on them in the scene.
        mb_vSealLayer1TweenPosition.from = vPositionFrom;
        mb_vSealLayer1TweenPosition.to = vTargetPosition;

        mb_vSealLayer1TweenPosition.ResetToBeginning();
        mb_vSealLayer1TweenScale.ResetToBeginning();
        mb_vSealLayer2TweenPosition.ResetToBeginning();
        mb_vSealLayer2TweenScale.ResetToBeginning();
        mb_vSealLayer3TweenRotation.ResetToBeginning();

        mb_vSealLayer1TweenPosition.PlayForward();
        mb_vSealLayer1TweenScale.PlayForward();
        mb_vSealLayer2TweenPosition.PlayForward();
        mb_vSealLayer2TweenScale.PlayForward();
        mb_vSealLayer3TweenRotation.PlayForward();
    }

    public void OnSealFinish()
    {
        Hide();
    }
}
