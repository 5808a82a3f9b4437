/*
 * Shows only a card's icon and rarity background, looked up from card config by type. Refresh
 * stores the type and stops if either config entry is missing.
 */
using Protocol;

public class GUICardItemSimple : GUIBase
{
    public UISprite mb_vIcon;
    public UIButton mb_vBtn;
    public UISprite mb_vBgRarity;

    private int mb_iCardType;

    public int GetCardType()
    {
        return mb_iCardType;
    }

    /// <summary>
    /// Turns the button's press tween on or off; does nothing when no button is assigned.
    /// </summary>
    public void SetBtnTween(bool flag)
    {
        if (mb_vBtn != null)
        {
            mb_vBtn.enableTween = flag;
        }
    }

    public void Refresh(int iCardType)
    {
        mb_iCardType = iCardType;
        ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(mb_iCardType);
        if (vCardEntry == null)
        {
            return;
        }

        ConfigCardInfo.DataEntry vRoleEntry = ConfigHelper.FindCardInfoEntry(vCardEntry.mb_iShowType);
        if (vRoleEntry == null)
        {
            return;
        }

        mb_vIcon.spriteName = vCardEntry.mb_vIcon;
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCardEntry.mb_iRarity);
    }
}
