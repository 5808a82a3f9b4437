/*
 * Shows the player's battle records in a recycled NGUI wrap list. Refresh reads the record list
 * from the player's battle record asset, sets the wrap content's index range to cover every
 * record, springs the scroll panel back to the origin and re-lays the items. RefreshItem then
 * binds each visible item to its record.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class GUIActivityReportPanel : GUIBase
{
    public UIWrapContent mb_vWraper;
    public UIScrollView mb_vScroll;    
    private int mb_iReportCount;
    private List<ST_Record_PB> vRecordList;

    public void Start()
    {
        mb_vWraper.onInitializeItem = new UIWrapContent.OnInitializeItem(RefreshItem);
    }

    /// <summary>
    /// realIndex counts down from 0 because minIndex is negative, so Mathf.Abs maps realIndex -2 to
    /// record 2.
    /// </summary>
    public void RefreshItem(GameObject go, int wrapIndex, int realIndex)
    {       
        if (wrapIndex >= mb_iReportCount)
        {
            go.SetActive(false);
        }
        else
        {
            if (vRecordList.Count == 0)
            {
                return;
            }
            go.SetActive(true);
            ST_Record_PB record = vRecordList[Mathf.Abs(realIndex)];
            go.GetComponent<GUIActivityLogItem>().Init(record);
            go.GetComponent<GUIActivityLogItem>().Show();
        }
    }

    public override void Show()
    {
        base.Show();        
        Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void Refresh()
    {
        vRecordList = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.mb_vRecordList;
        mb_iReportCount = vRecordList.Count;
        // With 5 records minIndex is -4, giving indices 0 down to -4. With 0 or 1 record it is -1.
        mb_vWraper.minIndex = (1 >= mb_iReportCount) ? -1 : (-(mb_iReportCount - 1));
        mb_vWraper.cullContent = false;
        SpringPanel.Begin(mb_vScroll.gameObject, new Vector3(0f, 0f), 1000);
        mb_vWraper.SortBasedOnScrollMovement();
        mb_vWraper.WrapContent();
    }    
}
