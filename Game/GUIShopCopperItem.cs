/*
 * Fills one gold-shop tile from ConfigShopGold. It shows the description, the copper amount from
 * mb_iCropper, the icon and the price, which turns red when EnoughDiamond fails, matching how
 * RefreshGold in the purchase dialog checks the same entry.
 */
using UnityEngine;

public class GUIShopCopperItem : GUIBase
{
    public GameObject mb_vName;
    public GameObject mb_vValue;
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
        // The id is kept so GetShopItemType can report which config entry this tile shows.
        mb_iShopItemType = iType;
        ConfigShopGold.DataEntry config = ToolKitBaseDBManager.Instance.ConfigInfoShopGold.GetEntryPtr(mb_iShopItemType);       
        
        mb_vName.GetComponent<UILabel>().text = LangLocalize.Get(config.mb_vDescript);
        mb_vValue.GetComponent<UILabel>().text = config.mb_iCropper.ToString();
        mb_vIcon.spriteName = config.mb_vIcon;

        mb_iPrice = config.mb_iPrice;
        mb_vPriceValue.text = mb_iPrice.ToString();
        if (!GameControllerHelper.EnoughDiamond(mb_iPrice))
        {
            mb_vPriceValue.color = Color.red;
        }
        else
        {
            mb_vPriceValue.color = Color.white;
        }
    }
}
