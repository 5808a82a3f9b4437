using UnityEngine;

/// <summary>
/// Tweens the fill amount of the UISprite on the same object from "from" to "to" (the cooldown
/// mask of a battle card, the clock of a deploying unit).
/// </summary>
public class GUITweenFillAmout : UITweener
{
    public float from = 1f;
    public float to = 0f;

    private UISprite mb_vSprite = null;

    public UISprite cachedSprite
    {
        get
        {
            if (null == mb_vSprite)
            {
                mb_vSprite = GetComponent<UISprite>();
            }
            return mb_vSprite;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UISprite vSprite = cachedSprite;
        if (null != vSprite)
        {
            vSprite.fillAmount = from + (to - from) * factor;
        }
    }
}
