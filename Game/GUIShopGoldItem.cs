/*
 * Fills one diamond-pack tile from ConfigShopDiamond: the title, the recharge amount, the icon and
 * a price shown only as text, with no affordability check. It also copies the entry's index into
 * the public mb_iIndex.
 */
using UnityEngine;

public class GUIShopGoldItem : GUIBase
{
    public GameObject mb_vName;
    public GameObject mb_vValue;
    public UISprite mb_vIcon;
    public GameObject mb_vPrice;
    public UIButton mb_vClickBtn;
    public int mb_iIndex;

    int mb_iShopItemType;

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
        ConfigShopDiamond.DataEntry dataEntry = ToolKitBaseDBManager.Instance.ConfigInfoShopDiamond.GetEntryPtr(mb_iShopItemType);
        mb_vName.GetComponent<UILabel>().text = LangLocalize.Get(dataEntry.mb_vTitle);
        mb_vValue.GetComponent<UILabel>().text = dataEntry.mb_iRecharge.ToString();
        mb_vIcon.spriteName = dataEntry.mb_vIcon;
        mb_vPrice.GetComponent<UILabel>().text = dataEntry.mb_vPrice.ToString();
        // Overwrites the public field with the config's index on every refresh, replacing any
        // value set in the inspector.
        mb_iIndex = dataEntry.mb_iIndex;
    }
}
