/*
 * Builds a window with a row of activity tabs and one shared content page, using the player's
 * activity config list. Show sorts the activity asset, clears the last-reward state and marks the
 * UI as not initialised, so the following Refresh rebuilds everything through RefreshReshow. Later
 * Refresh calls rebuild only when the asset reports a huge modification; otherwise they just
 * redraw the selected tab and page. Tabs and the page are pooled by position: they are hidden,
 * then reactivated or allocated through GUIFactory. The arrow buttons move the selection and slide
 * the tab grid one cell with a SpringPosition, ignoring clicks until its onFinished callback
 * clears mb_vIsInMove.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class GUIActivity : GUIBase
{
    private Transform mb_vPanelTf;
    public GameObject mb_vCloseBtn;
    public GameObject mb_vRightBtn;
    public GameObject mb_vLeftBtn;

    public Transform mb_vTabParentTf;
    public Transform mb_vPageParentTf;
    public UIGrid mb_vTagGrid;
    public UIGrid mb_vPageGrid;

    private List<GUIActivityTab> mb_vTabList;

    /// <summary>
    /// Position of the selected tab among the shown tabs, from 0 to mb_vMaxTabIndex.
    /// AlterSelectRefresh passes it to every tab so each can decide whether it is selected.
    /// </summary>
    private int mb_vSelectTabIndex;
    private List<GUIActivityPage> PageList
    {
        get
        {
            if (this.mb_vPageList == null)
            {
                this.mb_vPageList = new List<GUIActivityPage>();
            }
            return this.mb_vPageList;
        }
    }
    private List<GUIActivityPage> mb_vPageList;


    private List<GUIActivityTab> TabList
    {
        get
        {
            if (this.mb_vTabList == null)
            {
                this.mb_vTabList = new List<GUIActivityTab>();
            }
            return this.mb_vTabList;
        }
    }

    /// <summary>
    /// Index of the last shown tab, which is the shown count minus one, so it is -1 when no config
    /// passes the filters. mb_vMinTabIndex is never assigned here and stays 0.
    /// </summary>
    private int mb_vMaxTabIndex;
    private int mb_vMinTabIndex;
    /// <summary>
    /// First and last tab of the visible window, which holds up to three tabs. The arrow handlers
    /// shift both by one for each slide of the grid.
    /// </summary>
    private int mb_vLeftTabIndex;
    private int mb_vRightTabIndex;

    private SpringPosition mb_vTabSp;

    /// <summary>
    /// 是否TagParent再滚动
    /// </summary>
    private bool mb_vIsInMove;

    /// <summary>
    /// When true, AlterSelectRefresh redraws only the page item at mb_iLastHandleIndex instead of
    /// the whole page. Show and every arrow-driven selection change reset it to false.
    /// </summary>
    [HideInInspector]
    public bool mb_vIsLastHandleGetReward;

    [HideInInspector]
    public int mb_iLastHandleIndex;

    /// <summary>
    /// 实例化
    /// </summary>
	public void Awake ()
    {
        // Every path below must exist under this object. FindChild returns null for a missing
        // child, and the following .gameObject or GetComponent call then throws.
        this.mb_vPanelTf    = this.transform.FindChild("panel");
        mb_vCloseBtn        = mb_vPanelTf.FindChild("btn_close").gameObject;
        mb_vRightBtn        = mb_vPanelTf.FindChild("btn_right").gameObject;
        mb_vLeftBtn         = mb_vPanelTf.FindChild("btn_left").gameObject;

        mb_vTabParentTf     = mb_vPanelTf.FindChild("tabParent/Grid");
        mb_vPageParentTf    = mb_vPanelTf.FindChild("pageParent/Grid");

        mb_vTagGrid         = mb_vTabParentTf.GetComponent<UIGrid>();
        mb_vPageGrid        = mb_vPageParentTf.GetComponent<UIGrid>();

        mb_vTabSp           = mb_vTagGrid.gameObject.GetComponent<SpringPosition>();
        // This callback is the only place that clears mb_vIsInMove, which re-enables the arrow
        // buttons after a slide.
        mb_vTabSp.onFinished= OnTabMoveFinished;

        UIEventListener.Get(this.mb_vCloseBtn).onClick = OnBtnCloseClick;
        UIEventListener.Get(this.mb_vRightBtn).onClick = OnBtnRightClick;
        UIEventListener.Get(this.mb_vLeftBtn).onClick = OnBtnLeftClick;
	}
    public void OnTabMoveFinished()
    {
        mb_vIsInMove = false;
    }
    public override void Show()
    {
        base.Show();

        // The list is sorted before the rebuild so that RefreshReshow lays the tabs out in sorted
        // order.
        ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.Sort();
        this.mb_vIsLastHandleGetReward = false;
        this.mb_iLastHandleIndex = 0;
        // Forcing this flag false makes the Refresh call below take the full-rebuild branch.
        ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.IsUIInit = false;
        this.Refresh();
    }
    public void Refresh()
    {
        // There are three paths: first display rebuilds and sets the flag; a huge modification
        // rebuilds again; anything else only redraws the current selection.
        if (!ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.IsUIInit)
        {
            //初始化页面
            RefreshReshow();
            ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.IsUIInit = true;
        }
        else
        {
            if (ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.IsHugeModify)
            {
                RefreshReshow();
            }
            else
            {
                RefreshCurUI();
            }
        }
    }
    /// <summary>
    /// 刷新当前UI
    /// </summary>
    void RefreshCurUI()
    {
        this.AlterSelectRefresh();
    }
    private void RefreshReshow()
    {
        // Resets both grids to their start offsets, which undoes any sliding left behind by
        // earlier arrow clicks.
        this.mb_vTagGrid.transform.localPosition = new Vector3(-200, 0, 0);
        this.mb_vPageGrid.transform.localPosition = new Vector3(0, 64, 0);

        HideTab();
        HidePage();

        List<Protocol.ST_ActivityConfigInfo_PB> vDataList = ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vActivityConfigList;
        mb_vMaxTabIndex = 0;
        int index = 0;
        for (int i = 0; i < vDataList.Count; i++)
        {
            Protocol.ST_ActivityConfigInfo_PB data = vDataList[i];

            // Configs with Order from 100 to 200 inclusive, and closed configs, get no tab. index
            // counts only the shown tabs, so tab positions stay contiguous. For example, with four
            // configs where the second has Order 150, tabs 0, 1 and 2 show configs 1, 3 and 4, and
            // mb_vMaxTabIndex ends at 2.
            if (data.Order >= 100 && data.Order <= 200)
            {
                continue;
            }
            if (!data.IsOpen)
            {
                continue;
            }

            GUIActivityTab tab = GetActivityTab(index);
            tab.InitUI(data, index);

            index++;
            mb_vMaxTabIndex++;
        }
        // Turns the shown count into the index of the last tab.
        mb_vMaxTabIndex--;

        this.mb_vTagGrid.Reposition();
        // Selection starts at the first tab, using the Index value stored on tab 0.
        this.mb_vSelectTabIndex         = GetActivityTab(0).Index;
        this.mb_vLeftTabIndex           = 0;
        // The window covers at most three tabs. With only two tabs (max 1), the right edge becomes
        // 1 instead of 2.
        this.mb_vRightTabIndex          = System.Math.Min(this.mb_vLeftTabIndex + 2, this.mb_vMaxTabIndex);
        this.SetSelectIndex(this.mb_vSelectTabIndex);
    }
    void HideTab()
    {
        for (int i = 0; i < this.TabList.Count; i++)
        {
            this.TabList[i].gameObject.SetActive(false);
        }
    }
    void HidePage()
    {
        for (int i = 0; i < this.PageList.Count; i++)
        {
            this.PageList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 分配item
    /// </summary>
    GUIActivityTab GetActivityTab(int index)/*这里的index，只是第几个tab,跟真实的活动表数据无关*/
    {
        // index is a position in the tab row. An existing pooled tab is reactivated; otherwise a
        // new one is allocated under the tab grid and appended, so pool positions match tab
        // positions.
        if (index < this.TabList.Count)
        {
            this.TabList[index].gameObject.SetActive(true);
            return this.TabList[index];
        }
        else
        {
            GUIActivityTab it = null;
            GUIFactory.Instance.AllocGUI<GUIActivityTab>(this.mb_vTabParentTf, "GUIActivityTab", ref it);
            this.TabList.Add(it);
            return it;
        }
    }
    GUIActivityPage GetActivityPage(int index)
    {
        index = 0;/*这句话，是因为，page是复用tagParent，故永远只有一个page*/
        if (index < this.PageList.Count)
        {
            this.PageList[index].gameObject.SetActive(true);
            return this.PageList[index];
        }
        else
        {
            GUIActivityPage it = null;
            GUIFactory.Instance.AllocGUI<GUIActivityPage>(this.mb_vPageParentTf, "GUIActivityPage", ref it);
            this.PageList.Add(it);
            return it;
        }
    }

    /// <summary>
    /// 按下close按钮
    /// </summary>
    private void OnBtnCloseClick(GameObject go)
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            GameControllerHelper.AUDIO_CLICK1,
            1f);
        Hide();  
    }

    /// <summary>
    /// 按下Left按钮
    /// </summary>
    private void OnBtnLeftClick(GameObject go)
    {
        if (this.mb_vIsInMove)
        {
            return;
        }
        int orginalIndex = this.mb_vSelectTabIndex;
        // Pre-decrement, then clamp. If tab 0 is selected, the index goes to -1, is clamped back
        // to 0 and equals the original, so the click does nothing.
        if (--this.mb_vSelectTabIndex < this.mb_vMinTabIndex)
        {//如果越过下限，将mb_vSelectTabIndex拨到最小的index上
            this.mb_vSelectTabIndex = this.mb_vMinTabIndex;
        }
        if (orginalIndex == this.mb_vSelectTabIndex)
        {
            return;
        }

        this.mb_vIsLastHandleGetReward = false;
        this.SetSelectIndex(this.mb_vSelectTabIndex);
      
        // The window shifts whenever it is not already at the left end, even if the newly selected
        // tab was still visible. For example, with window 2..4, moving the selection from 4 to 3
        // makes the window 1..3.
        if(this.mb_vLeftTabIndex <= this.mb_vMinTabIndex)
        {
            return;
        }
        this.mb_vLeftTabIndex--;
        this.mb_vRightTabIndex--;
        this.mb_vIsInMove = true;

        // The target is one cellWidth to the right of the current position. Because clicks are
        // ignored while moving, the grid is at rest when this is read, so repeated clicks step
        // exactly one cell each.
        float targetX                     = this.mb_vTagGrid.cellWidth + this.mb_vTagGrid.transform.localPosition.x;
        SpringPosition sp                 = this.mb_vTagGrid.gameObject.GetComponent<SpringPosition>();
        sp.target                         = new Vector3(targetX, 0, 0);
        sp.enabled                        = true;
    }

    /// <summary>
    /// 按下Right按钮
    /// </summary>
    private void OnBtnRightClick(GameObject go)
    {
        if (this.mb_vIsInMove)
        {
            return;
        }
        int orginalIndex = this.mb_vSelectTabIndex;
        // Mirror of the left handler: increment, then clamp to mb_vMaxTabIndex. At the last tab
        // the click is ignored.
        if (++this.mb_vSelectTabIndex > this.mb_vMaxTabIndex)
        {//如果越过上限，将mb_vSelectTabIndex拨到最大的上
            this.mb_vSelectTabIndex = this.mb_vMaxTabIndex;
        }
        if(orginalIndex == this.mb_vSelectTabIndex)
        {
            return;
        }

        this.mb_vIsLastHandleGetReward = false;
        this.SetSelectIndex(this.mb_vSelectTabIndex);
        
        // The window slides only while its right edge is short of the last tab. Sliding moves the
        // grid one cellWidth to the left.
        if(this.mb_vRightTabIndex >= this.mb_vMaxTabIndex)
        {
            return;                 
        }
        this.mb_vRightTabIndex++;
        this.mb_vLeftTabIndex++;
        this.mb_vIsInMove = true;

        float targetX                     = -this.mb_vTagGrid.cellWidth + this.mb_vTagGrid.transform.localPosition.x;
        SpringPosition sp                 = this.mb_vTagGrid.gameObject.GetComponent<SpringPosition>();
        sp.target                         = new Vector3(targetX, 0, 0);
        sp.enabled                        = true;
    }
    /// <summary>
    /// 刷新页面
    /// </summary>
    public void SetSelectIndex(int index)
    {
        this.mb_vSelectTabIndex = index;
        this.AlterSelectRefresh();
    }
    private void AlterSelectRefresh()
    {
        Protocol.ST_ActivityConfigInfo_PB showData                   = null;
        // TabList can hold pooled tabs beyond the current count, left hidden by HideTab, so the
        // loop stops at mb_vMaxTabIndex. If more than one tab reports IsSelect, the last one wins.
        for (int i = 0; i <= this.mb_vMaxTabIndex && i < this.TabList.Count; i++)
        {
            GUIActivityTab curTab       = this.GetActivityTab(i);
            curTab.Refresh(this.mb_vSelectTabIndex);
            if (curTab.IsSelect)
            {
                showData                = curTab.Data;
            }
        }

        // Reached when no shown tab is selected, for example when no config passed the filters.
        // The page keeps its old contents.
        if(showData == null)
        {
            Debug.Log("Error in AlterSelectRefresh(), showData == null");
            return;
        }
      
        GUIActivityPage page            = this.GetActivityPage(this.mb_vSelectTabIndex);
        if (this.mb_vIsLastHandleGetReward)
        {
            // RefreshOneItem returns false when no page item has that asset index, and the whole
            // page is then redrawn.
            if(!page.RefreshOneItem(this.mb_iLastHandleIndex, showData))
            {
                //如果没有刷新，则实时刷新
                page.Refresh(showData);
            }
        }
        else
        {
            page.Refresh(showData);
        }
    }
}
