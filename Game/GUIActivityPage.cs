/*
 * Shows one activity's content page: background art and title layout chosen by template id, a
 * countdown label, and a grid of pooled reward items built from the player's part assets for that
 * activity. InitUI, also reached through Refresh(cfg), applies the template, title and times, then
 * rebuilds the reward list. RefreshOneItem updates only the item whose asset index matches.
 * RefreshTime draws the countdown and starts a coroutine that raises mb_vIsRefreshTime after
 * mb_vRefreshTimeSpace seconds. Update then calls RefreshTime again, so the label refreshes every
 * 30 seconds while more than a day remains and every second after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class GUIActivityPage : GUIBase
{
    public UILabel mb_vTimeLbl;
    public UILabel mb_vTitle1Lbl;
    public UITexture mb_vTopBg;
    public UITexture mb_vBottomBg;

    public UIGrid mb_vGrid;
    public UIScrollView mb_vScrollView;

    private int mb_vBeginTime;
    private int mb_vEndTime;

    /// <summary>
    /// Raised by CallRefreshTime and checked each frame by Update. RefreshTime clears it first, so
    /// each timer pass causes one redraw.
    /// </summary>
    private bool mb_vIsRefreshTime;

    private List<GUIActivityPageItem> mb_vRewardList;
    public List<GUIActivityPageItem> RewardList
    {
        get
        {
            if (this.mb_vRewardList == null)
            {
                this.mb_vRewardList = new List<GUIActivityPageItem>();
            }
            return this.mb_vRewardList;
        }
    }

    private Vector3 mb_vScrollViewStartPos;
    /// <summary>
    /// Delay in seconds before the next countdown redraw. Each RefreshTime pass sets it before
    /// starting the coroutine that reads it.
    /// </summary>
    private float mb_vRefreshTimeSpace = 1;
    void Awake()
    {
        this.mb_vTimeLbl = transform.FindChild("label_time").GetComponent<UILabel>();
        this.mb_vTitle1Lbl = transform.FindChild("SevenDay/label_1").GetComponent<UILabel>();
        this.mb_vTopBg = transform.FindChild("SevenDay/bg_1").GetComponent<UITexture>();
        this.mb_vBottomBg = transform.FindChild("SevenDay/bg_2").GetComponent<UITexture>();

        this.mb_vGrid = transform.FindChild("scrollViewActivity/Grid").GetComponent<UIGrid>();

        this.mb_vScrollView = transform.FindChild("scrollViewActivity").GetComponent<UIScrollView>();

        // The scroll view's start position, restored by RefreshPartActivity so each rebuild shows
        // the list from the top.
        this.mb_vScrollViewStartPos = this.mb_vScrollView.transform.localPosition;

        // Hook for subclasses, called after all child lookups are done.
        OnAwake();
    }
    public virtual void OnAwake()
    {

    }
    void  Start ()
    {
	
	}
	void Update ()
    {
        if (this.mb_vIsRefreshTime)
        {
            this.RefreshTime();
        }
	}
    /// <summary>
    /// This parameterless virtual does nothing here. The Refresh(cfg) overload below is the one
    /// GUIActivity calls.
    /// </summary>
    public virtual void Refresh()
    {

    }
    public void InitUI(ST_ActivityConfigInfo_PB cfg)
    {
        this.RefreshTemp(cfg.TempID);

        this.mb_vTitle1Lbl.text = LangLocalize.Get(cfg.Abstract);

        this.mb_vBeginTime = cfg.BeginTime;
        this.mb_vEndTime = cfg.EndTime;
        this.RefreshTime();

        this.RefreshPartActivity(cfg);
    }
    public void Refresh(ST_ActivityConfigInfo_PB cfg)
    {
        this.InitUI(cfg);
    }
    /// <summary>
    /// 获奖，刷新一项
    /// </summary>
    public bool RefreshOneItem(int index, ST_ActivityConfigInfo_PB cfg)
    {
        // The part asset is fetched by activity and index first. The search covers every pooled
        // item, and the method returns false when none has that asset index.
        AssetHelper.ActivityPartAsset vActivityPart = ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.GetPartAsset(
                                                        cfg.ActivityDBID, index);
        for (int i = 0; i < this.RewardList.Count; i++)
        {
            if (this.RewardList[i].GetAssetIndex() == index)
            {
                this.RewardList[i].Refresh(vActivityPart);
                return true;
            }
        }
        return false;
    }
    void RefreshTemp(int templateId)
    {
        // In NGUI, a maxLineCount of 0 means the title can use any number of lines.
        mb_vTitle1Lbl.maxLineCount = 0;
        // Each template sets the top and bottom art, the title's vertical position, its width (460
        // for template 3, 330 otherwise) and its colour. An unknown id is logged and leaves the
        // previous art and layout in place.
        switch (templateId)
        {
            case 1:                
                this.mb_vTopBg.material = GUIHelper.GetMaterial("UI_活动_累计充值上");
                this.mb_vTopBg.mainTexture = GUIHelper.GetTexture("UI_活动_累计充值上");
                this.mb_vBottomBg.material = GUIHelper.GetMaterial("UI_活动_累计充值下");
                this.mb_vBottomBg.mainTexture = GUIHelper.GetTexture("UI_活动_累计充值下");
                this.mb_vTitle1Lbl.transform.localPosition = new Vector3(-178, 8, 0);
                this.mb_vTitle1Lbl.width = 330;
                this.mb_vTitle1Lbl.color = new Color32(252, 240, 38, 255);
                break;
            case 2:
                this.mb_vTopBg.material = GUIHelper.GetMaterial("UI_活动_七日任务上");
                this.mb_vTopBg.mainTexture = GUIHelper.GetTexture("UI_活动_七日任务上");
                this.mb_vBottomBg.material = GUIHelper.GetMaterial("UI_活动_七日任务下");
                this.mb_vBottomBg.mainTexture = GUIHelper.GetTexture("UI_活动_七日任务下");
                this.mb_vTitle1Lbl.transform.localPosition = new Vector3(-178, 43, 0);
                this.mb_vTitle1Lbl.width = 330;
                this.mb_vTitle1Lbl.color = new Color32(252, 240, 38, 255);
                break;
            case 3:
                this.mb_vTopBg.material = GUIHelper.GetMaterial("UI_活动_升阶奖励上");
                this.mb_vTopBg.mainTexture = GUIHelper.GetTexture("UI_活动_升阶奖励上");
                this.mb_vBottomBg.material = GUIHelper.GetMaterial("UI_活动_升阶奖励下");
                this.mb_vBottomBg.mainTexture = GUIHelper.GetTexture("UI_活动_升阶奖励下");
                this.mb_vTitle1Lbl.transform.localPosition = new Vector3(-178, -20, 0);
                this.mb_vTitle1Lbl.width = 460;
                this.mb_vTitle1Lbl.color = new Color32(252, 240, 38, 255);
                break;
            case 4:
                this.mb_vTopBg.material = GUIHelper.GetMaterial("UI_活动_每日消费上");
                this.mb_vTopBg.mainTexture = GUIHelper.GetTexture("UI_活动_每日消费上");
                this.mb_vBottomBg.material = GUIHelper.GetMaterial("UI_活动_每日消费下");
                this.mb_vBottomBg.mainTexture = GUIHelper.GetTexture("UI_活动_每日消费下");
                this.mb_vTitle1Lbl.transform.localPosition = new Vector3(-178, 32, 0);
                this.mb_vTitle1Lbl.width = 330;
                this.mb_vTitle1Lbl.color = new Color32(252, 240, 38, 255);
                break;
            default:
                Debug.LogError("Error In RefreshTemp(), not found templateId:" + templateId);
                break;
        }
    }
    private IEnumerator CallRefreshTime()
    {
        yield return new WaitForSeconds(this.mb_vRefreshTimeSpace);
        this.mb_vIsRefreshTime = true;
    }

    void RefreshTime()
    {
        this.mb_vIsRefreshTime = false;
        // A BeginTime of 0 shows the "no limit" text and returns before starting the coroutine, so
        // the countdown loop stops for this page.
        if(this.mb_vBeginTime == 0)
        {
            this.mb_vTimeLbl.text = LangLocalize.Get("无限制");
            return;
        }
        int remainingSec = this.mb_vEndTime - ToolKitBaseTimeManager.Instance.GetCurrentSec();
        // Once the end time has passed, the value is clamped to 0 and logged, so the label never
        // shows a negative time.
        if (remainingSec <= 0)
        {
            Debug.LogError("时间不对");
            remainingSec = 0;
        }
        string str = LangLocalize.Get("剩余时间:");
        // For example, two days remaining exceeds DAY_SEC, so GetTimeString is used with a 30
        // second interval. With 3600 seconds left, GetTimeString2 is used with a 1 second
        // interval.
        if(remainingSec > ToolKitBaseTimeManager.Instance.DAY_SEC)
        {
            //大于一天，每30秒刷新一次
            this.mb_vRefreshTimeSpace = 30;
            str += ToolKitBaseHelper.GetTimeString(remainingSec);
        }
        else
        {
            this.mb_vRefreshTimeSpace = 1;
            str += ToolKitBaseHelper.GetTimeString2(remainingSec);
        }
        this.mb_vTimeLbl.text = str;

        StartCoroutine(CallRefreshTime());


    }

    void RefreshPartActivity(ST_ActivityConfigInfo_PB cfg)
    {
        this.HideRewardList();
        // The scroll view position and the panel clipOffset are reset together so the rebuilt list
        // starts at the top.
        this.mb_vScrollView.transform.localPosition = this.mb_vScrollViewStartPos;
        this.mb_vScrollView.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 3);
        List<AssetHelper.ActivityPartAsset> vActivityPartList = ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.GetPartAssetList(cfg.ActivityDBID);
        int index = 0;
        for (int i = 0; i < vActivityPartList.Count; i++)
        {
            // Parts whose trimmed title is "xx" get no item. index advances only for shown items,
            // so the grid has no gaps.
            if(vActivityPartList[i].title.Trim() == "xx")
            {
                continue; //资源端正常解析，不显示
            }
            GUIActivityPageItem it = GetRewardItem(index);
            index = index + 1;

            it.Refresh(vActivityPartList[i]);
        }
        // Repositions the grid after all items are shown and filled, so the layout covers exactly
        // the active items.
        this.mb_vGrid.Reposition();
    }

    GUIActivityPageItem GetRewardItem(int index)
    {
        // index is a position in the grid. Existing pooled items are shown again; otherwise a new
        // item is allocated under the grid and appended.
        if(index < this.RewardList.Count)
        {
            this.RewardList[index].Show();
            return this.RewardList[index];
        }
        GUIActivityPageItem it = null;
        GUIFactory.Instance.AllocGUI<GUIActivityPageItem>(this.mb_vGrid.transform, "GUIActivityPageItem", ref it);
        this.RewardList.Add(it);
        return it;
    }
    public void HideRewardList()
    {
        for (int i = 0; i < RewardList.Count; i++)
        {
            RewardList[i].Hide();
        }
    }
}
