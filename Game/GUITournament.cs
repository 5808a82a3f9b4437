/*
 * Tournament panel that picks one of three views from the player's tournament asset: a join list,
 * a waiting-to-begin view, or the battle record. Show and Refresh both go through ShowTournament,
 * which switches on the player state; each view stops running coroutines first, so only one
 * countdown writes the time label at a time. Countdowns take the server-sent state time minus the
 * seconds passed since the asset was last updated. Quitting runs ConfirmQuit at once when the
 * player state is 0, and otherwise asks for confirmation through the common dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class GUITournament : GUIBase
{
    /// <summary>
    /// Items are matched to tournament types by their own mb_eType; the list serves both the join
    /// view and the pick of the single joined type.
    /// </summary>
    public List<GUITournamentItem> mb_vTournamentList;
    public GUITournamentEnter mb_vTournamentEnter;
    public GUITournamentRecord mb_vTournamentRecord;
    public GameObject mb_vTournamentJoin;
    public GameObject mb_vQuit;
    public UILabel mb_vDesc;
    public UILabel mb_vTimeLeft;
    //! 显示列表的组
    public UIGrid mb_vTournamentItemGrid;
    public override void Show()
    {
        base.Show();
        AssetHelper.TournamentAsset kTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        ShowTournament(kTournamentAsset);
    }
    /// <summary>
    /// 退出比赛
    /// </summary>
    public void OnClickQuit()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                             GameControllerHelper.AUDIO_CLICK1);
        AssetHelper.TournamentAsset kTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        // With player state 0 the quit runs at once without a dialog.
        if (kTournamentAsset.mb_vDetailInfo.State == 0)
        {
            ConfirmQuit();
        }
        else
        {
            string vDesc = string.Empty;
            // Waiting players get their own warning, and a different one again if the tournament
            // itself is already closed; every other state gets the generic warning.
            if (kTournamentAsset.mb_vDetailInfo.State == (int)AssetHelper.TournamentPlayerState.TPS_PREPARE)
            {
                vDesc = GUIHelper.WAIT_BEGIN_QUIT_TOURNAMENT_TIP;
                if (kTournamentAsset.mb_vBasicInfo.State == (int)AssetHelper.TournamentState.TS_CLOSE)
                {
                    vDesc = GUIHelper.WAIT_BEGIN_QUIT_TOURNAMENT_END_TIP;
                }
            }
            else
            {
                vDesc = GUIHelper.OTHER_QUIT_TOURNAMENT_TIP;
            }

            GUICommonManager.Instance.ShowGameDialog(vDesc, GUIHelper.GameDialogType.GDT_CONFIRM);
            // The OK callback is registered after the dialog is shown; ConfirmQuit runs only if
            // the player accepts.
            EventDelegate vEventDelegate = new EventDelegate(ConfirmQuit);
            GUICommonManager.Instance.RegisterDialogOKCallback(vEventDelegate);
        }
    }

    /// <summary>
    /// Hides the panel and stops countdowns before sending the quit request, then sets the local
    /// player state to 0 without waiting for a server reply.
    /// </summary>
    public void ConfirmQuit()
    {
        Hide();
        StopAllCoroutines();
        AssetHelper.TournamentAsset kTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        ToolKitNWHelper.Instance.RequestQuitTournament();
        kTournamentAsset.mb_vDetailInfo.State = 0;
    }

    public void Refresh()
    {
        ShowTournament(ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset);
    }

    public void ShowTournament(AssetHelper.TournamentAsset vAsset)
    {
        // Every player state other than none and prepare shows the record view.
        switch ((AssetHelper.TournamentPlayerState)vAsset.mb_vDetailInfo.State)
        {
            case AssetHelper.TournamentPlayerState.TPS_NONE:
                {
                    ShowJoin(vAsset);
                    break;
                }
            case AssetHelper.TournamentPlayerState.TPS_PREPARE:
                {
                    ShowWaitBegin(vAsset);
                    break;
                }
            default:
                {
                    ShowRecord(vAsset);
                    break;
                }
        }

        // Runs after the view is chosen; the enter panel is visible only after its item animation
        // has opened it, and it then switches to the tournament-ended tip.
        if (vAsset.mb_vBasicInfo.State == (int)AssetHelper.TournamentState.TS_CLOSE && mb_vTournamentEnter.IsVisibled)
        {
            mb_vTournamentEnter.SetDescForBattleEnd();
        }
    }

    /// <summary>
    /// 显示记录
    /// </summary>
    public void ShowRecord(AssetHelper.TournamentAsset vAsset)
    {
        // The record view hides the join area and the enter panel but keeps quit available.
        StopAllCoroutines();
        mb_vTournamentJoin.SetActive(false);
        mb_vQuit.SetActive(true);
        mb_vTournamentRecord.Show();
        mb_vTournamentRecord.Init();
        mb_vTournamentEnter.Hide();
    }

    /// <summary>
    /// 显示已经加入
    /// </summary>
    public void ShowWaitBegin(AssetHelper.TournamentAsset vAsset)
    {
        StopAllCoroutines();
        mb_vTournamentJoin.SetActive(true);
        mb_vQuit.SetActive(true);
        // Slides the joined type's item to the centre and hides the others; the enter panel opens
        // only when that item's animation finish handler runs.
        ChangeToTournamentItem((AssetHelper.TournamentType)vAsset.mb_vDetailInfo.TournamentType);
        ShowEndLeft(vAsset);
        mb_vTournamentRecord.Hide();
    }

    /// <summary>
    /// 显示比赛入口
    /// </summary>
    public void ShowTournamentEnter()
    {
        AssetHelper.TournamentAsset kTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;
        mb_vTournamentEnter.Init(kTournamentAsset.mb_vDetailInfo.CurrentPlayerCount,
                                (AssetHelper.TournamentType)kTournamentAsset.mb_vDetailInfo.TournamentType);
        mb_vTournamentEnter.Show();
    }

    /// <summary>
    /// 显示加入界面
    /// </summary>
    public void ShowJoin(AssetHelper.TournamentAsset vAsset)
    {
        StopAllCoroutines();
        mb_vTournamentJoin.SetActive(true);
        mb_vQuit.SetActive(false);
        int iCurrentSec = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        // A closed or not-yet-open tournament shows a countdown to its start with join buttons
        // greyed, and an open one shows the time to its end with join enabled; any other state
        // leaves the labels and items as they were.
        switch ((AssetHelper.TournamentState)vAsset.mb_vBasicInfo.State)
        {
            case AssetHelper.TournamentState.TS_NONE:
            case AssetHelper.TournamentState.TS_CLOSE:
                {
                    ShowBeginLeft(vAsset);
                    InitJoinItem(false);
                    break;
                }
            case AssetHelper.TournamentState.TS_OPEN:
                {
                    ShowEndLeft(vAsset);
                    InitJoinItem(true);
                    break;
                }
        }
        mb_vTournamentItemGrid.Reposition();
        mb_vTournamentEnter.Hide();
        mb_vTournamentRecord.Hide();
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    public void InitJoinItem(bool bOpen)
    {
        for (int i = 0; i < mb_vTournamentList.Count; i++)
        {
            GUITournamentItem kItem = mb_vTournamentList[i];
            kItem.Init();
            if (bOpen)
            {
                kItem.SetJoin();
            }
            else
            {
                kItem.SetWait();
            }
            kItem.Show();
        }
    }
    
    /// <summary>
    /// Writes the value before decrementing, so a start of 3 shows 3, 2, 1 at one-second steps and
    /// then stops with 1 still displayed; zero or negative input leaves the old text.
    /// </summary>
    IEnumerator JoinDownCount(int iTimeLeft)
    {
        while (iTimeLeft > 0)
        {
            mb_vTimeLeft.text = ToolKitBaseHelper.GetTimeString(iTimeLeft--);
            yield return new WaitForSeconds(1);
        }
    }

    public void ChangeToTournamentItem(AssetHelper.TournamentType eType)
    {
        for (int i = 0; i < mb_vTournamentList.Count; i++)
        {
            GUITournamentItem kItem = mb_vTournamentList[i];
            if (kItem.mb_eType == eType)
            {
                kItem.PlayAnimation();
                kItem.SetWait();
                kItem.Show();
            }
            else
            {
                kItem.Hide();
            }
        }
    }

    /// <summary>
    /// Example: a state time of 600 s received at second 1000, viewed at second 1030, gives 570 s
    /// left.
    /// </summary>
    private void ShowBeginLeft(AssetHelper.TournamentAsset vAsset)
    {
        int iCurrentSec = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        int iDistance = iCurrentSec - vAsset.mb_iBasicInfoUpdateTime;
        int lTSLeft = vAsset.mb_vBasicInfo.StateLeftTime - iDistance;
        mb_vDesc.text = LangLocalize.Get("距比赛开始还有");
        StartCoroutine(JoinDownCount(lTSLeft));
    }

    private void ShowEndLeft(AssetHelper.TournamentAsset vAsset)
    {
        int iCurrentSec = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        int iDistance = iCurrentSec - vAsset.mb_iBasicInfoUpdateTime;
        int lTSLeft = vAsset.mb_vBasicInfo.StateLeftTime - iDistance;
        // For a closed tournament the same remaining time is shown as the time until the next
        // start.
        if (vAsset.mb_vBasicInfo.State == (int)AssetHelper.TournamentState.TS_CLOSE)
        {
            mb_vDesc.text = LangLocalize.Get("本次比赛已结束，下次开赛时间还有");
            StartCoroutine(JoinDownCount(lTSLeft));
        }
        else
        {
            mb_vDesc.text = LangLocalize.Get("距比赛结束还有");
            StartCoroutine(JoinDownCount(lTSLeft));
        }
    }
}
