/*
 * Lets the player pick a clan flag from the flag config table and reports the chosen ID back to
 * whichever screen opened it, either clan creation or clan settings. Each Show overload records
 * one caller and clears the other, then Refresh rebuilds one pooled item per config entry inside
 * the grid. It binds each item's button to OnClickFlag with that item as the argument. OnClickFlag
 * forwards the item's entry ID and hides the panel, and Hide releases all items, so the items
 * exist only while the panel is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 军团选择图标
/// </summary>
public class GUIClanSelectFlag : GUIBase
{
    public UIGrid mb_vGrid;

    public GUIClanSetting mb_vClanSetting;              /// 军团设定（修改军团信息）
    public GUIClanNotJoinedCreate mb_vClanNotJoinedCreate;      /// 军团创建界面

    /// <summary>
    /// Holds every item allocated by Refresh so that DelCardItems can hand each one back to
    /// GUIFactory.
    /// </summary>
    private List<GUIClanSelectFlagItem> mb_vFlagList = new List<GUIClanSelectFlagItem>();   /// 图标物品列表

    #region 父类方法
    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(GUIClanNotJoinedCreate vClanNotJoinedCreate)
    {
        mb_vClanNotJoinedCreate = vClanNotJoinedCreate;
        // Clearing the other caller makes OnClickFlag report only to this screen, even if the
        // panel was last opened from settings.
        mb_vClanSetting = null;

        base.Show();

        // 刷新界面实例
        Refresh();
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(GUIClanSetting vClanSetting)
    {
        mb_vClanNotJoinedCreate = null;
        mb_vClanSetting = vClanSetting;

        base.Show();

        // 刷新界面实例
        Refresh();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void Refresh()
    {
        // 删除所有图标物品
        DelCardItems();

        // Items from an earlier Refresh are released first, so showing twice does not stack
        // duplicate flags. Entries come in Hashtable enumeration order, which is not tied to their
        // IDs.
        Hashtable vDataEntryTable = ToolKitBaseDBManager.Instance.ConfigInfoClanFlagList.mb_vDataEntryTable;
        foreach (ConfigClanFlagList.DataEntry vEntry in vDataEntryTable.Values)
        {
            GUIClanSelectFlagItem newIetm = null;
            GUIFactory.Instance.AllocGUI<GUIClanSelectFlagItem>("GUIClanSelectFlagItem", ref newIetm);

            // The item's local position is kept across AddChild and restored, and scale and
            // rotation are reset, so reparenting into the grid leaves it at unit scale with no
            // rotation.
            Vector3 vPosition = newIetm.transform.localPosition;
            mb_vGrid.AddChild(newIetm.gameObject.transform);
            newIetm.transform.localPosition = vPosition;
            newIetm.transform.localScale = Vector3.one;
            newIetm.transform.localRotation = Quaternion.identity;

            mb_vFlagList.Add(newIetm);
            if (null != newIetm)
            {
                newIetm.Show();
                newIetm.Refresh(vEntry);

                newIetm.mb_vFlagBtn.onClick.Clear();
                // NGUI calls OnClickFlag by name with the bound item as its parameter, so renaming
                // that method breaks the buttons. Clearing onClick first leaves this as the item's
                // only handler.
                EventDelegate vEvent = new EventDelegate(this, "OnClickFlag");
                vEvent.parameters[0] = new EventDelegate.Parameter(newIetm);
                newIetm.mb_vFlagBtn.onClick.Add(vEvent);
            }
        }
        // 重整位置
        mb_vGrid.Reposition();
    }

    /// <summary>
    /// 删除所有图标物品
    /// </summary>
    public void DelCardItems()
    {
        for (int i = 0; i < mb_vFlagList.Count; ++i)
        {
            GUIClanSelectFlagItem vCard = mb_vFlagList[i];
            GUIFactory.Instance.DeallocGUI<GUIClanSelectFlagItem>(ref vCard);
        }
        mb_vFlagList.Clear();
    }

    /// <summary>
    /// 点击图标选项
    /// </summary>
    public void OnClickFlag(GUIClanSelectFlagItem vSelectItem)
    {
        // 进行相应设置
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // 进行设置
        if (mb_vClanSetting != null)
        {
            mb_vClanSetting.SetFlagIcon(vSelectItem.mb_vCSVEntry.mb_iID);
        }

        if (mb_vClanNotJoinedCreate != null)
        {
            // 设定
            mb_vClanNotJoinedCreate.SetFlagIcon(vSelectItem.mb_vCSVEntry.mb_iID);
        }

        this.Hide();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        this.Hide();
    }


    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();

        DelCardItems();
    }
    #endregion
}
