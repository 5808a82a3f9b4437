/*
 * Lets the player pick a clan city from the location config table and sends the chosen ID to the
 * screen that opened it: clan search, clan creation or clan settings. Each Show overload keeps
 * only its own caller and nulls the other two, then rebuilds one pooled item per entry through
 * Refresh. Only search passes true, so the "any city" entry appears there alone. OnClickLocation
 * forwards the picked entry's ID and hides the panel, and Hide releases all items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 军团选择城市
/// </summary>
public class GUIClanSelectLocation : GUIBase
{
    public UIGrid mb_vGrid;

    /// <summary>
    /// HideInInspector applies only to the settings reference; each Show overload overwrites all
    /// three caller fields anyway.
    /// </summary>
    [HideInInspector]
    public GUIClanSetting mb_vClanSetting;                  /// 军团设定（修改军团信息）
    public GUIClanNotJoinedCreate mb_vClanNotJoinedCreate;  /// 军团创建界面
    public GUIClanNotJoinedSearch mb_vClanNotJoinedSearch;  /// 军团搜索界面

    private List<GUIClanSelectLocationItem> mb_vLocationList = new List<GUIClanSelectLocationItem>();   /// 城市物品列表

    #region 父类方法
    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(GUIClanNotJoinedSearch vClanNotJoinedSearch)
    {
        mb_vClanNotJoinedSearch = vClanNotJoinedSearch;
        mb_vClanNotJoinedCreate = null;
        mb_vClanSetting = null;

        base.Show();

        // 刷新界面实例
        RefreshSearch();
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(GUIClanNotJoinedCreate vClanNotJoinedCreate)
    {
        mb_vClanNotJoinedSearch = null;
        mb_vClanNotJoinedCreate = vClanNotJoinedCreate;
        mb_vClanSetting = null;

        base.Show();

        // 刷新界面实例
        RefreshSelect();
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(GUIClanSetting vClanSetting)
    {
        mb_vClanNotJoinedSearch = null;
        mb_vClanNotJoinedCreate = null;
        mb_vClanSetting = vClanSetting;

        base.Show();

        // 刷新界面实例
        RefreshSelect();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshSearch()
    {
        Refresh(true);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshSelect()
    {
        Refresh(false);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void Refresh(bool bShowAny)
    {
        // 删除所有城市物品
        DelCardItems();

        Hashtable vDataEntryTable = ToolKitBaseDBManager.Instance.ConfigInfoClanLocationList.mb_vDataEntryTable;
        foreach (ConfigClanLocationList.DataEntry vEntry in vDataEntryTable.Values)
        {
            // With bShowAny false, the entry whose ID equals GUIHelper.LOCATION_ANY_ID gets no
            // item. Search passes true so it can offer that choice, while create and settings
            // leave it out.
            if (!bShowAny && vEntry.mb_iID == GUIHelper.LOCATION_ANY_ID)
            {
                // 不显示任意城市选项
            }
            else
            {
                GUIClanSelectLocationItem newIetm = null;
                GUIFactory.Instance.AllocGUI<GUIClanSelectLocationItem>("GUIClanSelectLocationItem", ref newIetm);

                // This uses the same reparenting as the flag picker: position is kept across
                // AddChild, and scale and rotation are reset to identity.
                Vector3 vPosition = newIetm.transform.localPosition;
                mb_vGrid.AddChild(newIetm.gameObject.transform);
                newIetm.transform.localPosition = vPosition;
                newIetm.transform.localScale = Vector3.one;
                newIetm.transform.localRotation = Quaternion.identity;

                mb_vLocationList.Add(newIetm);
                if (null != newIetm)
                {
                    newIetm.Show();
                    newIetm.Refresh(vEntry);

                    newIetm.mb_vLocationBtn.onClick.Clear();
                    // The handler is found by the name OnClickLocation and receives this item as
                    // its parameter, so it can read the item's entry ID.
                    EventDelegate vEvent = new EventDelegate(this, "OnClickLocation");
                    vEvent.parameters[0] = new EventDelegate.Parameter(newIetm);
                    newIetm.mb_vLocationBtn.onClick.Add(vEvent);
                }
            }
        }
        // 重整位置
        mb_vGrid.Reposition();
    }

    /// <summary>
    /// 删除所有城市物品
    /// </summary>
    public void DelCardItems()
    {
        // Gives every item back to GUIFactory before clearing the list; this is called from
        // Refresh and from Hide.
        for (int i = 0; i < mb_vLocationList.Count; ++i)
        {
            GUIClanSelectLocationItem vCard = mb_vLocationList[i];
            GUIFactory.Instance.DeallocGUI<GUIClanSelectLocationItem>(ref vCard);
        }
        mb_vLocationList.Clear();
    }

    /// <summary>
    /// 点击城市选项
    /// </summary>
    public void OnClickLocation(GUIClanSelectLocationItem vSelectItem)
    {
        // 进行相应设置
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // 进行搜索设置
        if (mb_vClanNotJoinedSearch != null)
        {
            // 显示设定
            mb_vClanNotJoinedSearch.SetLocation(vSelectItem.mb_vCSVEntry.mb_iID);
        }

        // 其他设定
        if (mb_vClanSetting != null)
        {
            mb_vClanSetting.SetLocation(vSelectItem.mb_vCSVEntry.mb_iID);
        }

        if (mb_vClanNotJoinedCreate != null)
        {
            // 设定
            mb_vClanNotJoinedCreate.SetLocation(vSelectItem.mb_vCSVEntry.mb_iID);
        }

        // Each Show nulls the other callers, so only one of the three SetLocation calls above runs
        // per pick.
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
