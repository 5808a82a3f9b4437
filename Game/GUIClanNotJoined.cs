/*
 * The window for players not in a clan, with three tabs: the clan list, clan creation and search.
 * mb_vClanType holds the selected tab, and Refresh shows the matching child panel, hides the other
 * two and checks only that tab. Tab clicks act only when they switch to a different tab; they play
 * a sound, set the type and refresh. RefreshClanList and RefreshSearchResult pass data updates on
 * only when their own tab is selected, so updates arriving for another tab are ignored here.
 */
using UnityEngine;
using Protocol;

public class GUIClanNotJoined : GUIBase 
{
    public GUIClanNotJoinedClan     mb_vGUIClanNotJoinedClan;
    public GUIClanNotJoinedCreate   mb_vGUIClanNotJoinedCreate;
    public GUIClanNotJoinedSearch   mb_vGUIClanNotJoinedSearch;

    public GUITab                   mb_vTabClan;
    public GUITab                   mb_vTabCreate;
    public GUITab                   mb_vTabSearch;

    /// <summary>
    /// Starts on the clan list tab. Hide does not reset it, so reopening the window shows the last
    /// selected tab.
    /// </summary>
    private GUIClanManager.GUIType  mb_vClanType = GUIClanManager.GUIType.NotJoinedClan;

    /// <summary>
    /// Checks the clan tab to match the initial value of mb_vClanType.
    /// </summary>
    public void Awake()
    {
        mb_vTabClan.SetChecked(true);
        mb_vTabCreate.SetChecked(false);
        mb_vTabSearch.SetChecked(false);
    }

    public override void Show()
    {
        base.Show();
        this.Refresh();
    }

    public void RefreshClanList()
    {
        switch (mb_vClanType)
        {
            case GUIClanManager.GUIType.NotJoinedClan:
                mb_vGUIClanNotJoinedClan.Refresh();
                break;
        }
    }

    public void RefreshSearchResult()
    {
        switch (mb_vClanType)
        {
            case GUIClanManager.GUIType.NotJoinedSearch:
                mb_vGUIClanNotJoinedSearch.RefreshSearchResult();
                break;
        } 
    }

    public void Refresh()
    {
        switch(mb_vClanType)
        {
            case GUIClanManager.GUIType.NotJoinedClan:
                mb_vGUIClanNotJoinedClan.Show();
                mb_vGUIClanNotJoinedClan.Refresh();
                mb_vGUIClanNotJoinedCreate.Hide();
                mb_vGUIClanNotJoinedSearch.Hide();
                mb_vTabClan.SetChecked(true);
                mb_vTabCreate.SetChecked(false);
                mb_vTabSearch.SetChecked(false);
                break;
            case GUIClanManager.GUIType.NotJoinedCreate:
                mb_vGUIClanNotJoinedClan.Hide();
                mb_vGUIClanNotJoinedCreate.Show();
                mb_vGUIClanNotJoinedCreate.Refresh();
                mb_vGUIClanNotJoinedSearch.Hide();
                mb_vTabClan.SetChecked(false);
                mb_vTabCreate.SetChecked(true);
                mb_vTabSearch.SetChecked(false);
                break;
            case GUIClanManager.GUIType.NotJoinedSearch:
                mb_vGUIClanNotJoinedClan.Hide();
                mb_vGUIClanNotJoinedCreate.Hide();
                mb_vGUIClanNotJoinedSearch.Show();
                mb_vGUIClanNotJoinedSearch.Refresh();
                mb_vTabClan.SetChecked(false);
                mb_vTabCreate.SetChecked(false);
                mb_vTabSearch.SetChecked(true);
                break;
            // Any other GUIType changes nothing.
            default:
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Hide(true) also resets the clan list panel's mb_bOpened; the create and search panels
        // are not hidden here.
        mb_vGUIClanNotJoinedClan.Hide(true);
    }

    public void OnCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        this.Hide();
    }

    public void OnClanBtnClick()
    {
        if(mb_vClanType != GUIClanManager.GUIType.NotJoinedClan)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE);
            mb_vClanType = GUIClanManager.GUIType.NotJoinedClan;
            // Refresh redraws from the cached list straight away, then RefreshData asks the server
            // for a new list. The create and search tabs request nothing when selected.
            Refresh();
            // 刷新玩家当前的联盟数据
            mb_vGUIClanNotJoinedClan.RefreshData();
        }
    }

    public void OnCreateBtnClick()
    {
        if(mb_vClanType != GUIClanManager.GUIType.NotJoinedCreate)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE);
            mb_vClanType = GUIClanManager.GUIType.NotJoinedCreate;
            Refresh();
        }
    }

    public void OnSearchBtnClick()
    {
        if(mb_vClanType != GUIClanManager.GUIType.NotJoinedSearch)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE);
            mb_vClanType = GUIClanManager.GUIType.NotJoinedSearch;
            Refresh();
        }
    }
}
