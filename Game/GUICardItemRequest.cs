/*
 * Shows a card's icon, level, cost, rarity and fragment progress in a compact tile. It uses the
 * same player entry and config lookups as the full card tile, but has no ownership states,
 * selection or buttons. Refresh stores the card type first and stops at the first missing entry,
 * so the tile keeps its previous display.
 */
using Protocol;
using UnityEngine;

public class GUICardItemRequest : GUIBase
{
    public UISprite mb_vBgRarity;
    public UISprite mb_vHead;
    public UIButton mb_vCardBtn;
    public UILabel mb_vCost;
    public UILabel mb_vLevel;
    public UISprite mb_vLevelBg;
    public UILabel mb_vFragment;
    public UIProgressBar mb_vFragmentProgressBar;
    public GUICardCountProcess mb_vFragmentCountProcess;

    private int mb_iCardType;

    public int GetCardType()
    {
        return mb_iCardType;
    }

    public void Refresh(int iCardType)
    {
        mb_iCardType = iCardType;
        ST_CardAssetEntry_PB vEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(mb_iCardType);
        if (vEntry == null)
        {
            return;
        }

        ConfigCardType.DataEntry vCardEntry = ConfigHelper.FindCardTypeEntry(mb_iCardType);
        if (vCardEntry == null)
        {
            return;
        }

        // The info entry is looked up only as a presence check; Refresh stops if it is missing but
        // reads nothing from it.
        ConfigCardInfo.DataEntry vRoleEntry = ConfigHelper.FindCardInfoEntry(vCardEntry.mb_iShowType);
        if (vRoleEntry == null)
        {
            return;
        }

        ConfigCardLevelUp.DataEntry vLevelUpEntry = ConfigHelper.FindCardLevelUpEntry(iCardType, vEntry.CardLevel);
        if (vLevelUpEntry == null)
        {
            return;
        }

        // When levelling is allowed, e.g. 12 of 20 fragments gives "12/20" and 0.6. Otherwise only
        // the count is shown and the bar is full.
        if (vLevelUpEntry.mb_bCanLevelUp)
        {
            mb_vFragment.text = vEntry.CardFragment.ToString() + "/" + vLevelUpEntry.mb_iLevelUpCostFragment;
            mb_vFragmentProgressBar.value = (float)vEntry.CardFragment / (float)vLevelUpEntry.mb_iLevelUpCostFragment;
        }
        else
        {
            mb_vFragment.text = vEntry.CardFragment.ToString();
            mb_vFragmentProgressBar.value = 1.0f;
        }

        mb_vHead.spriteName = vCardEntry.mb_vIcon;
        mb_vLevel.text = LangLocalize.Get("等级") + vEntry.CardLevel.ToString();
        mb_vCost.text = vCardEntry.mb_iCost.ToString();
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCardEntry.mb_iRarity);
        mb_vLevel.color = GUIHelper.GetRarityColor(vCardEntry.mb_iRarity);
        mb_vLevelBg.color = GUIHelper.GetRarityColor(vCardEntry.mb_iRarity, 0.333f);

        // The count process is told whether CanCardUpgrade allows an upgrade in any form,
        // including when gold is short.
        if (GameControllerHelper.CanCardUpgrade(mb_iCardType) != GameControllerHelper.CardUpgradeState.CUS_NOT_CAN_UPGRADE)
        {
            mb_vFragmentCountProcess.Refresh(true);
        }
        else
        {
            mb_vFragmentCountProcess.Refresh(false);
        }
    }

    public void OnClick()
    {
    }
}
