/*
 * Record view of the player's tournament: fills one row per battle record, gives the last record
 * the live player state, and shows the reward panel only once the player has finished. The rank it
 * passes to the reward panel is the configured player count halved once per win.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class GUITournamentRecord : GUIBase
{
    public UILabel mb_vDesc;
    public List<GUITournamentRecordItem> mb_vRecordList;
    public GUITournamentRewardItem mb_vReward;
    public UIGrid mb_vRecordGrid;
    public override void Show()
    {
        base.Show();
    }

    public void Init()
    {
        AssetHelper.TournamentAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        // Row i shows record i; the row for the last record uses InitLast to show the live state,
        // and rows past the record count are hidden.
        for (int i = 0; i < mb_vRecordList.Count; i++)
        {
            GUITournamentRecordItem kItem = mb_vRecordList[i];
            if (vAsset.mb_vDetailInfo.RecordList.Count == (i + 1))
            {
                kItem.Show();
                kItem.InitLast(vAsset, vAsset.mb_vDetailInfo.RecordList[i]);
            }
            else if (vAsset.mb_vDetailInfo.RecordList.Count > i)
            {
                kItem.Show();
                kItem.Init(vAsset.mb_vDetailInfo.RecordList[i]);
            }
            else
            {
                kItem.Show();
                kItem.Hide();
            }
        }

        int iRank = ComputeRank();
        if (vAsset.mb_vDetailInfo.State == (int)AssetHelper.TournamentPlayerState.TPS_FINISH)
        {
            mb_vReward.Init(iRank);
            mb_vReward.Show();
        }
        else
        {
            // While an opponent is being created, the row after the last record shows the next
            // round's waiting state. Rounds count down to the final at 1, so the next round is
            // Round - 1; a last record already at round 1, or no spare row, adds nothing.
            if (vAsset.mb_vDetailInfo.State == (int)AssetHelper.TournamentPlayerState.TPS_CREATE_OPP)
            {
                int iCount = vAsset.mb_vDetailInfo.RecordList.Count;
                if (iCount > 0)
                {
                    Protocol.ST_TournamentBattleRecordEntry_PB vEntry = vAsset.mb_vDetailInfo.RecordList[iCount - 1];
                    int iRound = vEntry.Round - 1;
                    if (iRound > 0 && mb_vRecordList.Count > iCount)
                    {
                        GUITournamentRecordItem kItem = mb_vRecordList[iCount];
                        kItem.Show();
                        kItem.ShowWaitOPP(vAsset.mb_vDetailInfo, iRound);
                    }
                }
            }
            
            mb_vReward.Hide();
        }
        SetDesc((AssetHelper.TournamentType)vAsset.mb_vDetailInfo.TournamentType);
        mb_vRecordGrid.Reposition();
    }

    public void SetDesc(AssetHelper.TournamentType eType)
    {
        switch (eType)
        {
            case AssetHelper.TournamentType.TT_JUNIOR:
                {
                    mb_vDesc.text = LangLocalize.Get("初级赛");
                    break;
                }
            case AssetHelper.TournamentType.TT_MIDDLE:
                {
                    mb_vDesc.text = LangLocalize.Get("中级赛");
                    break;
                }
            case AssetHelper.TournamentType.TT_SENIOR:
                {
                    mb_vDesc.text = LangLocalize.Get("高级赛");
                    break;
                }
        }
    }

    /// <summary>
    /// Example: 8 players and two wins give 8 / 2 / 2 = 2. This is integer division, so odd values
    /// round down, and losses leave the value unchanged.
    /// </summary>
    public int ComputeRank()
    {
        AssetHelper.TournamentAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        ConfigTournamentList.DataEntry vData = ConfigHelper.FindTournamentByType(vAsset.mb_vDetailInfo.TournamentType);
        int iRank = vData.mb_iPlayerCount;
        for (int i = 0; i < vAsset.mb_vDetailInfo.RecordList.Count; i++)
        {
            if (vAsset.mb_vDetailInfo.RecordList[i].State == (int)BattleManager.BattleResultType.BRT_WIN)
            {
                iRank /= 2;
            }
        }

        return iRank;
    }
}
