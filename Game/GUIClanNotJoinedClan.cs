/*
 * A clan list panel that recycles its rows through NGUI's UIWrapContent. Start registers
 * RefreshItem as the wrap callback and draws once. Refresh resets the scroll view, reads the
 * player's cached clan list and sets the wrap range, and RefreshItem binds each recycled row to a
 * clan by index. RefreshData only requests a new list from the server.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class GUIClanNotJoinedClan : GUIBase 
{
    public UIWrapContent    mb_vWraper;
    public UIPanel          mb_vPanel;
    //强制弹簧复位节点
    public UIScrollView     mb_vScrollView;

    private int         mb_iClanCount;

    private List<ST_ClanCommonInfo_PB> mb_vClanList;

    private bool        mb_bOpened;

    private void Start()
    {
        mb_vWraper.onInitializeItem = new UIWrapContent.OnInitializeItem(this.RefreshItem);
        this.Refresh();
    }

    public void RefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Row slots at or beyond the clan count are hidden.
        if (wrapIndex >= mb_iClanCount)
        {
            go.SetActive(false);
            return;
        }

        go.SetActive(true);
        // realIndex runs from 0 down to minIndex, so Abs turns it into a list index. With 5 clans,
        // minIndex is -4 and real indices 0 to -4 map to entries 0 to 4.
        ST_ClanCommonInfo_PB aInfo = mb_vClanList[Mathf.Abs(realIndex)];
        go.GetComponent<GUIClanListItem>().Refresh(aInfo.ClanID, false);
    }

    public void RefreshData()
    {
        // 刷新玩家当前的联盟数据
        ToolKitNWHelper.Instance.RequestGetClanList();
    }


    public void Refresh()
    {
        // 强制重置背景ScrollView的位置
        mb_vScrollView.ResetPosition();
        // The view position and the panel clip offset are reset together, so the clipped area
        // lines up with the view moved back to y -120.
        mb_vScrollView.enabled = false;
        mb_vScrollView.transform.localPosition = new Vector3(0, -120, 0);
        mb_vPanel.clipOffset = new Vector2(0, 0);
        mb_vScrollView.enabled = true;

        mb_vClanList = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanList;
        mb_iClanCount = mb_vClanList.Count;
        // With 0 or 1 clans the minimum index is -1; with n clans it is -(n-1).
        mb_vWraper.minIndex = 1 >= mb_iClanCount ? -1 : -(mb_iClanCount - 1);
        mb_vWraper.cullContent = false;

        mb_vWraper.SortBasedOnScrollMovement();
        mb_vWraper.WrapContent();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Passing true also clears mb_bOpened.
    /// </summary>
    public void Hide(bool vReset)
    {
        base.Hide();
        if(vReset)
        {
            mb_bOpened = false;
        }
    }

    public void OnClickCloseBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        Hide();
    }
}
