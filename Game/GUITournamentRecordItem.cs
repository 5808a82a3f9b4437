/*
 * One round row in the tournament record. Rounds already played show the opponent, the card and a
 * win or lose mark. The latest round follows the player state through SetState instead: a
 * waiting-for-opponent row, a pre-battle row with a fight button, or the result. The waiting and
 * pre-battle rows run one-second countdown coroutines that rewrite the description label.
 */
using System.Collections;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class GUITournamentRecordItem : GUIBase
{
    public UILabel mb_vTitle;
    public UILabel mb_vOpponent;
    public UILabel mb_vCardDesc;
    public UILabel mb_vWin;
    public UILabel mb_vLose;
    public UILabel mb_vDesc;
    public UIButton mb_vFight;
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Used for rounds already played, which always show a result.
    /// </summary>
    public void Init(Protocol.ST_TournamentBattleRecordEntry_PB vEntry)
    {
        ShowResult(vEntry);
        SetTitle(vEntry.Round);
    }

    public void InitLast(AssetHelper.TournamentAsset vTournamentAsset, Protocol.ST_TournamentBattleRecordEntry_PB vEntry)
    {
        SetState(vTournamentAsset.mb_vDetailInfo, vEntry);
        SetTitle(vEntry.Round);
    }
    /// <summary>
    /// 显示等待对手状态
    /// </summary>
    public void ShowWaitOPP(Protocol.ST_TournamentDetailInfo_PB vDetail, int iRound)
    {
        SetTitle(iRound);
        mb_vOpponent.text = string.Empty;
        mb_vCardDesc.text = string.Empty;
        mb_vFight.gameObject.SetActive(true);
        GUIHelper.SetGameObjectGray(mb_vFight.gameObject, true);
        
        // The button is disabled as well as greyed while no opponent exists.
        mb_vFight.enabled = false;

        mb_vWin.gameObject.SetActive(false);
        mb_vLose.gameObject.SetActive(false);
        mb_vDesc.gameObject.SetActive(true);
        mb_vDesc.text = LangLocalize.Get("正在等待对手");
        
        StartCoroutine(CreateOppLeft(vDetail.StateLeftTime));
    }

    /// <summary>
    /// Rounds count down to the final: 1 is the final, 2 the semifinal and 3 the quarterfinal; any
    /// other value leaves the title unchanged.
    /// </summary>
    private void SetTitle(int iRound)
    {
        switch (iRound)
        {
            case 1:
                {
                    mb_vTitle.text = LangLocalize.Get("冠军赛");
                    break;
                }
            case 2:
                {
                    mb_vTitle.text = LangLocalize.Get("四强赛");
                    break;
                }
            case 3:
                {
                    mb_vTitle.text = LangLocalize.Get("八强赛");
                    break;
                }
        }
    }

    /// <summary>
    /// 战斗前的状态，包括可以出战的
    /// </summary>
    private void ShowPreBattle(Protocol.ST_TournamentDetailInfo_PB vDetail, Protocol.ST_TournamentBattleRecordEntry_PB vEntry)
    {
        mb_vOpponent.text = vEntry.OpponentName;
        ConfigCardType.DataEntry vCardData = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(vEntry.CardID);
        mb_vCardDesc.text = LangLocalize.Get(vCardData.mb_vName);
        
        mb_vFight.gameObject.SetActive(true);
        mb_vWin.gameObject.SetActive(false);
        mb_vLose.gameObject.SetActive(false);
        mb_vDesc.gameObject.SetActive(true);
        StopAllCoroutines();
        // In the wait-battle state the fight button is locked and the countdown reads as an
        // automatic win; in the pre-battle state the button is live and the text warns of forfeit.
        if (vDetail.State == (int)AssetHelper.TournamentPlayerState.TPS_WAIT_BATTLE)
        {
            GUIHelper.SetGameObjectGray(mb_vFight.gameObject, true);
            mb_vFight.enabled = false;
            StartCoroutine(PreBattleLeft(vDetail.StateLeftTime, true));
        }
        else
        {
            GUIHelper.SetGameObjectGray(mb_vFight.gameObject, false);
            mb_vFight.enabled = true;
            StartCoroutine(PreBattleLeft(vDetail.StateLeftTime, false));
        }
    }

    /// <summary>
    /// Text is written before each one-second wait, so iLeft of 3 shows 3, 2, 1, and the last value
    /// stays once the loop ends.
    /// </summary>
    IEnumerator PreBattleLeft(int iLeft, bool bReady)
    {
        while (iLeft > 0)
        {
            if (bReady)
            {
                mb_vDesc.text = iLeft + LangLocalize.Get("秒后，自动获胜");
            }
            else
            {
                mb_vDesc.text = iLeft + LangLocalize.Get("秒不备战，自动弃权");
            }

            yield return new WaitForSeconds(1);
            iLeft--;
        }
    }

    IEnumerator CreateOppLeft(int iLeft)
    {
        while (iLeft > 0)
        {
            mb_vDesc.text = LangLocalize.Get("最多还需要") + iLeft + LangLocalize.Get("秒");
            yield return new WaitForSeconds(1);
            iLeft--;
        }
    }

    /// <summary>
    /// 显示比赛结果
    /// </summary>
    private void ShowResult(Protocol.ST_TournamentBattleRecordEntry_PB vEntry)
    {
        // An opponent name equal to the player's own name marks a bye: no card is looked up and
        // placeholder texts are shown.
        if (vEntry.OpponentName == ControlCenter.Instance.mb_vPlayer.CharName)
        {
            mb_vOpponent.text = LangLocalize.Get("轮空");
            mb_vCardDesc.text = LangLocalize.Get("无");
        }
        else
        {
            mb_vOpponent.text = vEntry.OpponentName;
            ConfigCardType.DataEntry vCardData = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(vEntry.CardID);
            mb_vCardDesc.text = LangLocalize.Get(vCardData.mb_vName);
        }

        mb_vFight.gameObject.SetActive(false);
        // Any state value other than win shows the lose mark.
        BattleManager.BattleResultType eResultType = (BattleManager.BattleResultType)vEntry.State;
        if (eResultType == BattleManager.BattleResultType.BRT_WIN)
        {
            mb_vWin.gameObject.SetActive(true);
            mb_vLose.gameObject.SetActive(false);
        }
        else
        {
            mb_vWin.gameObject.SetActive(false);
            mb_vLose.gameObject.SetActive(true);
        }
        //隐藏掉描述
        mb_vDesc.gameObject.SetActive(false);
    }

    public void SetState(Protocol.ST_TournamentDetailInfo_PB vDetail, Protocol.ST_TournamentBattleRecordEntry_PB vEntry)
    {
        // Player states not listed here leave the row as it was.
        switch ((AssetHelper.TournamentPlayerState)vDetail.State)
        {
            case AssetHelper.TournamentPlayerState.TPS_CREATE_OPP:
                {
                    ShowWaitOPP(vDetail, vEntry.Round);
                    break;
                }
            case AssetHelper.TournamentPlayerState.TPS_PRE_BATTLE:
            case AssetHelper.TournamentPlayerState.TPS_WAIT_BATTLE:
                {
                    ShowPreBattle(vDetail, vEntry);
                    break;
                }
            case AssetHelper.TournamentPlayerState.TPS_END:
            case AssetHelper.TournamentPlayerState.TPS_FINISH:
                {
                    ShowResult(vEntry);
                    break;
                }
        }
    }

    public void OnClickFight()
    {
        // Sends the battle request without checking the player state here.
        ToolKitNWHelper.Instance.RequestTournamentBattle();
    }
}
