/*
 * Fills one card tile in the shop list. Refresh takes a card type, stores it for GetShopItemType,
 * then looks up the sell entry, the owned card entry and three configs. From these it fills the
 * name, the price (red when EnoughMoney fails), the fragment progress toward the next level and
 * the rarity visuals. If any lookup is null it stops early, leaving the earlier widgets unchanged.
 */
using UnityEngine;

public class GUIShopCardItem : GUIBase
{
    public UILabel mb_vName;
    public UILabel mb_vQuality;
    public UISprite mb_vCard;
    public UISprite mb_vBgRarity;
    public UILabel mb_vFragment;
    public UIProgressBar mb_vFragmentProgressBar;
    public UILabel mb_vPriceValue;
    public UILabel mb_vPriceShadowValue;
    public UIButton mb_vClickBtn;
    public GUICardCountProcess mb_vCardCountProcess;
    public GameObject mb_vGfxNormal;
    public GameObject mb_vGfxRare;
    public GameObject mb_vGfxEpic;
    public GameObject mb_vGfxLegendary;

    int mb_iShopItemType;
    int mb_iPrice;
    bool mb_bShowGfx;
    GUIHelper.Rarity mb_eRarity;

    public int GetShopItemType()
    {
        return mb_iShopItemType;
    }

    public void OnClickShowInfo()
    {
    }

    public void Refresh(int iCardType)
    {
        // Stored before the lookups, so GetShopItemType reports the new id even when an early
        // return leaves the visuals unchanged.
        mb_iShopItemType = iCardType;
        Protocol.ST_CardSellEntry_PB sellEntry = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.GetCardAssetEntry(mb_iShopItemType);
        if (sellEntry == null)
            return;

        Protocol.ST_CardAssetEntry_PB assetEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(mb_iShopItemType);
        if (assetEntry == null)
            return;

        ConfigCardType.DataEntry config = ConfigHelper.FindCardTypeEntry(mb_iShopItemType);
        if (config == null)
            return;

        ConfigCardInfo.DataEntry basicConfig = ConfigHelper.FindCardInfoEntry(config.mb_iShowType);
        if (basicConfig == null)
            return;

        ConfigCardLevelUp.DataEntry LevelUpConfig = ConfigHelper.FindCardLevelUpEntry(iCardType, assetEntry.CardLevel);
        if (LevelUpConfig == null)
        {
            return;
        }

        mb_vCard.spriteName = config.mb_vIcon;
        mb_vName.text = LangLocalize.Get(config.mb_vName);
        mb_iPrice = sellEntry.Price.Z;
        // The price goes into both the main label and the shadow label; only the main label turns
        // red when the player cannot afford it.
        mb_vPriceValue.text = mb_iPrice.ToString();
        mb_vPriceShadowValue.text = mb_iPrice.ToString();
        if (!GameControllerHelper.EnoughMoney(mb_iPrice))
        {
            mb_vPriceValue.color = Color.red;
        }
        else
        {
            mb_vPriceValue.color = Color.white;
        }

        mb_vFragment.text = assetEntry.CardFragment.ToString() + "/" + LevelUpConfig.mb_iLevelUpCostFragment;
        // Same ratio as the purchase dialog: 5 fragments against a cost of 10 gives a bar value of
        // 0.5.
        mb_vFragmentProgressBar.value = (float)assetEntry.CardFragment / (float)LevelUpConfig.mb_iLevelUpCostFragment;
        mb_vCardCountProcess.Refresh(assetEntry.CardFragment >= LevelUpConfig.mb_iLevelUpCostFragment);
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(config.mb_iRarity);
        mb_vQuality.text = GUIHelper.GetRarity(config.mb_iRarity);
        mb_vQuality.color = GUIHelper.GetRarityColor(config.mb_iRarity);

        // Keeps the rarity as an enum on the tile.
        mb_eRarity = (GUIHelper.Rarity)config.mb_iRarity;
    }
}
