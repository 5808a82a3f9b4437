/*
 * Runs the sign-in panel for a repeating cycle of MAX_DAY days. Awake builds the day tiles once;
 * Show calls Refresh before base.Show. Refresh first resets everything through GUIReset, then
 * reads the player's sign-in asset and works out the cycle number and the day within the cycle
 * from mb_iCurDay. It then scrolls the grid to that day, sets each tile's state and reward, and
 * builds the accumulated-reward groups and progress bar. The button handlers only send network
 * requests, so the panel changes only when Refresh runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUISignIn : GUIBase
{
    public GameObject mb_vRepairBtn;
    public GameObject mb_vRewardBtn;
    public UIProgressBar mb_vProgress;
    public GameObject mb_vSignInItemList;
    public GameObject mb_vAccRewardList;

    /// <summary>
    /// Tile for day d sits at index d - 1, filled in increasing order by Awake.
    /// </summary>
    List<GUISignInItem> mb_vSignItemList;
    /// <summary>
    /// mb_iCurMonth is the 1-based cycle number and mb_iDay the day within it, from 1 to MAX_DAY;
    /// both are recomputed by Refresh.
    /// </summary>
    int mb_iCurMonth = 1;
    int mb_iCurDay = 1;
    int mb_iDay = 1;
    /// <summary>
    /// Rebuilt on every Refresh: GUIReset clears it, then the day loop appends entries in day
    /// order.
    /// </summary>
    List<ConfigSignRewardList.DataEntry> mb_vAccList = new List<ConfigSignRewardList.DataEntry>();

    void Awake()
    {
        mb_vSignItemList = new List<GUISignInItem>();
        // Requests days 1 to MAX_DAY in order, so each GetSignInItem call adds exactly one new
        // tile; Reposition then lays out the grid.
        for (int i = 1; i < ConfigSignRewardList.MAX_DAY + 1; i++)
            GetSignInItem(i);
        mb_vSignInItemList.GetComponent<UIGrid>().Reposition();
    }

    //获得物品
    private GUISignInItem GetSignInItem(int index)
    {
        // An index of 0 or below maps to the first tile. When the index is past the end, one new
        // tile is appended and returned however far past it is, so tiles line up with days only
        // when requested in increasing order.
        int i = index-1;
        if (i < 0) i = 0;
        if (i < mb_vSignItemList.Count)
            return mb_vSignItemList[i];
        GUISignInItem item = null;
        GUIFactory.Instance.AllocGUI<GUISignInItem>(mb_vSignInItemList.transform, "GUISignInItem", ref item);
        mb_vSignItemList.Add(item);
        return item;
    }


    public override void Show()
    {
        Refresh();
        base.Show();
    }

    public void Refresh()
    {
        GUIReset();

        int iFristSingTime = ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iFristSignTime;//获得签到时间
        int iCurMonthStartTime = ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iCurMonthStartTime;
        int iSignedDay = ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iHistorySignDay.Count;
        bool bCanSign = ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_bCanSignDay;
        mb_iCurDay = ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iCurDay;

        // Example with MAX_DAY = 30: a current day of 60 gives cycle 2 and day 30, because an
        // exact multiple is the last day of its cycle; a current day of 61 gives 61 / 30 = 2, plus
        // 1, so cycle 3 and day 1.
        if (mb_iCurDay % ConfigSignRewardList.MAX_DAY == 0)
        {
            mb_iCurMonth = mb_iCurDay / ConfigSignRewardList.MAX_DAY;
            mb_iDay = ConfigSignRewardList.MAX_DAY;
        }
        else
        {
            mb_iCurMonth = mb_iCurDay / ConfigSignRewardList.MAX_DAY;
            mb_iDay = mb_iCurDay % ConfigSignRewardList.MAX_DAY;
            mb_iCurMonth++;
        }

        // Days 1 to 5 use 170; days 6 to 15 use 170 × ((day − 1) / 5 + 1), so day 6 gives 340 and
        // day 11 gives 510; day 16 and later are capped at 680.
        int yOffset = 170;
        if (mb_iDay > 5 && mb_iDay <= 15)
        {
            yOffset = 170 * ((mb_iDay - 1) / 5 + 1);
        }
        else if (mb_iDay >= 16)
        {
            yOffset = 170 * 4;
        }
        // The clip offset and the parent position are reset to fixed values on each refresh before
        // the grid is shifted by yOffset.
        mb_vSignInItemList.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(254, -2);
        mb_vSignInItemList.transform.parent.transform.localPosition = new Vector3(-254, 0, 0);
        mb_vSignInItemList.transform.localPosition = new Vector3(0, yOffset, 0);
        // When today's sign-in is no longer possible, the button is disabled and relabeled;
        // GUIReset at the start of Refresh undoes this when signing becomes possible again.
        if (!bCanSign)
        {
            mb_vRewardBtn.transform.Find("bg").GetComponent<UIButton>().enabled = false;
            mb_vRewardBtn.transform.Find("bg").GetComponent<UISprite>().color = Color.gray;
            mb_vRewardBtn.transform.Find("bg/label").GetComponent<UILabel>().color = new Color(124/ 255f, 113 / 255f, 50 / 255f);
            mb_vRewardBtn.transform.Find("bg/label/shadow").GetComponent<UILabel>().color = new Color(49 / 255f, 29 / 255f, 10 / 255f);
            mb_vRewardBtn.transform.Find("bg/label").GetComponent<UILabel>().text = LangLocalize.Get("已签到"); 
            mb_vRewardBtn.transform.Find("bg/label/shadow").GetComponent<UILabel>().text = LangLocalize.Get("已签到");
        }



        //刷新已签到
        foreach (int i in ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iHistorySignDay)
        {
            // Marks every signed day from the history as SignDay. The loop below keeps that only
            // for days before today: today is forced to Today or SignDay, and later days are
            // always forced to FutureDay.
            GUISignInItem item = GetSignInItem(i);
            item.mb_eStatu = (GUISignInItem.ItemStatu.SignDay);
        }

        //刷新item显示状态
        for (int i = 1; i < ConfigSignRewardList.MAX_DAY + 1; i++)
        {
            ConfigSignRewardList.DataEntry dataEntry = ConfigHelper.GetDateSignInfo(mb_iCurMonth, i);
            // A day with no config entry for this cycle is skipped, so its tile keeps the
            // FutureDay state from GUIReset and its Refresh is not called.
            if (dataEntry == null) continue;
            // Days whose accumulated reward has a non-zero X become reward thresholds, in day
            // order, feeding SetAccRewardItem.
            if (dataEntry.mb_vAccReward.X != 0) mb_vAccList.Add(dataEntry);
            GUISignInItem item = GetSignInItem(i);
            item.mb_vRewardInfo = dataEntry.mb_vReward;
            if (i < mb_iDay)
            {
                if (item.mb_eStatu != GUISignInItem.ItemStatu.SignDay)
                    item.mb_eStatu = GUISignInItem.ItemStatu.PassDay;
            }
            else if (i == mb_iDay)
            {
                if (bCanSign) item.mb_eStatu = GUISignInItem.ItemStatu.Today;
                else
                {
                    item.mb_eStatu = GUISignInItem.ItemStatu.SignDay;
                }
            }
            else
            {
                item.mb_eStatu = (GUISignInItem.ItemStatu.FutureDay);
            }
            item.mb_iDay = i;
            item.Refresh();
        }
        // The count passed is the number of entries in the sign-in history, not the current day.
        SetAccRewardItem(iSignedDay);
    }

    //刷新累签奖励item
    private void SetAccRewardItem(int iSignCount)
    {
        // Group j on screen shows mb_vAccList[j - 1]; GUIReset and the progress divisor both
        // assume five groups.
        float value = 0;
        for (int i = 0; i < mb_vAccList.Count;i++ ) 
        {
            int j = i + 1;
            mb_vAccRewardList.transform.Find("group" + j + "/label_time").GetComponent<UILabel>().text = mb_vAccList[i].mb_iCount + LangLocalize.Get("天");
            // A reached threshold that is not yet claimed gets a click handler, a highlight and an
            // effect. A claimed one has its handler cleared and is greyed. One not yet reached
            // keeps the state GUIReset gave it.
            if (mb_vAccList[i].mb_iCount <= iSignCount && !ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iAccRewardGetDay.Contains(mb_vAccList[i].mb_iCount))
            {
                // NGUI resolves this delegate by method name, so OnAccRewardClick must keep its
                // name and its single int parameter.
                EventDelegate ed = new EventDelegate(this, "OnAccRewardClick");
                ed.parameters[0] = new EventDelegate.Parameter(mb_vAccList[i].mb_iCount);
                mb_vAccRewardList.transform.Find("group" + j + "/item").GetComponent<UIButton>().onClick.Add(ed);
                mb_vAccRewardList.transform.Find("group" + j + "/bg").gameObject.SetActive(true);
                mb_vAccRewardList.transform.Find("group" + j + "/item/gfx").gameObject.SetActive(true);
            }
            else if (ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_iAccRewardGetDay.Contains(mb_vAccList[i].mb_iCount))
            {
                mb_vAccRewardList.transform.Find("group" + j + "/item").GetComponent<UIButton>().onClick.Clear();
                mb_vAccRewardList.transform.Find("group" + j + "/item").GetComponent<UISprite>().color = Color.gray;
                mb_vAccRewardList.transform.Find("group" + j + "/item/gfx").gameObject.SetActive(false);
            }


            // Each threshold adds one segment to the progress value: a full 1 once passed,
            // otherwise the fraction covered since the previous threshold. Example with thresholds
            // 3 and 7 and 5 signed days: 1 + (5 − 3) / (7 − 3) = 1.5, giving a bar value of 1.5 /
            // 5 = 0.3.
            if (iSignCount > mb_vAccList[i].mb_iCount)
            {
                value += 1;
            }
            else if(i == 0){
                value += (float)iSignCount / (float)mb_vAccList[i].mb_iCount;
            }else if(iSignCount > mb_vAccList[i-1].mb_iCount){
                value += (float)(iSignCount - mb_vAccList[i-1].mb_iCount) / (float)(mb_vAccList[i].mb_iCount - mb_vAccList[i-1].mb_iCount);
            }

        }
        // Divided by a fixed 5, so fewer than five thresholds can never fill the bar.
        mb_vProgress.value = value / 5f;
    }

    private void OnAccRewardClick(int iDay)
    {
        // Sends only the request; the reward group changes only when Refresh runs again.
        ToolKitNWHelper.Instance.RequestAccReward(iDay);
    }



    //click sign in btn
    public void OnSignInClick()
    {
        // Sends only the request; the tile states and the button change only when Refresh runs
        // again.
        ToolKitNWHelper.Instance.RequestSignIn();
    }

    //click close btn
    public void OnCloseClick()
    {
        Hide();
    }

    /// <summary>
    /// Returns the sign-in button to its enabled look, clears all five reward groups, sets days 1
    /// to 30 to FutureDay and empties mb_vAccList. Refresh calls it first so no state carries over
    /// from a previous refresh.
    /// </summary>
    void GUIReset()
    {
        mb_vRewardBtn.transform.Find("bg").GetComponent<UIButton>().enabled = true;
        mb_vRewardBtn.transform.Find("bg").GetComponent<UISprite>().color = Color.white;
        mb_vRewardBtn.transform.Find("bg/label").GetComponent<UILabel>().color = new Color(1,  226 / 255f, 47 / 255f);
        mb_vRewardBtn.transform.Find("bg/label/shadow").GetComponent<UILabel>().color = new Color(103 / 255f, 55 / 255f, 8 / 255f);
        mb_vRewardBtn.transform.Find("bg/label").GetComponent<UILabel>().text = LangLocalize.Get("签到");
        mb_vRewardBtn.transform.Find("bg/label/shadow").GetComponent<UILabel>().text = LangLocalize.Get("签到");
        for (int i = 1; i < 6; i++)
        {
            mb_vAccRewardList.transform.Find("group" + i + "/item").GetComponent<UIButton>().onClick.Clear();
            mb_vAccRewardList.transform.Find("group" + i + "/bg").gameObject.SetActive(false);
            mb_vAccRewardList.transform.Find("group" + i + "/item").GetComponent<UISprite>().color = Color.white;
            mb_vAccRewardList.transform.Find("group" + i + "/item/gfx").gameObject.SetActive(false);
        }
        for (int i = 1; i < 31; i++)
        {
            // GetSignInItem appends a tile if fewer than 30 exist, so this loop can create tiles
            // beyond those made in Awake.
            GUISignInItem item = GetSignInItem(i);
            item.mb_eStatu = (GUISignInItem.ItemStatu.FutureDay);
        }
        mb_vAccList.Clear();
    }

}
