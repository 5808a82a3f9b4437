/*
 * Drives a purchase dialog for a single shop item: the caller stores the item kind and id with
 * SetShopItemType, then Show runs Refresh, which hands off by kind to RefreshCard, RefreshChest,
 * RefreshGold or RefreshDiamond. Each of these fills the shared widgets and records the state that
 * the click handlers read later: mb_bCanBuy, mb_bEnoughCash, mb_vAudioType and, for cards,
 * mb_iCardType. OnClickBuy uses those flags either to send RequestShopBuy and play the sound
 * picked at refresh, or to play an error sound and open a gold or diamond purchase prompt.
 * ShowDefault instead blanks the dialog and blocks buying.
 */
using UnityEngine;

public class GUIShopBuy : GUIBase
{
    public GameObject mb_vDescription;
    public GameObject mb_vBuyLeftTimeInfo;
    public UISprite mb_vCard;
    public UISprite mb_vBgRarity;
    public UILabel mb_vFragment;
    public UIProgressBar mb_vFragmentProgressBar;
    public UILabel mb_vPriceValue;
    public UISprite mb_vCurrencyIcon;
    public GameObject mb_vBtnBuy;
    public GameObject mb_vInfoBtn;
    public GUICardCountProcess mb_vCardCountProcess;

    /// <summary>
    /// Written only by SetShopItemType, so it must be set before Show or Refresh, which switch on
    /// it; OnClickBuy also sends it to the server cast to int.
    /// </summary>
    GameControllerHelper.ShopType mb_eShopItemType;
    int mb_iShopItemId;
    /// <summary>
    /// Assigned only by RefreshCard; OnClickInfo passes it to the card info view, and the info
    /// button is active only after a card refresh.
    /// </summary>
    int mb_iCardType;
    /// <summary>
    /// Gate for OnClickBuy: while false a click does nothing and the dialog stays open.
    /// </summary>
    bool mb_bCanBuy;
    int mb_vPrice;
    /// <summary>
    /// Decides in OnClickBuy between sending the purchase and opening a top-up prompt; each refresh
    /// branch sets it from the matching currency check.
    /// </summary>
    bool mb_bEnoughCash;
    /// <summary>
    /// Picked at refresh time so PlayBuyAudio can play the right sound as soon as the request is
    /// sent.
    /// </summary>
    AudioType mb_vAudioType;

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    public void ShowDefault()
    {
        base.Show();
        RefreshDefaul();
    }

    /// <summary>
    /// Only stores the selection; the widgets change when Show or Refresh runs next.
    /// </summary>
    public void SetShopItemType(GameControllerHelper.ShopType eShopItemType, int iShopItemId)
    {
        mb_iShopItemId = iShopItemId;
        mb_eShopItemType = eShopItemType;
    }

    /// <summary>
    /// Resets mb_bCanBuy to true on every refresh, so a sold-out flag from an earlier item does not
    /// carry over.
    /// </summary>
    public void Refresh()
    {
        mb_bCanBuy = true;
        
        // A ShopType with no case here leaves every widget as the previous item left it, with
        // mb_bCanBuy still true.
        switch (mb_eShopItemType)
        {
        case GameControllerHelper.ShopType.ST_CARD:
            RefreshCard();
            break;
        case GameControllerHelper.ShopType.ST_CHEST:
            RefreshChest();
            break;
        case GameControllerHelper.ShopType.ST_GOLD:
            RefreshGold();
            break;
        case GameControllerHelper.ShopType.ST_DIAMOND:
            RefreshDiamond();
            break;
        }
    }

    /// <summary>
    /// Needs five lookups to succeed: the shop sell entry, the player's own card entry, the card
    /// type config, the card info config and the level-up config. If any is null the method returns
    /// before touching the widgets, so the previous item's display stays up while mb_bCanBuy
    /// remains true.
    /// </summary>
    void RefreshCard()
    {
        Protocol.ST_CardSellEntry_PB sellEntry = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.GetCardAssetEntry(mb_iShopItemId);
        if(sellEntry == null)
            return;

        Protocol.ST_CardAssetEntry_PB assetEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(mb_iShopItemId);
        if (assetEntry == null)
            return;

        ConfigCardType.DataEntry config = ConfigHelper.FindCardTypeEntry(mb_iShopItemId);
        if (config == null)
            return;

        ConfigCardInfo.DataEntry basicConfig = ConfigHelper.FindCardInfoEntry(config.mb_iShowType);
        if (basicConfig == null)
            return;

        // Keyed on card id and the card's current level, so the fragment target shown below is the
        // cost of the next level-up.
        ConfigCardLevelUp.DataEntry LevelUpConfig = ConfigHelper.FindCardLevelUpEntry(mb_iShopItemId, assetEntry.CardLevel);
        if (LevelUpConfig == null)
        {
            return;
        }
        mb_vInfoBtn.SetActive(true);
        mb_vCard.spriteName = config.mb_vIcon;
        mb_vDescription.GetComponent<UILabel>().text = LangLocalize.Get("购买 1张 ") + LangLocalize.Get(config.mb_vName);
        mb_vBuyLeftTimeInfo.GetComponent<UILabel>().text = LangLocalize.Get("今日还可购买") + sellEntry.LeftCount + LangLocalize.Get("次");

        // A remaining daily count of 0 or less greys the button and blocks buying; the greying is
        // undone explicitly in the else branch because the same button is shared across items.
        if (sellEntry.LeftCount <= 0)
        {
            GUIHelper.SetGameObjectGray(mb_vBtnBuy, true);
            mb_bCanBuy = false;
        }
        else
        {
            GUIHelper.SetGameObjectGray(mb_vBtnBuy, false);
        }
        

        mb_vFragmentProgressBar.gameObject.SetActive(true);
        // Example: 12 owned fragments against a cost of 20 shows "12/20" and a bar value of 0.6.
        // The float division means a cost of 0 gives Infinity, or NaN when the fragments are also
        // 0.
        mb_vFragment.text = assetEntry.CardFragment.ToString() + "/" + LevelUpConfig.mb_iLevelUpCostFragment;
        mb_vFragmentProgressBar.value = (float)assetEntry.CardFragment / (float)LevelUpConfig.mb_iLevelUpCostFragment;
        mb_vPriceValue.text = sellEntry.Price.Z.ToString();
        // Cards are checked with EnoughMoney and shown with the MONEY icon, while chests and gold
        // are checked against diamonds. Card pricing does not touch mb_vPrice.
        if (!GameControllerHelper.EnoughMoney(sellEntry.Price.Z))
        {
            mb_bEnoughCash = false;
            mb_vPriceValue.color = Color.red;
        }
        else
        {
            mb_vPriceValue.color = Color.white;
            mb_bEnoughCash = true;
        }
        mb_vCurrencyIcon.spriteName = GUIHelper.GetCashIconByType(AssetHelper.CurrencyEnum.MONEY);
        // Passes true once the owned fragments reach or pass the level-up cost.
        mb_vCardCountProcess.Refresh(assetEntry.CardFragment >= LevelUpConfig.mb_iLevelUpCostFragment);
        mb_vBgRarity.gameObject.SetActive(true);
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(config.mb_iRarity);

        mb_iCardType = config.mb_iID;
        // Any rarity value outside rare, epic and legendary falls through to the normal-card
        // sound.
        switch ((GUIHelper.Rarity)config.mb_iRarity)
        {
            case GUIHelper.Rarity.R_RARE:
                mb_vAudioType = AudioType.AUDIO_CARD_RARE;
                break;
            case GUIHelper.Rarity.R_EPIC:
                mb_vAudioType = AudioType.AUDIO_CARD_EPIC;
                break;
            case GUIHelper.Rarity.R_LEGENDARY:
                mb_vAudioType = AudioType.AUDIO_CARD_LEGENDARY;
                break;
            default:
                mb_vAudioType = AudioType.AUDIO_CARD_NORMAL;
                break;
        }
    }

    /// <summary>
    /// A chest for the player's arena level, priced in diamonds, as GUIShopChestItem shows it.
    /// </summary>
    void RefreshChest()
    {
        // The chest's price depends on both the chest type (the shop item id cast to ChestType)
        // and the player's arena level. If either config lookup misses, the method returns and
        // nothing is updated.
        int iArenaLevel = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel;
        ConfigChestDetail.DataEntry chestDetail = ConfigHelper.GetChestDetail((GameControllerHelper.ChestType)mb_iShopItemId, iArenaLevel);
        ConfigChestInfo.DataEntry chestInfo = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr(mb_iShopItemId);
        if (chestDetail == null || chestInfo == null)
            return;

        // PlayBuyAudio has no case for AUDIO_GOLD, so chest and diamond purchases play no buy
        // sound.
        mb_vAudioType = AudioType.AUDIO_GOLD;
        mb_vInfoBtn.SetActive(false);
        mb_vBgRarity.gameObject.SetActive(false);
        mb_vFragmentProgressBar.gameObject.SetActive(false);
        mb_vCard.spriteName = chestInfo.mb_vIcon;
        mb_vDescription.GetComponent<UILabel>().text = LangLocalize.Get(chestInfo.mb_vName);
        // Cleared because a chest shows no remaining-count line, which the card branch may have
        // left behind.
        mb_vBuyLeftTimeInfo.GetComponent<UILabel>().text = string.Empty;

        mb_vPrice = chestDetail.mb_vBuyPrice.Z;
        mb_vPriceValue.text = mb_vPrice.ToString();
        mb_bEnoughCash = GameControllerHelper.EnoughDiamond(mb_vPrice);
        mb_vPriceValue.color = mb_bEnoughCash ? Color.white : Color.red;
        mb_vCurrencyIcon.spriteName = GUIHelper.GetCashIconByType(AssetHelper.CurrencyEnum.DIAMOND);
    }

    /// <summary>
    /// A diamond pack from ConfigShopDiamond; its price is real money, shown as text only.
    /// </summary>
    void RefreshDiamond()
    {
        // This branch never sets mb_vCurrencyIcon, so the icon keeps whatever the previous refresh
        // set.
        ConfigShopDiamond.DataEntry config = ToolKitBaseDBManager.Instance.ConfigInfoShopDiamond.GetEntryPtr(mb_iShopItemId);
        if (config == null)
            return;

        mb_vAudioType = AudioType.AUDIO_GOLD;
        mb_vInfoBtn.SetActive(false);
        mb_vBgRarity.gameObject.SetActive(false);
        mb_vFragmentProgressBar.gameObject.SetActive(false);
        mb_vCard.spriteName = config.mb_vIcon;
        mb_vDescription.GetComponent<UILabel>().text = LangLocalize.Get(config.mb_vTitle);
        mb_vBuyLeftTimeInfo.GetComponent<UILabel>().text = LangLocalize.Get("获得") + " " + config.mb_iRecharge;

        mb_vPriceValue.text = config.mb_vPrice.ToString();
        mb_vPriceValue.color = Color.white;
        // Always true, so OnClickBuy sends the request for any diamond pack without checking the
        // player's currency.
        mb_bEnoughCash = true;
    }

    void RefreshGold()
    {
        mb_vBgRarity.gameObject.SetActive(false);
        // Sets the copper purchase sound, one of the cases PlayBuyAudio handles.
        mb_vAudioType = AudioType.AUDIO_COPPER;
        ConfigShopGold.DataEntry config = ToolKitBaseDBManager.Instance.ConfigInfoShopGold.GetEntryPtr(mb_iShopItemId);
        mb_vInfoBtn.SetActive(false);
        mb_vCard.spriteName = config.mb_vIcon;
        mb_vDescription.GetComponent<UILabel>().text = LangLocalize.Get(config.mb_vDescript);
        // Shows the copper amount the pack grants, read from mb_iCropper.
        mb_vBuyLeftTimeInfo.GetComponent<UILabel>().text = LangLocalize.Get("获得")+ " " + config.mb_iCropper+" " + LangLocalize.Get("铜板");

        mb_vFragmentProgressBar.gameObject.SetActive(false);

        mb_vPriceValue.text = config.mb_iPrice.ToString();
        // Gold packs are paid in diamonds, so affordability uses EnoughDiamond and the icon is set
        // to DIAMOND.
        if (!GameControllerHelper.EnoughDiamond(config.mb_iPrice))
        {
            mb_vPriceValue.color = Color.red;
            mb_bEnoughCash = false;
        }
        else
        {
            mb_vPriceValue.color = Color.white;
            mb_bEnoughCash = true;
        }

        mb_vCurrencyIcon.spriteName = GUIHelper.GetCashIconByType(AssetHelper.CurrencyEnum.DIAMOND);
    }

    /// <summary>
    /// The dialog with no shop item chosen: item widgets blank and the buy button off.
    /// </summary>
    public void RefreshDefaul()
    {
        // With both flags false, OnClickBuy returns without any effect. The card sprite and the
        // currency icon are left as they were.
        mb_bCanBuy = false;
        mb_bEnoughCash = false;
        mb_vInfoBtn.SetActive(false);
        mb_vBgRarity.gameObject.SetActive(false);
        mb_vFragmentProgressBar.gameObject.SetActive(false);
        mb_vDescription.GetComponent<UILabel>().text = string.Empty;
        mb_vBuyLeftTimeInfo.GetComponent<UILabel>().text = string.Empty;
        mb_vPriceValue.text = string.Empty;
        GUIHelper.SetGameObjectGray(mb_vBtnBuy, true);
    }

    //click close btn
    public void OnClickClose()
    {
        // Refreshes the top bar when the dialog closes, so its values are up to date again.
        GUITopBottomManager.Instance.MainTop.Refresh();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        Hide();
    }

    //click buy btn
    public void OnClickBuy()
    {
        // When mb_bCanBuy is false, none of the branches below run, including Hide.
        if (mb_bCanBuy)
        {
            if (mb_bEnoughCash)
            {
                // The buy sound plays as soon as the request is sent, without waiting for any
                // server reply.
                ToolKitNWHelper.Instance.RequestShopBuy((int)mb_eShopItemType, mb_iShopItemId);
                PlayBuyAudio();
            }
            else
            {
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR);
                // A card that cannot be afforded opens the gold prompt; any other kind opens the
                // diamond prompt.
                if (mb_eShopItemType == GameControllerHelper.ShopType.ST_CARD)
                {
                    GUICommonManager.Instance.ConfirmToBuyGold();
                }
                else
                {
                    GUICommonManager.Instance.ConfirmToBuyDiamond();
                }
            }
            // Hides the dialog in both branches, after the request or after the prompt.
            Hide();
        }
    }
	
	//click info
	public void OnClickInfo()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
		// Uses the card id from the last RefreshCard and always opens the info view at level 1.
		GUICardManager.Instance.CardInfo.SetCardType(mb_iCardType);
		GUICardManager.Instance.CardInfo.SetCardLevel(1);
		GUICardManager.Instance.CardInfo.ShowDefault();
	}

    public void PlayBuyAudio()
    {
        // Maps the type stored at refresh to a clip; AUDIO_GOLD and any other value hit the
        // default case and play nothing.
        switch (mb_vAudioType)
        {
            case AudioType.AUDIO_CARD_NORMAL:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_SHOP_BUY_CARD_NORMAL);
                break;

            case AudioType.AUDIO_CARD_RARE:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_SHOP_BUY_CARD_RARE);
                break;

            case AudioType.AUDIO_CARD_EPIC:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_SHOP_BUY_CARD_EPIC);
                break;

            case AudioType.AUDIO_CARD_LEGENDARY:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_SHOP_BUY_CARD_LEGENDARY);
                break;

            case AudioType.AUDIO_COPPER:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_SHOP_BUY_COPPER);
                break;

            default:
                break;
        }
    }

    enum AudioType
    {
        AUDIO_CARD_NORMAL,
        AUDIO_CARD_RARE,
        AUDIO_CARD_EPIC,
        AUDIO_CARD_LEGENDARY,
        AUDIO_COPPER,
        AUDIO_GOLD
    }
}
