/*
 * Fills one player's side of a battle record. It shows the name (the YOU string for the local
 * player), the alliance, honor or rank depending on mb_eType, and up to mb_vCardList.Count card
 * thumbnails. Clicking it requests that player's profile and opens the profile window.
 */
using UnityEngine;
using Protocol;
using System.Collections.Generic;

public class GUIActivityLogItemInfo : GUIBase
{
    public enum ActivityLogItemType
    {
        ALIT_MINE,  // 0
        ALIT_EXIST, // 1
    };

    public UILabel mb_vName;
    public UILabel mb_vNameShadow;
    public UILabel mb_vAllianceName;
    public UISprite mb_vAllianceIcon;
    public UILabel mb_vHonor;
    public UILabel mb_vRank;
    public List<GUIActivityLogItemCard> mb_vCardList;

    /// <summary>
    /// ALIT_MINE shows the player's current honor. Any other type shows leaderboard rank in
    /// mb_vRank instead.
    /// </summary>
    public ActivityLogItemType mb_eType = ActivityLogItemType.ALIT_MINE;

    /// <summary>
    /// UID kept for the profile request in OnClickItem.
    /// </summary>
    private int mb_iUId;

    public override void Show()
    {
        base.Show();
    }

    public void Init(ST_BattelePlayerEntry_PB vBattlePlayerEntry)
    {
        this.mb_iUId = vBattlePlayerEntry.UID;

        if (vBattlePlayerEntry.UID == ControlCenter.Instance.mb_vPlayer.UID)
        {
            mb_vName.text       = GUIHelper.YOU_STRING;
            // The shadow label is optional on the prefab, so it is written only when assigned.
            if (mb_vNameShadow != null)
            {
                this.mb_vNameShadow.text = GUIHelper.YOU_STRING;
            }
        }
        else
        {
            mb_vName.text = vBattlePlayerEntry.PlayerName;
            if (mb_vNameShadow != null)
            {
                this.mb_vNameShadow.text = vBattlePlayerEntry.PlayerName;
            }
        }
        string vAllianceName = vBattlePlayerEntry.AllianceName;
        // An empty alliance name shows the NONE string and the no-clan icon. When the name is not
        // empty, the icon is not touched here and keeps whatever sprite it already has.
        if (vAllianceName == string.Empty)
        {
            vAllianceName           = GUIHelper.NONE_STRING;
            mb_vAllianceIcon.spriteName = GUIHelper.UI_ICON_CLAN_NOCLAN;
        }

        this.mb_vAllianceName.text = vAllianceName;
        if (this.mb_eType == ActivityLogItemType.ALIT_MINE)
        {
            if (this.mb_vHonor != null)
            {
                mb_vHonor.text = vBattlePlayerEntry.CurHonorCount.ToString();
            }

        }
        else
        {
            // A rank of 0 shows the "not ranked" text. Otherwise the label is built from a
            // localised prefix, the number and a localised suffix.
            if (vBattlePlayerEntry.Rank == 0)
            {
                mb_vRank.text = LangLocalize.Get("未上榜");
            }
            else
            {
                mb_vRank.text = LangLocalize.Get("第") + vBattlePlayerEntry.Rank.ToString() + LangLocalize.Get("名");
            }
        }

        // Card slots beyond the record's card count are hidden. For example, 8 slots with 5 cards
        // fill slots 0 to 4 and hide 5 to 7. Cards beyond the slot count are not shown.
        for (int i = 0; i < mb_vCardList.Count; i++)
        {
            if (vBattlePlayerEntry.CardList.Count > i)
            {
                mb_vCardList[i].Init(vBattlePlayerEntry.CardList[i]);
                mb_vCardList[i].Show();
            }
            else
            {
                mb_vCardList[i].Hide();
                mb_vCardList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnClickItem()
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK2,
            1f);
        // The request is sent and the profile window opens right away. The data shown depends on
        // when the response is handled.
        ToolKitNWHelper.Instance.RequestPlayerProfile(mb_iUId);
        GUIProfileManager.Instance.Show();
    }
}
