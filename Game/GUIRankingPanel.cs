/*
 * Shows a scrolling player honor ranking with the same recycled-row scheme as the clan ranking.
 * Refresh picks the player's cached local or world honor list and resets the NGUI wrap content,
 * and RefreshItem fills each pooled row from an entry's UID. Unlike the clan list, an empty cached
 * list triggers no request here.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class GUIRankingPanel : GUIBase
{
    private List<GUIRankingPlayer> mb_vRankingPlayerList = new List<GUIRankingPlayer>();

    public UIWrapContent mb_vWraper;
    public UIPanel mb_vPanel;

    private int mb_iHonorRankCount;
    private List<ST_HonorRankEntry_PB> mb_vHonorRankList;
    private GUIRankingManager.GUIType mb_vRankingType;

    #region Unity event implement
    void Start()
    {
        mb_vWraper.onInitializeItem = RefreshItem;
    }

    #endregion

    #region Impl
    /// <summary>
    /// The absolute value of realIndex is the list index, so -4 gives entry 4. A row receives only
    /// the UID and the ranking type, nothing else from the entry. Children at or past the entry
    /// count are hidden.
    /// </summary>
    public void RefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (wrapIndex >= mb_iHonorRankCount)
        {
            go.SetActive(false);
            return;
        }
        else
        {
            go.SetActive(true);
        }

        ST_HonorRankEntry_PB vHonorRankInfo = mb_vHonorRankList[Mathf.Abs(realIndex)];
        if (mb_vRankingType == GUIRankingManager.GUIType.PlayersLocal)
        {
            go.GetComponent<GUIRankingPlayer>().Refresh(vHonorRankInfo.UID, GUIRankingManager.GUIType.PlayersLocal);
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.PlayersWorld)
        {
            go.GetComponent<GUIRankingPlayer>().Refresh(vHonorRankInfo.UID, GUIRankingManager.GUIType.PlayersWorld);
        }
    }

    /// <summary>
    /// Types other than PlayersLocal and PlayersWorld, such as Friends, return after the scroll
    /// reset without changing the current list or count.
    /// </summary>
    public void Refresh(GUIRankingManager.GUIType vType)
    {
        UIScrollView sv = (UIScrollView)base.gameObject.GetComponent<UIScrollView>();
        sv.ResetPosition();
        sv.enabled = false;
        base.gameObject.transform.localPosition = new Vector3(0, -120, 0);
        mb_vPanel.clipOffset = new Vector2(0, 0);
        sv.enabled = true;
        mb_vRankingType = vType;

        if (mb_vRankingType == GUIRankingManager.GUIType.PlayersLocal)
        {
            mb_vHonorRankList = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset.mb_vLocalHonorRank;
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.PlayersWorld)
        {
            mb_vHonorRankList = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset.mb_vWorldHonorRank;
        }
        else
        {
            return;
        }
        DelRankingItems();
        mb_iHonorRankCount = mb_vHonorRankList.Count;
        // Uses the same bound as the clan list: 8 entries give -7, and one entry or none give -1.
        mb_vWraper.minIndex = (1 >= mb_iHonorRankCount) ? -1 : -(mb_iHonorRankCount - 1);
        mb_vWraper.cullContent = false;
        mb_vWraper.SortBasedOnScrollMovement();
        mb_vWraper.WrapContent();
    }

    public void DelRankingItems()
    {
        for (int i = 0; i < mb_vRankingPlayerList.Count; ++i)
        {
            GUIRankingPlayer vItem = mb_vRankingPlayerList[i];

            GUIFactory.Instance.DeallocGUI<GUIRankingPlayer>(ref vItem);
        }
        mb_vRankingPlayerList.Clear();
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

    #endregion
}
