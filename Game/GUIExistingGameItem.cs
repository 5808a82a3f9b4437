/*
 * Fills one row of the recorded battle list and starts its replay. Init writes the timestamp, both
 * players' info and the HonorChange value into the watch count label, and keeps the record ID and
 * arena level. OnClickReplay uses these to request the replay and switch to that arena's scene.
 */
using UnityEngine;


public class GUIExistingGameItem : GUIBase 
{
    public GameObject mb_vTip;

    public UILabel mb_vTimestamp;
    public GUIActivityLogItemInfo mb_vPlayer1Info;
    public GUIActivityLogItemInfo mb_vPlayer2Info;

    public UILabel mb_vWatchCount;

    // 数据
    private int mb_iRecordID;
    private int mb_iArenaLevel;

    #region 父类方法
    /// <summary>
    /// 显示界面
    /// </summary>
    public override void Show()
    {
        base.Show();
    }
    #endregion

    #region 公有方法
    public void Init(Protocol.ST_Record_PB vRecord)
    {
        mb_vTip.SetActive(false);
        mb_vWatchCount.text = vRecord.HonorChange.ToString();
        // The label is the formatted fight time followed by GUIHelper.BEFORE_STRING.
        mb_vTimestamp.text = ToolKitBaseHelper.GetTimeString(vRecord.FightTime) + GUIHelper.BEFORE_STRING;
        mb_vPlayer1Info.Init(vRecord.MyInfo);
        mb_vPlayer2Info.Init(vRecord.OppInfo);
        mb_iRecordID = vRecord.RecordID;
        mb_iArenaLevel = vRecord.ArenaLevel;
    }
    #endregion

    #region 调用方法
    /// <summary>
    /// 点击分享
    /// </summary>
    public void OnClickShare()
    {
    }

    /// <summary>
    /// 观看录像
    /// </summary>
    public void OnClickReplay()
    {
        ToolKitNWHelper.Instance.RequestBattleTVReplay(mb_iRecordID);
        // The arena level selects the config entry whose scene resource ID is loaded. The
        // processing flag and result mode are set after the scene change is requested.
        ConfigArenaList.DataEntry vArenaLevelConfig = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(mb_iArenaLevel);
        WorldManager.Instance.ChangeScene(vArenaLevelConfig.mb_iSceneResID);
        GUIExistingGameManager.Instance.ExistingGameProcessing = true;
        BattleManager.Instance.ResultMode = BattleManager.BattleResultMode.BRM_NORMAL;
    }
    #endregion
}
