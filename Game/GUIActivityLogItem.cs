/*
 * Fills one battle record row: result text and colour, crowns, honor change, gold, and both
 * players' info. It also keeps a "time since the fight" label current. Init stores the record id
 * and arena level for the replay button. The elapsed time is computed once from the fight time. A
 * coroutine then adds 10 seconds every 10 seconds and raises a flag, and Update redraws the label
 * only on frames where the flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class GUIActivityLogItem : GUIBase
{
    public UILabel mb_vResult;
    public UILabel mb_vMineScore;
    public UILabel mb_vEnemyScore;
    public UILabel mb_vTimestamp;
    public GUIActivityLogItemInfo mb_vMineInfo;
    public GUIActivityLogItemInfo mb_vEnemyInfo;
    public UILabel mb_vHonor;
    public UILabel mb_vGold;

    /// <summary>
    /// 战斗录像回放的reocrd id
    /// </summary>
    private int mb_iRecordID;
    /// <summary>
    /// Used by OnClickReplay to find the arena's scene in ConfigInfoArenaList.
    /// </summary>
    private int mb_iArenaLevel;

    /// <summary>
    /// 每隔一段时间，更新一次timeStamp
    /// </summary>
    private bool mb_vIsUpdateTime;
    /// <summary>
    /// Seconds elapsed since the fight, not an absolute time. The coroutine advances it locally
    /// instead of rereading the clock.
    /// </summary>
    private int mb_vTimeStamp;
    private Coroutine mb_vWatchTimeCoroutine;
    public override void Show()
    {
        base.Show();
    }
    public void Init(ST_Record_PB vRecord)
    {
        this.Result(vRecord);
        this.mb_vMineInfo.Init(vRecord.MyInfo);
        this.mb_vEnemyInfo.Init(vRecord.OppInfo);
        this.mb_iRecordID = vRecord.RecordID;
        this.mb_iArenaLevel = vRecord.ArenaLevel ;
    }
    public void OnClickShare()
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK2,
            1f);
    }
    public void OnClickReplay()
    {
        // Sends the replay request for this record, then changes to the scene configured for the
        // record's arena level.
        ToolKitNWHelper.Instance.RequestBattleReplay(mb_iRecordID);
        BattleManager.Instance.ResultMode = BattleManager.BattleResultMode.BRM_NORMAL;

        ConfigArenaList.DataEntry entry = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(mb_iArenaLevel);
        WorldManager.Instance.ChangeScene(entry.mb_iSceneResID);
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK2,
            1f);
    }

    private void Result(ST_Record_PB vRecord)
    {
        // Only win, lose and draw are handled. Any other result value leaves the result label and
        // gold text as they were.
        switch ((BattleManager.BattleResultType)vRecord.Result)
        {
            case BattleManager.BattleResultType.BRT_WIN:
                mb_vResult.color = new Color(0.1f, 0.8f, 1);
                mb_vResult.text = LangLocalize.Get(GUIHelper.WIN_STRING);
                mb_vGold.text = vRecord.MyInfo.CanGetBattleGold.ToString();
                break;
            case BattleManager.BattleResultType.BRT_LOSE:
                mb_vResult.color = Color.red;
                mb_vResult.text = LangLocalize.Get(GUIHelper.LOSE_STRING);
                mb_vGold.text = "0";
                break;
            case BattleManager.BattleResultType.BRT_DARW:
                mb_vResult.color = Color.white;
                mb_vResult.text = LangLocalize.Get(GUIHelper.DRAW_STRING);
                mb_vGold.text = "0";
                break;
        }
        mb_vMineScore.text = vRecord.MyCrown.ToString();
        mb_vEnemyScore.text = vRecord.OppCrown.ToString();
        mb_vHonor.text = vRecord.HonorChange.ToString();
        this.RefreshTime(vRecord.FightTime);
    }
    private void RefreshTime(int timeStamp)
    {
        // For example, if the current time is 1000 and the fight time is 700, the label starts
        // from 300 seconds elapsed.
        this.mb_vTimeStamp      = ToolKitBaseTimeManager.Instance.GetCurrentSec() - timeStamp;
        // Stops any earlier counter first. If Init ran again without this, two coroutines would
        // each add 10 per period and the elapsed time would grow twice as fast.
        if (this.mb_vWatchTimeCoroutine != null)
        {
            this.StopCoroutine(this.mb_vWatchTimeCoroutine);
        }
        this.mb_vWatchTimeCoroutine = this.StartCoroutine(this.WatchTimeCount());
    }
    private void Update()
    {
        this.UpdateTimeUI();
    }
    public void UpdateTimeUI()
    {
        // The flag is cleared after drawing, so the label is formatted once per coroutine tick
        // rather than every frame.
        if (this.mb_vIsUpdateTime)
        {
            this.mb_vTimestamp.text = ToolKitBaseTimeManager.Instance.GetPassTimeDesc(this.mb_vTimeStamp);
            this.mb_vIsUpdateTime = false;
        }
    }
    private IEnumerator WatchTimeCount()
    {
        while (true)
        {
            // The flag is raised before each wait, so the first value shows on the next Update.
            // Later values already include the 10 seconds added after each wait.
            this.mb_vIsUpdateTime = true;
            yield return new WaitForSeconds(10f);
            this.mb_vTimeStamp += 10;
        }
    }
}
