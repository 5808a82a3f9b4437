/*
 * Drives one card tile in the card collection view, reading the player's card entry and card
 * config to show icon, level, cost, rarity and fragment progress, and tracking whether the card is
 * owned. ShowBG and HideBG switch the tile between a selected state and a resting state. The
 * selected state raises the panel depth, offsets and replays the shell tween, and shows the info,
 * upgrade or use buttons. Refresh must run first, since both methods read the card type and
 * ownership it stores. OnClickShowInfo and OnClickUse pass the stored card type to GUICardManager
 * panels or to the network helper.
 */
using Protocol;
using UnityEngine;

public class GUICardItem : GUIBase
{
    public UISprite mb_vOnChooseCard1;
    public UISprite mb_vOnChooseCard2;
    public UISprite mb_vBgRarity;
    public UISprite mb_vIcon;
    public UISprite mb_vProcess;

    public GameObject mb_vInfoGO;
    public GameObject mb_vUpgradeGO;
    public GameObject mb_vUseGO;
    public GameObject mb_vNotOwnGO;
    public GameObject mb_vUnLockGO;
    public TweenScale mb_vShellWidget;

    public UIButton mb_vCardBtn;
    public UILabel mb_vCost;
    public UILabel mb_vLevel;
    public UILabel mb_vName;
    public UISprite mb_vLevelBg;
    public UILabel mb_vFragment;
    public UIProgressBar mb_vFragmentProgressBar;
    public UILabel mb_vUpgradeCost;
    public TweenRotation mb_vTween;
    public UIPanel mb_vPanel;
    public UISprite mb_vNewCard;
    public UILabel mb_vUnLockLabel;
    public GUICardCountProcess mb_vCardCountProcess;

    public UILabel mb_vNotOwnHint;
    public UILabel mb_vArenaName;
    public UILabel mb_vArenaHint;

    public UILabel mb_vBtnInfoLabel;
    public UILabel mb_vBtnUpgradeLabel;
    public UILabel mb_vBtnUseLabel;

    /// <summary>
    /// Set by Refresh; read by ShowBG, HideBG's callers through GetCardType, and the click
    /// handlers.
    /// </summary>
    private int mb_iCardType;
    /// <summary>
    /// False for card states 2 and 3 and true otherwise; HideBG uses it to decide whether the
    /// fragment count bar comes back.
    /// </summary>
    private bool mb_bOwn;

    public int GetCardType()
    {
        return mb_iCardType;
    }

    /// <summary>
    /// Starts the tile unselected: both selection highlights and the name stay hidden until ShowBG.
    /// </summary>
    public override void Show()
    {
        base.Show();

        mb_vOnChooseCard1.gameObject.SetActive(false);
        mb_vOnChooseCard2.gameObject.SetActive(false);
        mb_vName.gameObject.SetActive(false);
    }

    public void Refresh(int iCardType)
    {
        mb_vBtnInfoLabel.color = new Color(0.0f, 0.8f, 1.0f);
        mb_vBtnUpgradeLabel.color = new Color(0.0f, 1.0f, 0.0f);
        mb_vBtnUseLabel.color = new Color(1.0f, 0.85f, 0.0f);

        mb_iCardType = iCardType;
        // A missing player or config entry ends Refresh early, and the tile keeps what it showed
        // before. The type is stored first, so it is updated even then.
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

        if (vLevelUpEntry.mb_bCanLevelUp)
        {
            mb_vFragment.text = vEntry.CardFragment.ToString() + "/" + vLevelUpEntry.mb_iLevelUpCostFragment;
            // Fills the bar by the share of fragments held, e.g. 30 of 50 gives "30/50" and 0.6.
            // When the level-up entry forbids levelling, only the count is shown and the bar is
            // full.
            mb_vFragmentProgressBar.value = (float)vEntry.CardFragment / (float)vLevelUpEntry.mb_iLevelUpCostFragment;
        }
        else
        {
            mb_vFragment.text = vEntry.CardFragment.ToString();
            mb_vFragmentProgressBar.value = 1.0f;
        }

        mb_vIcon.spriteName = vCardEntry.mb_vIcon;
        mb_vLevel.text = LangLocalize.Get("等级") + vEntry.CardLevel.ToString();
        mb_vName.text = LangLocalize.Get(vCardEntry.mb_vName.ToString());
        mb_vCost.text = vCardEntry.mb_iCost.ToString();
        mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vCardEntry.mb_iRarity);
        mb_vLevel.color = GUIHelper.GetRarityColor(vCardEntry.mb_iRarity);
        mb_vLevelBg.color = GUIHelper.GetRarityColor(vCardEntry.mb_iRarity, 0.333f);

        // The gold cost label is updated only when CanCardUpgrade does not report
        // CUS_NOT_CAN_UPGRADE.
        if (GameControllerHelper.CanCardUpgrade(mb_iCardType) != GameControllerHelper.CardUpgradeState.CUS_NOT_CAN_UPGRADE)
        {
            mb_vUpgradeCost.text = vLevelUpEntry.mb_iLevelUpCostGold.ToString();
            mb_vCardCountProcess.Refresh(true);
        }
        else
        {
            mb_vCardCountProcess.Refresh(false);
        }

        // State 2 shows the not-owned marker. State 3 shows the unlock marker with the name of the
        // arena found for this card. Any other state counts as owned and shows the level and
        // fragment progress.
        if (vEntry.CardState == 2)
        {
            mb_vCardCountProcess.gameObject.SetActive(false);
            mb_vLevel.gameObject.SetActive(false);
            mb_vLevelBg.gameObject.SetActive(false);
            mb_vNotOwnGO.SetActive(true);
            mb_vUnLockGO.SetActive(false);
            mb_bOwn = false;
        }
        else if (vEntry.CardState == 3)
        {
            mb_vCardCountProcess.gameObject.SetActive(false);
            mb_vLevel.gameObject.SetActive(false);
            mb_vLevelBg.gameObject.SetActive(false);
            mb_vNotOwnGO.SetActive(false);
            mb_vUnLockGO.SetActive(true);
            ConfigArenaList.DataEntry vData = ConfigHelper.FindArenaByCard(vEntry.CardType);
            mb_vUnLockLabel.text = LangLocalize.Get(vData.mb_vName);
            mb_bOwn = false;
        }
        else
        {
            mb_vCardCountProcess.gameObject.SetActive(true);
            mb_vLevel.gameObject.SetActive(true);
            mb_vLevelBg.gameObject.SetActive(true);
            mb_vNotOwnGO.SetActive(false);
            mb_vUnLockGO.SetActive(false);
            mb_bOwn = true;
        }

        // The new-card badge appears only for state 1 cards flagged as new.
        if (vEntry.CardState == 1 && vEntry.NewCard)
        {
            mb_vNewCard.gameObject.SetActive(true);
            mb_vNewCard.color = Color.red;
        }
        else
        {
            mb_vNewCard.gameObject.SetActive(false);
            mb_vNewCard.color = Color.white;
        }
    }

    /// <summary>
    /// True only while ShowBG has turned on one of the highlights and HideBG has not yet cleared
    /// them.
    /// </summary>
    public bool IsCardChose()
    {
        return mb_vOnChooseCard1.gameObject.activeInHierarchy || mb_vOnChooseCard2.gameObject.activeInHierarchy;
    }

    public void ShowBG()
    {
        // Depth 4 lifts the selected tile above the others, and HideBG restores it to 3. The shell
        // moves down 10 units and its scale tween restarts from the beginning.
        mb_vPanel.depth = 4;
        mb_vName.gameObject.SetActive(true);
        mb_vShellWidget.gameObject.transform.localPosition = new Vector3(0, -10, 0);
        mb_vShellWidget.ResetToBeginning();
        mb_vShellWidget.PlayForward();

        // Upgradable cards show the upgrade button, with the cost in red when CanCardUpgrade
        // reports too little gold. Other cards show the info button.
        if (GameControllerHelper.CanCardUpgrade(mb_iCardType) != GameControllerHelper.CardUpgradeState.CUS_NOT_CAN_UPGRADE)
        {
            mb_vUpgradeGO.SetActive(true);

            if (GameControllerHelper.CanCardUpgrade(mb_iCardType) == GameControllerHelper.CardUpgradeState.CUS_NOT_ENOUGH_GOLD)
            {
                mb_vUpgradeCost.color = Color.red;
            }
            else
            {
                mb_vUpgradeCost.color = Color.white;
            }
        }
        else
        {
            mb_vInfoGO.SetActive(true);
        }

        // Without a player entry no highlight is set, so IsCardChose stays false after this call.
        ST_CardAssetEntry_PB vEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(mb_iCardType);
        if (vEntry == null)
        {
            return;
        }

        // A card already in the current battle deck gets the first highlight; otherwise the use
        // button and the second highlight appear.
        if (ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.IsOnBattleDeck(vEntry.CardType, GUICardManager.Instance.Card.BattleDeckIndex))
        {
            mb_vOnChooseCard1.gameObject.SetActive(true);
        }
        else
        {
            mb_vUseGO.SetActive(true);
            mb_vOnChooseCard2.gameObject.SetActive(true);
        }

        mb_vCardCountProcess.gameObject.SetActive(false);
    }

    /// <summary>
    /// Undoes ShowBG; the fragment count bar comes back only for owned cards.
    /// </summary>
    public void HideBG()
    {
        mb_vPanel.depth = 3;
        mb_vShellWidget.gameObject.transform.localPosition = Vector3.zero;
        mb_vOnChooseCard1.gameObject.SetActive(false);
        mb_vOnChooseCard2.gameObject.SetActive(false);
        mb_vInfoGO.SetActive(false);
        mb_vUpgradeGO.SetActive(false);
        mb_vUseGO.SetActive(false);
        mb_vCardCountProcess.gameObject.SetActive(mb_bOwn);
        mb_vName.gameObject.SetActive(false);
    }

    public void SetGray(bool bGray)
    {
        // The label colours are set again after graying, so these three labels keep fixed colours
        // whether or not the tile is gray.
        GUIHelper.SetGameObjectGray(gameObject, bGray);

        mb_vNotOwnHint.color = Color.white;
        mb_vArenaName.color = new Color(0.25f, 0.8f, 1.0f);
        mb_vArenaHint.color = Color.white;
    }

    public void OnClickShowInfo()
    {
        GUICardManager.Instance.CardInfo.SetCardType(mb_iCardType);
        GUICardManager.Instance.CardInfo.Show();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }

    public void OnClickUse()
    {
        // With fewer than 8 cards in the current battle deck, the use request is sent directly
        // with 0 as its second argument. A full deck instead passes the card to the card panel's
        // ShowUsingCard.
        if (ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetBattleCount(GUICardManager.Instance.Card.BattleDeckIndex) < 8)
        {
            ToolKitNWHelper.Instance.RequestCardUse(mb_iCardType, 0, GUICardManager.Instance.Card.BattleDeckIndex);
        }
        else
        {
            GUICardManager.Instance.Card.ShowUsingCard(mb_iCardType);
        }
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }

    public Vector3 FindCardInfoOffset()
    {
        // Returns the info button's world-space offset from the tile divided by the tile's x
        // scale, which gives local units when the scale is uniform.
        return (mb_vInfoGO.transform.position - this.transform.position) / this.transform.lossyScale.x;
    }
}
