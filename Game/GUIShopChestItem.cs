/*
 * Fills one chest tile for the player's current arena level. The arena level selects both the
 * arena name shown on the tile and the chest's price entry; the price is checked against diamonds,
 * and the name and icon come from the chest info config.
 */
using UnityEngine;

public class GUIShopChestItem : GUIBase
{
    public UILabel mb_vName;
    public UILabel mb_vLevel;
    public UISprite mb_vIcon;
    public UILabel mb_vPriceValue;
    public UIButton mb_vClickBtn;

    int mb_iShopItemType;
    int mb_iPrice;

    public int GetShopItemType()
    {
        return mb_iShopItemType;
    }

    public void OnClickShowInfo()
    {
    }

    public void Refresh(int iType)
    {
        mb_iShopItemType = iType;

        // The same arena level feeds the arena-name lookup and GetChestDetail, so the tile's price
        // matches RefreshChest in the purchase dialog.
        int iArenaLevel = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel;
        ConfigArenaList.DataEntry arenaConfig = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(iArenaLevel);
        mb_vLevel.text = LangLocalize.Get(arenaConfig.mb_vName);

        ConfigChestDetail.DataEntry chestDetal = ConfigHelper.GetChestDetail((GameControllerHelper.ChestType)iType, iArenaLevel);
        ConfigChestInfo.DataEntry chestInfo = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr(iType);

        // The price is taken from mb_vBuyPrice.Z, the same field the purchase dialog displays.
        mb_iPrice = chestDetal.mb_vBuyPrice.Z;
        mb_vPriceValue.text = mb_iPrice.ToString();

        if (!GameControllerHelper.EnoughDiamond(mb_iPrice))
        {
            mb_vPriceValue.color = Color.red;
        }
        else
        {
            mb_vPriceValue.color = Color.white;
        }

        mb_vName.text = LangLocalize.Get(chestInfo.mb_vName);
        mb_vIcon.spriteName = chestInfo.mb_vIcon;
    }
}
