/*
 * Fills a player profile window from a server profile message and, when it is opened from a clan
 * member list, offers promote, demote and kick buttons for that member. ShowWithClanOperation or
 * Show decides whether clan operations apply. Refresh reads that choice through
 * ClanOperationRefresh, which also shifts the layout to make room for the buttons. Refresh then
 * writes the labels from the profile, looks up arena, attribute and level config rows, and fills
 * up to eight named deck slots whose clicks open the card info window. The clan buttons send a
 * title change or kick request and then close the window.
 */
using System;
using UnityEngine;
using Protocol;

public class GUIProfile : GUIBase
{
    //UI Label
    public UILabel mb_vTitle;
    public UILabel mb_vName;
    public UILabel mb_vUID;

    //Arena Status
    public UILabel mb_vArenaName;
    public UISprite mb_vArenaIcon;
    public UILabel mb_vHonor;
    //Status Page
    public UIScrollView mb_vScrollView;
    public UIPanel mb_vPanel;
    public UILabel mb_vWin;
    public UILabel mb_vThreeCrownWin;

    public UILabel mb_vHistoryMaxHonor;
    public UILabel mb_vDonateCount;
    public UILabel mb_vOwnCard;
    public UILabel mb_vFavCard;

    public UILabel mb_vAllianceName;
    public UISprite mb_vAllianceIcon;
    public UILabel mb_vAlliancePosition;

    //Public Status Page
    public UILabel mb_vLevel;
    public UILabel mb_vKingHP;
    public UILabel mb_vKingATT;
    public UILabel mb_vQueenHP;
    public UILabel mb_vQueenATT;

    public UILabel mb_vKingRange;
    public UILabel mb_vKingRate;
    public UILabel mb_vQueenRange;
    public UILabel mb_vQueenRate;

    //Card
    public UIGrid mb_vCardList;

    public UIButton mb_vClanKickBtn;
    public UIButton mb_vClanPromoteBtn;
    public UIButton mb_vClanDemoteBtn;

    public UISprite mb_vTopBg;
    public GameObject mb_vHistoryGroup;
    public GameObject mb_vBattleDeckGroup;
    public GameObject mb_vPlayerGroup;

    /// <summary>
    /// Set to true only by ShowWithClanOperation, and only when the viewing player is found in the
    /// clan member list; ClanOperationRefresh reads it to decide whether any clan button may
    /// appear.
    /// </summary>
    private bool mb_bWithClanOperation = false;
    /// <summary>
    /// The viewer's own clan entry, compared by Title with the target; after a plain Show it may be
    /// stale, but the flag is then false, so it is not read.
    /// </summary>
    private ST_ClanMemberEntry_PB mb_vUserClanMember;
    private ST_ClanMemberEntry_PB mb_vClanMemberTarget;

    /// <summary>
    /// Calls base.Show rather than this class's Show, because the override would clear the flag
    /// that was just set. The player's UID is cast to int for the lookup. If that UID is not in the
    /// clan manager's member list, the window opens without clan buttons.
    /// </summary>
    public void ShowWithClanOperation(ST_ClanMemberEntry_PB vClanMember)
    {
        mb_bWithClanOperation = true;
        mb_vClanMemberTarget = vClanMember;
        mb_vUserClanMember = GUIClanManager.Instance.GetMemberFromMemberList((int)ControlCenter.Instance.mb_vPlayer.UID);
        if (mb_vUserClanMember == null)
        {
            mb_bWithClanOperation = false;
        }
        base.Show();
    }

    /// <summary>
    /// A plain open never offers clan operations, so a flag left over from an earlier clan-view
    /// open is cleared here.
    /// </summary>
    public override void Show()
    {
        mb_bWithClanOperation = false;
        base.Show();
    }

    /// <summary>
    /// Must run after Show or ShowWithClanOperation so that the clan flag is current. Button state
    /// is reset before the null check, so a missing profile still hides the clan buttons but leaves
    /// every label showing the last profile. Labels whose config row is not found also keep their
    /// previous text.
    /// </summary>
    public void Refresh(AssetHelper.PlayerProfileAsset vPlayerProfileAsset)
    {
        // Delete Player Card Items
        DelProfileCardItem();

        ClanOperationRefresh();

        MSG_S2C_PlayerProfile_PB vPlayerProfile = vPlayerProfileAsset.mb_vPlayerProfile;
        if (vPlayerProfile == null)
        {
            return;
        }

        // Title
        if (vPlayerProfile.Profile.UID == ControlCenter.Instance.mb_vPlayer.UID)
        {            
            // On the player's own profile the real name appears only once the player state is
            // PS_AFTER_NAME; before that the default name is shown, even if the message carries a
            // name.
            mb_vTitle.text = LangLocalize.Get("我的资料");

            // Name
            if ( ControlCenter.Instance.mb_vPlayer.PlayerState == GameControllerHelper.PlayerState.PS_AFTER_NAME)
            {                        
                mb_vName.text = vPlayerProfile.Profile.Name;
            }
            else
            {                        
                mb_vName.text = GameControllerHelper.DEFAULT_NAME;
            }

        }
        else
        {
            mb_vTitle.text = LangLocalize.Get("玩家资料");

            // Name
            mb_vName.text = vPlayerProfile.Profile.Name;
        }

        // UID
        mb_vUID.text = "#" + vPlayerProfile.Profile.UID;
        
        // Honor
        mb_vHonor.text = vPlayerProfile.Profile.Honor.ToString();

        // Win
        mb_vWin.text = vPlayerProfile.Profile.WinCount.ToString();
        mb_vThreeCrownWin.text = vPlayerProfile.Profile.ThreeCrownWin.ToString();

        // Historical Max Honor Count
        mb_vHistoryMaxHonor.text = vPlayerProfile.Profile.HistoryMaxHonor.ToString();

        // Favorite Card
        if (ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
        {
            // During tutorial training the favourite card shows the same localized "none" key used
            // for an empty clan position, whatever the profile holds.
            mb_vFavCard.text = LangLocalize.Get("无");
        }
        else
        {                   
            // An unset or unknown favourite card shows the same text as during tutorial.
            ConfigCardType.DataEntry vFavCfg = ConfigHelper.FindCardTypeEntry(vPlayerProfile.Profile.FavCard);
            mb_vFavCard.text = vFavCfg != null ? LangLocalize.Get(vFavCfg.mb_vName) : LangLocalize.Get("无");
        }
        // Own Cards
        mb_vOwnCard.text = vPlayerProfile.Profile.OwnCard.ToString();

        // Donate User
        mb_vDonateCount.text = vPlayerProfile.Profile.DonateCount.ToString();

        // An AllianceID of 0 means no clan, and the no-clan name key, the no-clan flag sprite and
        // the "none" position are shown instead.
        if (vPlayerProfile.Profile.AllianceID != 0)
        {
            mb_vAllianceName.text = vPlayerProfile.Profile.AllianceName;

            // Flag
            mb_vAllianceIcon.spriteName = GUIClanManager.Instance.GetFlagIcon(vPlayerProfile.Profile.AllianceIcon);

            // Position
            mb_vAlliancePosition.text = GUIHelper.GetAllianceTitle(vPlayerProfile.Profile.AlliancePosition);
        }
        else
        {
            mb_vAllianceName.text = LangLocalize.Get("未加入联盟");

            // Flag
            mb_vAllianceIcon.spriteName = GUIHelper.UI_ICON_CLAN_NOCLAN;


            // Position
            mb_vAlliancePosition.text = LangLocalize.Get("无");
        }

        // Level
        mb_vLevel.text = vPlayerProfile.Profile.Level.ToString();
        
        // Arena
        ConfigArenaList.DataEntry vCfgArenaList = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(vPlayerProfile.Profile.ArenaLevel);
        // If the profile's ArenaLevel has no entry in the arena list, the arena name and icon are
        // left as the last refresh set them.
        if (vCfgArenaList != null)
        {
            mb_vArenaName.text = LangLocalize.Get(vCfgArenaList.mb_vName);
            mb_vArenaIcon.spriteName = vCfgArenaList.mb_vIcon;
        }

        // King HP, ATT
        ConfigCharAttribute.DataEntry vCfgKing = ConfigHelper.FindActiveObjectAttributeCSVEntry(10000, vPlayerProfile.Profile.Level);
        // Both attribute lookups take an object id and the profile's Level. Id 10000 feeds the
        // king labels and 10001 feeds the queen labels, and only max HP and normal damage are
        // shown.
        if (vCfgKing != null)
        {
            mb_vKingHP.text = vCfgKing.mb_iMaxHP.ToString();
            mb_vKingATT.text = vCfgKing.mb_iNormalDamage.ToString();
        }

        // Queen HP, ATT
        ConfigCharAttribute.DataEntry vCfgQueen = ConfigHelper.FindActiveObjectAttributeCSVEntry(10001, vPlayerProfile.Profile.Level);
        if (vCfgQueen != null)
        {
            mb_vQueenHP.text = vCfgQueen.mb_iMaxHP.ToString();
            mb_vQueenATT.text = vCfgQueen.mb_iNormalDamage.ToString();
        }

        // King Range, Rate
        ConfigPlayerLevelUp.DataEntry vCfgPlayerLevelUp = ToolKitBaseDBManager.Instance.ConfigInfoPlayerLevelUp.GetEntryPtr(vPlayerProfile.Profile.Level);
        // Range and rate for both the king and queen labels come from the player level-up row for
        // the same Level; the rates get a localized unit suffix appended, the ranges do not.
        if (vCfgPlayerLevelUp != null)
        {
            mb_vKingRange.text = vCfgPlayerLevelUp.mb_fEmperorAttackRange.ToString();
            mb_vKingRate.text = vCfgPlayerLevelUp.mb_fEmperorAttackRate.ToString() + LangLocalize.Get("秒");

            mb_vQueenRange.text = vCfgPlayerLevelUp.mb_fPrincessAttackRange.ToString();
            mb_vQueenRate.text = vCfgPlayerLevelUp.mb_fPrincessAttackRate.ToString() + LangLocalize.Get("秒");
        }

        // Battle Card
        int iCount = 1;
        // Deck slots are children named sCard1 to sCard8 under the grid, filled in list order with
        // iCount as the 1-based slot number. A null entry uses up its slot number without touching
        // that slot. For example, with six entries the loop ends with iCount at 7, and slots 7 and
        // 8 are hidden below.
        foreach (ST_CardAssetEntry_PB vCardAsset in vPlayerProfile.Profile.BattleCardList)
        {
            if (vCardAsset == null)
            {
                iCount++;
                continue;
            }

            ConfigCardType.DataEntry vCfg = ConfigHelper.FindCardTypeEntry(vCardAsset.CardType);
            // A card type missing from config ends Refresh here, so this slot, every later slot
            // and the hide pass below keep their previous state.
            if (vCfg == null)
            {
                return;
            }

            GameObject vGo = mb_vCardList.transform.Find("sCard" + iCount).gameObject;            
            vGo.SetActive(true);
            // Rarity sets both the frame sprite and the colour of the level label; the level text
            // is a localized prefix followed by the number.
            vGo.transform.Find("rarity").GetComponent<UISprite>().spriteName = GUIHelper.GetRaritySpriteName(vCfg.mb_iRarity);
            vGo.transform.Find("level").GetComponent<UILabel>().text = LangLocalize.Get("等级")+ vCardAsset.CardLevel;
            vGo.transform.Find("level").GetComponent<UILabel>().color = GUIHelper.GetRarityColor(vCfg.mb_iRarity);
            vGo.GetComponent<UISprite>().spriteName = vCfg.mb_vIcon;
            // All four button states use the card icon, so the sprite stays the same on hover,
            // press or disable.
            vGo.GetComponent<UIButton>().normalSprite = vCfg.mb_vIcon;
            vGo.GetComponent<UIButton>().hoverSprite = vCfg.mb_vIcon;
            vGo.GetComponent<UIButton>().pressedSprite = vCfg.mb_vIcon;
            vGo.GetComponent<UIButton>().disabledSprite = vCfg.mb_vIcon;

            // NGUI binds this delegate to OnClickCard by name, so renaming that method breaks card
            // clicks. parameters[0] and parameters[1] match its iCardType and iCardLevel
            // arguments, in that order.
            EventDelegate vEvent = new EventDelegate(this, "OnClickCard");
            vEvent.parameters[0] = new EventDelegate.Parameter(vCardAsset.CardType);
            vEvent.parameters[1] = new EventDelegate.Parameter(vCardAsset.CardLevel);
            // Earlier handlers on a reused slot are cleared before the new one is added.
            vGo.GetComponent<UIButton>().onClick.Clear();
            vGo.GetComponent<UIButton>().onClick.Add(vEvent);
            
            ++iCount;
        }
        // Hide the unused card slots
        if (iCount <= 8)
        {
            // Starts at the first slot the loop did not fill; when all eight were filled, iCount
            // is 9 and nothing is hidden.
            for (int check_star = iCount; check_star <= 8 ; check_star++)
            {
                GameObject vGo = mb_vCardList.transform.Find("sCard" + check_star).gameObject;
                if (vGo != null)
                {
                    vGo.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The scroll position is reset so that the next opening starts at the top.
    /// </summary>
    public override void Hide()
    {
        mb_vScrollView.ResetPosition();
        base.Hide();

        // Delete Player Card Items
        DelProfileCardItem();
    }

    /// <summary>
    /// Only resets the scroll view; Refresh calls it first so that each new profile starts scrolled
    /// to the top.
    /// </summary>
    public void DelProfileCardItem()
    {
        mb_vScrollView.ResetPosition();
    }

    /// <summary>
    /// Type and level must be set on the shared card info window before ShowDefault, which then
    /// displays that card.
    /// </summary>
    public void OnClickCard(int iCardType, int iCardLevel)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK_CARD1, 1.0f, 1, null);
        GUICardManager.Instance.CardInfo.SetCardType(iCardType);
        GUICardManager.Instance.CardInfo.SetCardLevel(iCardLevel);
        GUICardManager.Instance.CardInfo.ShowDefault();
    }

    /// <summary>
    /// Closes through the profile manager rather than through this instance's Hide.
    /// </summary>
    public void OnClickClose()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK1, 1.0f, 1, null);
        GUIProfileManager.Instance.Hide();
    }

    public void OnClickAlliance()
    {
    }

    /// <summary>
    /// All three buttons are hidden and the compact layout applied first, so a plain open always
    /// ends in that state. Buttons appear only when the viewer's Title code is below the target's.
    /// Promote needs a target code above 1; a code below 3 offers demote, otherwise kick. Example:
    /// viewer 1 with target 2 shows promote and demote, target 3 shows promote and kick, and viewer
    /// 2 with target 2 shows nothing.
    /// </summary>
    private void ClanOperationRefresh()
    {
        mb_vClanPromoteBtn.gameObject.SetActive(false);
        mb_vClanKickBtn.gameObject.SetActive(false);
        mb_vClanDemoteBtn.gameObject.SetActive(false);

        ShowClanBtn(false);
   
        if (!mb_bWithClanOperation)
        {
            return;
        }

        if (mb_vUserClanMember.Title < mb_vClanMemberTarget.Title)
        {
            ShowClanBtn(true);
            if (mb_vClanMemberTarget.Title > 1)
            {
                mb_vClanPromoteBtn.gameObject.SetActive(true);
            }
            if (mb_vClanMemberTarget.Title < 3)
            {
                mb_vClanDemoteBtn.gameObject.SetActive(true);
            }
            else
            {
                mb_vClanKickBtn.gameObject.SetActive(true);
            }
        }
        
    }

    /// <summary>
    /// The expanded layout makes the top background 70 units taller (340 to 410) and moves each
    /// group 70 units down: history from 195 to 125, deck from -120 to -190, player from -550 to
    /// -620.
    /// </summary>
    private void ShowClanBtn(bool bShow)
    {
        if (bShow)
        {
            mb_vTopBg.height = 410;
            mb_vHistoryGroup.transform.localPosition = new Vector3(0, 125, 0);
            mb_vBattleDeckGroup.transform.localPosition = new Vector3(0, -190, 0);
            mb_vPlayerGroup.transform.localPosition = new Vector3(0, -620, 0);
        }
        else
        {
            mb_vTopBg.height = 340;
            mb_vHistoryGroup.transform.localPosition = new Vector3(0, 195, 0);
            mb_vBattleDeckGroup.transform.localPosition = new Vector3(0, -120, 0);
            mb_vPlayerGroup.transform.localPosition = new Vector3(0, -550, 0);
        }
    }

    /// <summary>
    /// Repeats the button's own visibility rule: a target code of 1 or less sends nothing and keeps
    /// the window open. Otherwise the code is lowered by one (3 becomes 2) and sent for the
    /// target's UID, and the window closes without waiting for a reply.
    /// </summary>
    public void OnClanPromoteBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
        if (mb_vClanMemberTarget.Title <= 1)
        {
            return;
        }
        int iTitleCode = mb_vClanMemberTarget.Title - 1;
        ToolKitNWHelper.Instance.RequestClanChangeTitle(mb_vClanMemberTarget.UID, iTitleCode);

        Hide();
    }

    /// <summary>
    /// There is no Title check here; button visibility alone limits kick to targets with a code of
    /// 3 or more. The clan ID is read from the clan manager at click time.
    /// </summary>
    public void OnClanKickBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f, 1, null);
        int iClanID = GUIClanManager.Instance.GetCurUserClanID();
        ToolKitNWHelper.Instance.RequestKickMember(mb_vClanMemberTarget.UID, iClanID);

        Hide();
    }

    /// <summary>
    /// A target code of 3 or more sends nothing. Otherwise the code rises by one (1 becomes 2) and
    /// is sent for the target's UID, and the window closes after the request.
    /// </summary>
    public void OnClanDemoteBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f, 1, null);
        if (mb_vClanMemberTarget.Title >= 3)
        {
            return;
        }

        int iTitleCode = mb_vClanMemberTarget.Title + 1;
        ToolKitNWHelper.Instance.RequestClanChangeTitle(mb_vClanMemberTarget.UID, iTitleCode);

        Hide();
    }
}
