/*
 * Row for one daily task: given a task ID, it reads the config entry and the player's progress. It
 * then shows a progress bar, a claim button once the goal count is reached, or a dimmed finished
 * state. Refresh stores the ID so OnClickReward can request that task's reward and then close the
 * task panel.
 */
using UnityEngine;

public class GuiQuestItem : GUIBase
{
    public UILabel mb_vNameLbl;
    public UILabel mb_vNameShadowLbl;
    public UILabel mb_vDescriptionLbl;
    public UISprite mb_vIcon;
    public UIProgressBar mb_vExpBar;
    public UILabel mb_vNumberLbl;
    public UIButton mb_vClickBtn;
    [HideInInspector]
    public int mb_iTaskID = -1;
    public virtual void Refresh(int iTaskID)
    {
        if (iTaskID < 0)
        {
            return;
        }
        mb_iTaskID = iTaskID;
        // Unknown IDs are logged and the row is left as it was, although mb_iTaskID has already
        // been overwritten.
        if(!ToolKitBaseDBManager.Instance.ConfigInfoTaskList.ContainsID(mb_iTaskID))
        {
            ToolKitBaseDebugManager.LogError("TaskID:"+mb_iTaskID + " do not exist.");
            return;
        }
        ConfigTaskList.DataEntry kTaskEntry = ToolKitBaseDBManager.Instance.ConfigInfoTaskList.GetEntryPtr(mb_iTaskID);
        Protocol.ST_TaskAssetEntry_PB entry = ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.GetTaskAssetEntry(mb_iTaskID);
        mb_vNameLbl.text = LangLocalize.Get(kTaskEntry.mb_vName);
        mb_vNameShadowLbl.text = LangLocalize.Get(kTaskEntry.mb_vName);
        mb_vDescriptionLbl.text = LangLocalize.Get(kTaskEntry.mb_vTaskDescript);
        //显示图标
        mb_vIcon.spriteName = GUIHelper.GetStuffIcon(kTaskEntry.mb_vReward);

        // Any state other than ongoing is shown as done for today.
        if (entry.TaskState == (int)Protocol.ST_TaskAssetEntry_PB.ETaskState.TS_ONGOING)
        {
            mb_vExpBar.transform.FindChild("bg").gameObject.SetActive(true);
            mb_vExpBar.transform.FindChild("process").gameObject.SetActive(true);
            mb_vIcon.color = new Color(1, 1, 1, 1);
            if (entry.CurConditionCount >= kTaskEntry.mb_iConditionCount)
            {//已经达成,可以收获
                mb_vDescriptionLbl.gameObject.SetActive(false);
                mb_vExpBar.gameObject.SetActive(false);
                mb_vClickBtn.gameObject.SetActive(true);
            }
            else
            {
                mb_vDescriptionLbl.gameObject.SetActive(true);
                mb_vExpBar.gameObject.SetActive(true);
                mb_vClickBtn.gameObject.SetActive(false);
                mb_vNumberLbl.color = Color.white;
                // Single-step tasks with a non-zero Z target show the raw parameter against Z: a
                // parameter of 30 with Z 100 gives bar 0.3 and "30/100". The non-zero check keeps
                // the division defined.
                if (kTaskEntry.mb_iConditionCount == 1 && kTaskEntry.mb_vTaskFinishCondition.Z != 0)
                {
                    mb_vExpBar.value = (float)entry.Parameter / (float)kTaskEntry.mb_vTaskFinishCondition.Z;
                    mb_vNumberLbl.text = entry.Parameter.ToString() + "/" + kTaskEntry.mb_vTaskFinishCondition.Z.ToString();
                }
                else
                {
                    // Example: 2 of 5 conditions gives bar 0.4 and "2/5".
                    mb_vExpBar.value = (float)entry.CurConditionCount / (float)kTaskEntry.mb_iConditionCount;
                    mb_vNumberLbl.text = entry.CurConditionCount.ToString() + "/" + kTaskEntry.mb_iConditionCount.ToString();
                }
            }
        }
        else
        {
            mb_vDescriptionLbl.gameObject.SetActive(true);
            mb_vExpBar.gameObject.SetActive(true);
            mb_vClickBtn.gameObject.SetActive(false);
            mb_vDescriptionLbl.text = LangLocalize.Get(kTaskEntry.mb_vTaskDescript);
            // The bar value is full, but its bg and process children are hidden, with green text
            // and a dimmed icon.
            mb_vExpBar.value = 1.0f;
            mb_vExpBar.transform.FindChild("bg").gameObject.SetActive(false);
            mb_vExpBar.transform.FindChild("process").gameObject.SetActive(false);
            mb_vNumberLbl.text = LangLocalize.Get("今日已完成");
            mb_vNumberLbl.color = Color.green;
            mb_vIcon.color = new Color(0.5f, 0.5f, 0.5f, 0.8f);
        }
    }

    public void OnClickCloseBtn()
    {
        Hide();
    }

    /// <summary>
    /// 领取奖励事件
    /// </summary>
    public void OnClickReward()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                              GameControllerHelper.AUDIO_CLICK2);
        ToolKitNWHelper.Instance.RequestTaskReward(mb_iTaskID);
        // The reward request is sent and the task panel closed without waiting for the reply.
        GUIMainCityManager.Instance.Task.Hide();
    }
}
