/*
 * Panel with two task rows, share and invite. Refresh walks every task the player holds, looks up
 * its config, and hands tasks of sub type 3 to the share row and sub type 4 to the invite row. If
 * several tasks share a sub type, the last one in the list wins, and a row with no matching task
 * keeps what it showed before.
 */
using UnityEngine;

public class GUIFacebook : GUIBase 
{
    public GUIFacebookItem mb_vShareItem;
    public GUIFacebookItem mb_vInviteItem;
    #region 父类方法
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show ()
    {
        base.Show ();
        Refresh();
    }

    public void Refresh()
    {
        foreach (Protocol.ST_TaskAssetEntry_PB vTaskEntryData in ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vTaskList)
        {
            ConfigTaskList.DataEntry vTaskCorrespond = ToolKitBaseDBManager.Instance.ConfigInfoTaskList.GetEntryPtr(vTaskEntryData.TaskID);
            if (vTaskCorrespond.mb_iSubTaskType == 3)
            {
                mb_vShareItem.Refresh(vTaskEntryData.TaskID);
            }
            if (vTaskCorrespond.mb_iSubTaskType == 4)
            {
                mb_vInviteItem.Refresh(vTaskEntryData.TaskID);
            }
        }
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide ()
    {
        base.Hide ();
    }
    #endregion
    #region 内部方法
    /// <summary>
    /// 点击隐藏界面按钮
    /// </summary>
    public void OnClickCloseBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        Hide();
    }
    #endregion
}
