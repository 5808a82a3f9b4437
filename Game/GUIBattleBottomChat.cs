/*
 * Fills the battle chat panel's fixed item slots from the talk list config, with type 0 entries
 * going to face items and type 1 entries to word items. OnClickHide closes the panel through the
 * battle bottom.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIBattleBottomChat : GUIBase
{
    public List<GUIBattleChatFaceItem> mb_vChatFaceItemList;
    public List<GUIBattleChatWordItem> mb_vChatWordItemList;

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 显示交谈内容
    /// </summary>
    public void Init()
    {
        List<ConfigTalkList.DataEntry> vEntryList = ConfigHelper.FindTalkListByType(0);

        // Slot i shows entry i. Surplus slots are hidden and extra entries are not shown, so three
        // entries in five slots leave the last two hidden.
        for (int i = 0; i < mb_vChatFaceItemList.Count; i++)
        {
            if (vEntryList.Count > i)
            {
                mb_vChatFaceItemList[i].Init(vEntryList[i]);
                mb_vChatFaceItemList[i].Show();
            }
            else
            {
                mb_vChatFaceItemList[i].Hide();
            }
        }

        vEntryList = ConfigHelper.FindTalkListByType(1);
        for (int i = 0; i < mb_vChatWordItemList.Count; i++)
        {
            if (vEntryList.Count > i)
            {
                mb_vChatWordItemList[i].Init(vEntryList[i]);
                mb_vChatWordItemList[i].Show();
            }
            else
            {
                mb_vChatWordItemList[i].Hide();
            }
        }
    }

    public void OnClickHide()
    {
        GUIBattleManager.Instance.BattleBottom.HideChat();
    }
}
