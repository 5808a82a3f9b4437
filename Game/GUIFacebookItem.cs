/*
 * Task row for the share and invite panel, built on the quest row's Refresh. After the base fill
 * it picks the icon by sub type and sets up a single button. That is a green claim button when the
 * task state is 0 and progress has reached the config's condition count, and otherwise a blue go
 * button from SetButton. Claiming requests the reward for the stored task ID and hides the parent
 * panel.
 */
using UnityEngine;

public class GUIFacebookItem : GuiQuestItem 
{
    #region 公有方法
    public override void Refresh(int iTaskID)
    {
        base.Refresh(iTaskID);
        ConfigTaskList.DataEntry vTaskCorrespond = ToolKitBaseDBManager.Instance.ConfigInfoTaskList.GetEntryPtr(iTaskID);
        Protocol.ST_TaskAssetEntry_PB vTaskEntryData = ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.GetTaskAssetEntry(iTaskID);
        // Clearing first means each Refresh leaves exactly one click handler, whichever branch
        // adds it.
        mb_vClickBtn.onClick.Clear();
        if (vTaskCorrespond.mb_iSubTaskType == 3)
        {
            mb_vIcon.spriteName = "UI_图标_锦囊1";
        }
        else if (vTaskCorrespond.mb_iSubTaskType == 4)
        {
            mb_vIcon.spriteName = "UI_图标_锦囊2";
        }
        if (vTaskEntryData.TaskState == 0)
        {
            EventDelegate vEvent = new EventDelegate();
            if (vTaskEntryData.CurConditionCount >= vTaskCorrespond.mb_iConditionCount)
            {
                vEvent = new EventDelegate(new EventDelegate.Callback(OnGetRewardClick));
                mb_vClickBtn.GetComponent<UISprite>().spriteName = "UI_按钮_通用2_绿";
                mb_vClickBtn.GetComponentInChildren<UILabel>().text = LangLocalize.Get("领取");
                mb_vClickBtn.onClick.Add(vEvent);
                mb_vExpBar.gameObject.SetActive(true);
                mb_vDescriptionLbl.gameObject.SetActive(true);
                // In the claim branch the bar and count text show the goal over itself, so a goal
                // of 5 shows 5/5. Z is used when the condition count is 1 and Z is nonzero;
                // otherwise the condition count is used.
                if (vTaskCorrespond.mb_iConditionCount == 1 && vTaskCorrespond.mb_vTaskFinishCondition.Z != 0)
                {
                    mb_vExpBar.value = vTaskCorrespond.mb_vTaskFinishCondition.Z / vTaskCorrespond.mb_vTaskFinishCondition.Z;
                    mb_vNumberLbl.text = vTaskCorrespond.mb_vTaskFinishCondition.Z + "/" + vTaskCorrespond.mb_vTaskFinishCondition.Z;
                }
                else
                {
                    mb_vExpBar.value = vTaskCorrespond.mb_iConditionCount / vTaskCorrespond.mb_iConditionCount;
                    mb_vNumberLbl.text = vTaskCorrespond.mb_iConditionCount + "/" + vTaskCorrespond.mb_iConditionCount;
                }

            }
            else
            {
                // Both an unfinished task and any task state other than 0 get the go button.
                SetButton(vTaskCorrespond.mb_iSubTaskType);
            }
        }
        else
        {
           SetButton(vTaskCorrespond.mb_iSubTaskType);
        }
    }
    void SetButton(int iSubTaskType)
    {
        // Makes the button visible and blue. Sub type 3 labels it for sharing with OnShareClick,
        // and sub type 4 labels it for inviting with OnInviteClick.
        EventDelegate vEvent = new EventDelegate();
        mb_vClickBtn.gameObject.SetActive(true);
        mb_vClickBtn.GetComponent<UISprite>().spriteName = "UI_按钮_通用2_蓝";
        if (iSubTaskType == 3)
        {
            mb_vClickBtn.GetComponentInChildren<UILabel>().text = LangLocalize.Get("前往分享");
            vEvent = new EventDelegate(new EventDelegate.Callback(OnShareClick));
            
        }
        else if (iSubTaskType == 4)
        {
            mb_vClickBtn.GetComponentInChildren<UILabel>().text = LangLocalize.Get("前往邀请");
            vEvent = new EventDelegate(new EventDelegate.Callback(OnInviteClick));
        }
        mb_vClickBtn.onClick.Add(vEvent);
    }
    #endregion
    #region 内部方法
    public void OnShareClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

    }

    public void OnInviteClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }

    public void OnGetRewardClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        ToolKitNWHelper.Instance.RequestTaskReward(mb_iTaskID);
        // The panel is found by walking up the parents, so this row must sit under a GUIFacebook
        // object.
        GUIFacebook vGUIFacebook = GetComponentInParent<GUIFacebook>();
        vGUIFacebook.Hide();
    }
    #endregion
}
