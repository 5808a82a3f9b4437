/*
 * Tab button visuals that swap the checked and unchecked backgrounds and replay optional highlight
 * tweens when a tab becomes checked. SetChecked compares with the stored flag so tweens restart
 * only on a real change, while SetUnchecked rewinds the label tweens and hides the label shadow.
 */
using UnityEngine;

public class GUITab : MonoBehaviour
{
    public GameObject mb_vBgChecked;
    public GameObject mb_vBgUnchecked;
    public TweenColor mb_vCheckedTColor;
    public TweenScale mb_vCheckedTScale;
    public TweenColor mb_vLabelTColor;
    public TweenScale mb_vLabelTScale;
    public TweenAlpha mb_vLabelShadow;
    private bool mb_bChecked;

    /// <summary>
    /// Unchecking runs SetUnchecked first even when the state has not changed, so repeated false
    /// calls still reset the visuals; on a real change the else branch runs it a second time.
    /// </summary>
    public void SetChecked(bool bChecked)
    {
        if (!bChecked)
        {
            SetUnchecked();
        }
        if (mb_bChecked == bChecked)
        {
            return;
        }
        mb_bChecked = bChecked;
        if (mb_bChecked)
        {
            mb_vBgUnchecked.SetActive(false);
            mb_vBgChecked.SetActive(true);
            // Every tween is optional; each one present is rewound before playing so it restarts
            // from its start values.
            if (mb_vCheckedTColor != null)
            {
                mb_vCheckedTColor.ResetToBeginning();
                mb_vCheckedTColor.PlayForward();
            }
            if (mb_vCheckedTScale != null)
            {
                mb_vCheckedTScale.ResetToBeginning();
                mb_vCheckedTScale.PlayForward();
            }
            if (mb_vLabelTColor != null)
            {
                mb_vLabelTColor.ResetToBeginning();
                mb_vLabelTColor.PlayForward();
            }
            if (mb_vLabelTScale != null)
            {
                mb_vLabelTScale.ResetToBeginning();
                mb_vLabelTScale.PlayForward();
            }
            if (mb_vLabelShadow != null)
            {
                mb_vLabelShadow.gameObject.SetActive(true);
                mb_vLabelShadow.ResetToBeginning();
                mb_vLabelShadow.PlayForward();
            }
        }
        else
        {
            SetUnchecked();
        }
    }

    public void SetUnchecked()
    {
        mb_vBgUnchecked.SetActive(true);
        mb_vBgChecked.SetActive(false);
        if (mb_vLabelTColor != null)
        {
            // Only rewound, not played, so the label stays at its tween start state.
            mb_vLabelTColor.ResetToBeginning();
        }
        if (mb_vLabelTScale != null)
        {
            mb_vLabelTScale.ResetToBeginning();
        }
        if (mb_vLabelShadow != null)
        {
            mb_vLabelShadow.gameObject.SetActive(false);
        }
    }
}
