/*
 * Shows the player's task list in a fixed set of quest item slots and refreshes those slots each
 * time the window opens.
 */
using UnityEngine;
using Protocol;

public class GUIQuest : GUIBase
{
    public GuiQuestItem[] mb_vQuestItems;

    public override void Show()
    {
        base.Show();

        Refresh();
    }

    /// <summary>
    /// Tasks fill the slots in list order. Tasks beyond the slot count are skipped, and slots
    /// beyond the task count keep their earlier content.
    /// </summary>
    public void Refresh()
    {
        int index = 0;
        foreach (ST_TaskAssetEntry_PB sg in ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vTaskList)
        {
            if (index < mb_vQuestItems.Length)
            {
                mb_vQuestItems[index++].Refresh(sg.TaskID);
            }
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnClickCloseBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f, 1, null);
        Hide();
    }
}
