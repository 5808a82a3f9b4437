// GUICardInfo.cs

using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// Fills a card detail panel from the card type and card info configs. Refresh also uses the
/// player's asset entry and the level-up config for that card. SetCardType, and SetCardLevel for
/// the default view, must be called before Show or ShowDefault, which run Refresh or
/// RefreshDefault. Refresh shows fragments, upgrade state and a use button for owned cards, and
/// reports newly seen cards to the server; RefreshDefault shows a card at a fixed level without
/// player data.
/// </summary>
public class GUICardInfo : GUIBase
{
    public UIProgressBar mb_vFragmentProgressBar;
    public GameObject mb_vFragmentProgressBarGO;
    public UILabel mb_vCost;
    public UILabel mb_vTitle;
    public UILabel mb_vFragmentInfo;
    public UILabel mb_vRarity;
    public UILabel mb_vType;
    public UILabel mb_vDesc;
    public UILabel mb_vLevel;
    public UISprite mb_vIcon;
    public UISprite mb_vBgRarity;
    public UILabel mb_vGetExp;
    public UILabel mb_vLevelUpCost;
    public GameObject mb_vMaxLevel;
    public GameObject mb_vLevelUp;
    public GameObject mb_vGetExpGO;
    public GameObject mb_vUseGO;
    public UIButton mb_vUpgradeBtn;
    public Collider mb_vUpgradeBtnCollider;
    public GUICardCountProcess mb_vCardCountProcess;

    /// <summary>
    /// Set by SetCardType. Both refreshes and all click handlers read it.
    /// </summary>
    private int mb_iCardType;
    /// <summary>
    /// Level shown only by RefreshDefault; it starts at 1.
    /// </summary>
    private int mb_iCardLevel = 1;
    /// <summary>
    /// Written by Refresh only for normal, upgradable cards, and otherwise keeps its earlier value.
    /// OnClickLevelUp reads it to choose between requesting a level-up and offering to buy gold.
    /// </summary>
    private bool mb_bEnoughCash;

    /// <summary>
    /// Both refreshes index rows 0 to 9, so the list must hold ten entries. The constructor
    /// argument only sets capacity and adds no rows.
    /// </summary>
    public List<GUICardInfoProperty> mb_vPropertyList = new List<GUICardInfoProperty>(10);

    public override void Show()
    {
        base.Show();
            
        Refresh();
    }

    public void ShowDefault()
    {
        base.Show();

        RefreshDefault();
    }

    public void SetCardType(int iCardType)
    {
        mb_iCardType = iCardType;
    }

    public void SetCardLevel(int iCardLevel)
    {
        mb_iCardLevel = iCardLevel;
    }

    public void Refresh()
    {
        // Optional widgets are reset first, so a return at any of the lookups below leaves them
        // hidden.
        mb_vMaxLevel.SetActive(false);
        mb_vLevelUp.SetActive(false);
        mb_vUpgradeBtn.gameObject.SetActive(false);
        mb_vUpgradeBtnCollider.enabled = true;
        mb_vLevelUpCost.gameObject.SetActive(false);
        mb_vFragmentProgressBarGO.SetActive(true);

        // Any missing asset, type, info or level-up entry stops the refresh, leaving the texts
        // from the last card shown.
        Protocol.ST_CardAssetEntry_PB vCardAssetEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(mb_iCardType);
        if(vCardAssetEntry == null)
        {
            return;
        }

        ConfigCardType.DataEntry vCardType = ConfigHelper.FindCardTypeEntry(mb_iCardType);
        if(vCardType == null)
        {
            return;
        }

        ConfigCardInfo.DataEntry vCardInfo = ConfigHelper.FindCardInfoEntry(vCardType.mb_iShowType);
        if(vCardInfo == null)
        {
            return;
        }

        // The level-up row is looked up by card type and the card's current level.
        ConfigCardLevelUp.DataEntry vCardLevelUp = ConfigHelper.FindCardLevelUpEntry(mb_iCardType, vCardAssetEntry.CardLevel);
        if(vCardLevelUp == null)
        {
            return;
        }

        mb_vCost.text = vCardType.mb_iCost.ToString();
        mb_vTitle.text = LangLocalize.Get("等级") + vCardAssetEntry.CardLevel.ToString() + " " + LangLocalize.Get(vCardType.mb_vName);
        mb_vRarity.text = GUIHelper.GetRarity(vCardType.mb_iRarity);
        mb_vRarity.color = GUIHelper.GetRarityColor(vCardType.mb_iRarity, 1.0f);
        mb_vType.text = GUIHelper.GetCardType((GUIHelper.CardType)vCardType.mb_iType);
        mb_vDesc.text = LangLocalize.Get(vCardType.mb_vDescript);
        mb_vLevel.text = vCardAssetEntry.CardLevel.ToString() + LangLocalize.Get("级");
        mb_vIcon.spriteName = vCardType.mb_vIconInfo;
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCardType.mb_iRarity);

        // The experience section and the upgrade look appear for every upgrade state except
        // CUS_CAN_NOT, including not enough gold.
        if (GameControllerHelper.CanCardUpgrade(mb_iCardType) != GameControllerHelper.CardUpgradeState.CUS_CAN_NOT)
        {
            mb_vGetExpGO.SetActive(true);
            mb_vUpgradeBtn.gameObject.SetActive(true);
            mb_vCardCountProcess.Refresh(true);
        }
        else
        {
            mb_vGetExpGO.SetActive(false);
            mb_vCardCountProcess.Refresh(false);
        }

        int i = 0;
        // Row i takes column i's type and value from the info config, together with the card type
        // and asset entry.
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType1, vCardInfo.mb_vValue1, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType2, vCardInfo.mb_vValue2, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType3, vCardInfo.mb_vValue3, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType4, vCardInfo.mb_vValue4, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType5, vCardInfo.mb_vValue5, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType6, vCardInfo.mb_vValue6, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType7, vCardInfo.mb_vValue7, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType8, vCardInfo.mb_vValue8, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType9, vCardInfo.mb_vValue9, mb_iCardType, vCardAssetEntry);
        mb_vPropertyList[i++].Refresh(vCardInfo.mb_iInfoColType10, vCardInfo.mb_vValue10, mb_iCardType, vCardAssetEntry);

        if(vCardAssetEntry.CardState == (int)Protocol.ST_CardAssetEntry_PB.ECardState.ECARDSTATE_NORMAL)
        {
            // While levelling is allowed, fragments show as have/need and the bar fills by their
            // ratio. For example, 30 of 50 shows "30/50" and 0.6.
            if(vCardLevelUp.mb_bCanLevelUp)
            {
                mb_vFragmentInfo.text = (vCardAssetEntry.CardFragment).ToString() + "/" + vCardLevelUp.mb_iLevelUpCostFragment;
                mb_vFragmentProgressBar.value = (float)vCardAssetEntry.CardFragment / (float)vCardLevelUp.mb_iLevelUpCostFragment;
                mb_vGetExp.text = vCardLevelUp.mb_iExp.ToString();
                mb_vLevelUpCost.text = vCardLevelUp.mb_iLevelUpCostGold.ToString();
                mb_vLevelUp.SetActive(true);
                mb_vLevelUpCost.gameObject.SetActive(true);

                if (GameControllerHelper.CanCardUpgrade(mb_iCardType) != GameControllerHelper.CardUpgradeState.CUS_CAN_NOT)
                {
                    mb_vUpgradeBtn.gameObject.SetActive(true);
                    mb_vCardCountProcess.Refresh(true);

                    // A gold shortfall turns the cost red and marks cash as not enough. Any other
                    // upgradable state marks it as enough.
                    if (GameControllerHelper.CanCardUpgrade(mb_iCardType) == GameControllerHelper.CardUpgradeState.CUS_NOT_ENOUGH_GOLD)
                    {
                        mb_vLevelUpCost.color = Color.red;
                        mb_bEnoughCash = false;
                    }
                    else
                    {
                        mb_vLevelUpCost.color = Color.white;
                        mb_bEnoughCash = true;
                    }
                }
            }
            else
            {
                // At the last level, the count shows alone and the bar is full. The upgrade button
                // stays visible but its collider is off, so it cannot be pressed.
                mb_vFragmentInfo.text = (vCardAssetEntry.CardFragment).ToString();
                mb_vFragmentProgressBar.value = 1.0f;
                mb_vGetExp.text = string.Empty;
                mb_vUpgradeBtn.gameObject.SetActive(true);
                mb_vMaxLevel.SetActive(true);
                mb_vUpgradeBtnCollider.enabled = false;
            }

            mb_vUseGO.SetActive(true);
            // The use button is hidden when the card is already in the player's current battle
            // deck.
            if (ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.IsOnBattleDeck(vCardAssetEntry.CardType, ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_iCurBattleDeck))
            {
                mb_vUseGO.SetActive(false);
            }


        }
        else
        {
            // For cards that are not in the normal state, neither the fragment bar nor the use
            // button is shown.
            mb_vFragmentProgressBarGO.SetActive(false);
            mb_vUseGO.SetActive(false);
        }

        if (vCardAssetEntry.NewCard)
        {
            // The server is told the card was viewed, and the flag is cleared locally so the
            // request goes out only once. Card screen data is then refreshed.
            ToolKitNWHelper.Instance.RequestViewNewCard(vCardAssetEntry.CardType);
            vCardAssetEntry.NewCard = false;

            GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CARD);
        }
    }

    public void RefreshDefault()
    {
        // Shows a card from config alone at mb_iCardLevel, with every upgrade, fragment and use
        // widget hidden.
        mb_vMaxLevel.SetActive(false);
        mb_vLevelUp.SetActive(false);
        mb_vUpgradeBtn.gameObject.SetActive(false);
        mb_vLevelUpCost.gameObject.SetActive(false);
        mb_vFragmentProgressBarGO.SetActive(false);
        mb_vUseGO.SetActive(false);

        ConfigCardType.DataEntry vCardType = ConfigHelper.FindCardTypeEntry(mb_iCardType);
        if (vCardType == null)
        {
            return;
        }

        ConfigCardInfo.DataEntry vCardInfo = ConfigHelper.FindCardInfoEntry(vCardType.mb_iShowType);
        if (vCardInfo == null)
        {
            return;
        }

        mb_vCost.text = vCardType.mb_iCost.ToString();
        mb_vTitle.text = LangLocalize.Get("等级") + mb_iCardLevel + " " + LangLocalize.Get(vCardType.mb_vName);
        mb_vRarity.text = GUIHelper.GetRarity(vCardType.mb_iRarity);
        mb_vRarity.color = GUIHelper.GetRarityColor(vCardType.mb_iRarity, 1.0f);
        mb_vType.text = GUIHelper.GetCardType((GUIHelper.CardType)vCardType.mb_iType);
        mb_vDesc.text = LangLocalize.Get(vCardType.mb_vDescript);
        mb_vLevel.text = mb_iCardLevel + LangLocalize.Get("级");
        mb_vIcon.spriteName = vCardType.mb_vIconInfo;
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCardType.mb_iRarity);
        mb_vGetExpGO.SetActive(false);
        mb_vCardCountProcess.Refresh(false);

        int i = 0;
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType1, vCardInfo.mb_vValue1, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType2, vCardInfo.mb_vValue2, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType3, vCardInfo.mb_vValue3, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType4, vCardInfo.mb_vValue4, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType5, vCardInfo.mb_vValue5, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType6, vCardInfo.mb_vValue6, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType7, vCardInfo.mb_vValue7, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType8, vCardInfo.mb_vValue8, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType9, vCardInfo.mb_vValue9, mb_iCardType, mb_iCardLevel);
        mb_vPropertyList[i++].RefreshDefault(vCardInfo.mb_iInfoColType10, vCardInfo.mb_vValue10, mb_iCardType, mb_iCardLevel);
    }

    public void OnClickClose()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f, 1);
        Hide();
    }

    public void OnClickLevelUp()
    {
        // With enough gold, a level-up is requested; otherwise the error sound plays and a gold
        // purchase is offered.
        if (mb_bEnoughCash)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1);
            ToolKitNWHelper.Instance.RequestCardLevelUp(mb_iCardType);
        }
        else
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1);
            GUICommonManager.Instance.ConfirmToBuyGold();
        }
    }

    public void OnClickUse()
    {
        Hide();
        // A deck with fewer than 8 cards gets the card added directly, with 0 as the card to
        // replace. For example, a 7-card deck takes it at once. At 8 or more, the card screen
        // opens in using mode so the player picks a deck card to swap out.
        if (ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetBattleCount(GUICardManager.Instance.Card.BattleDeckIndex) < 8)
        {
            ToolKitNWHelper.Instance.RequestCardUse(mb_iCardType, 0, GUICardManager.Instance.Card.BattleDeckIndex);
        }
        else
        {
            GUICardManager.Instance.Card.ShowUsingCard(mb_iCardType);
        }
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1);
    }

    public Vector3 FindCardUpgradeOffset()
    {
        // Same calculation as FindTutorialCardOffset, applied to the upgrade button.
        return (mb_vUpgradeBtn.transform.position - this.transform.position) / this.transform.lossyScale.x;
    }
}
