/*
 * Shows a scrolling clan ranking as a list of recycled rows. Refresh points at the player's cached
 * local or global clan ranking and resets the NGUI wrap content, which then calls RefreshItem for
 * each pooled row to fill it from that list. An empty cached list triggers a server request, but
 * the same call still lays out the list as it currently stands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class GUIRankingClan : GUIBase
{
    private List<GUIRankingClanItem> mb_vRankingClanItemList = new List<GUIRankingClanItem>();

    public UIWrapContent mb_vWraper;
    public UIPanel mb_vPanel;

    private int mb_iClanRankCount;
    private List<ST_ClanDetailInfo_PB> mb_vClanRankList;
    private GUIRankingManager.GUIType mb_vRankingType;

    /// <summary>
    /// Must be wired before any WrapContent call, because RefreshItem is how the rows receive their
    /// data.
    /// </summary>
    void Start()
    {
        mb_vWraper.onInitializeItem = RefreshItem;
    }

    /// <summary>
    /// realIndex runs from 0 down toward minIndex, so its absolute value is the list index and that
    /// value plus one is the rank shown. Pooled children whose wrapIndex is at or past the entry
    /// count are hidden. Example: 3 clans with 10 pooled rows hides rows 3 to 9, and realIndex -2
    /// shows entry 2 as rank 3.
    /// </summary>
    public void RefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (wrapIndex >= mb_iClanRankCount)
        {
            go.SetActive(false);
            return;
        }
        else
        {
            go.SetActive(true);
        }
        ST_ClanDetailInfo_PB vClanRankInfo = mb_vClanRankList[Mathf.Abs(realIndex)];
        if (mb_vRankingType == GUIRankingManager.GUIType.ClansLocal)
        {
            go.GetComponent<GUIRankingClanItem>().Refresh(vClanRankInfo.CommonInfo.ClanID, Math.Abs(realIndex) + 1, vClanRankInfo, GUIRankingManager.GUIType.ClansLocal);
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.ClansWorld)
        {
            go.GetComponent<GUIRankingClanItem>().Refresh(vClanRankInfo.CommonInfo.ClanID, Math.Abs(realIndex) + 1, vClanRankInfo, GUIRankingManager.GUIType.ClansWorld);
        }
    }
    public void Refresh(GUIRankingManager.GUIType vType)
    {
        // The scroll view is disabled while the panel goes back to local y -120 with a zero clip
        // offset, then re-enabled, so each refresh starts at the top.
        UIScrollView sv = (UIScrollView)base.gameObject.GetComponent<UIScrollView>();
        sv.ResetPosition();
        sv.enabled = false;
        base.gameObject.transform.localPosition = new Vector3(0, -120, 0);
        mb_vPanel.clipOffset = new Vector2(0, 0);
        sv.enabled = true;
        mb_vRankingType = vType;

        if (mb_vRankingType == GUIRankingManager.GUIType.ClansLocal)
        {
            mb_vClanRankList = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLocalRankAsset;
            if (mb_vClanRankList.Count == 0)
            {
                ToolKitNWHelper.Instance.RequestRankingClanLocalList();
            }
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.ClansWorld)
        {
            mb_vClanRankList = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanGlobalRankAsset;
            if (mb_vClanRankList.Count == 0)
            {
                ToolKitNWHelper.Instance.RequestRankingClanGlocalList();
            }
        }
        else
        {
            return;
        }
        DelRankingItems();
        mb_iClanRankCount = mb_vClanRankList.Count;
        // minIndex is negative because rows extend downward with negative realIndex: 20 clans give
        // -19, and one clan or none give -1.
        mb_vWraper.minIndex = (1 >= mb_iClanRankCount) ? -1 : -(mb_iClanRankCount - 1);
        // Culling is turned off, so row visibility is left to the SetActive calls in RefreshItem.
        mb_vWraper.cullContent = false;
        mb_vWraper.SortBasedOnScrollMovement();
        mb_vWraper.WrapContent();
    }

    public void DelRankingItems()
    {
        for (int i = 0; i < mb_vRankingClanItemList.Count; ++i)
        {
            GUIRankingClanItem vItem = mb_vRankingClanItemList[i];

            GUIFactory.Instance.DeallocGUI<GUIRankingClanItem>(ref vItem);
        }
        mb_vRankingClanItemList.Clear();
    }

    public override void Hide()
    {
        base.Hide();

        DelRankingItems();
    }

    public void OnClickRankingItem(GUIRankingPlayer vItem)
    {

    }

    public void OnClickCloseBtn()
    {
        Hide();
    }
}
