/*
 * Lists the player's recorded battles in a recycled NGUI scroll list. Refresh takes the record
 * list from the player's battle record data, shows the hint object when it is empty, sets the wrap
 * range and re-lays the rows. UIWrapContent then calls RefreshItem for each placed row to fill it
 * from the matching record.
 */
using UnityEngine;
using System.Collections.Generic;


public class GUIExistingGame : GUIBase 
{
    public UIScrollView mb_vScrollView;
    public UIWrapContent mb_vWraper;
    public GameObject mb_vHint;

    // 数据
    private int mb_iRecordCount;
    List<Protocol.ST_Record_PB> vRecordList;

    #region 初始化
    public void Start()
    {
        // UIWrapContent calls RefreshItem whenever it places a row, so row content is never
        // written by Refresh directly.
        mb_vWraper.onInitializeItem = RefreshItem;
    }

    /// <summary>
    /// 初始化回合信息
    /// </summary>
    /// <param name="go">物体</param>
    /// <param name="wrapIndex">这是这个物体第几个</param>
    /// <param name="realIndex">这个表示这是总表的第几个信息</param>
    public void RefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Row slots beyond the record count are hidden. realIndex runs 0, -1, -2 and so on down to
        // minIndex, so its absolute value is the record index: three records give minIndex -2, and
        // the rows map to records 0, 1 and 2.
        if (wrapIndex >= mb_iRecordCount)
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
            int realRecord = Mathf.Abs(realIndex);
            Protocol.ST_Record_PB vRecord = vRecordList[realRecord];
            go.GetComponent<GUIExistingGameItem>().Init(vRecord);
            go.GetComponent<GUIExistingGameItem>().Show();
        }
    }
    #endregion

    #region 父类方法
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
        mb_vScrollView.ResetPosition();
        Refresh();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }
    #endregion

    #region 内部方法
    /// <summary>
    /// 刷新界面
    /// </summary>
    public void Refresh()
    {
        vRecordList = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.mb_vTVRecordList;
        mb_iRecordCount = vRecordList.Count;
        mb_vHint.SetActive(mb_iRecordCount == 0);
        // A negative minIndex lets the list extend downward one row per record after the first;
        // with zero or one record it is -1.
        mb_vWraper.minIndex = (1 < mb_iRecordCount) ? -(mb_iRecordCount - 1) : -1;
        // Culling is off, and the two calls re-sort the children by position and reassign real
        // indexes, which runs RefreshItem for each row.
        mb_vWraper.cullContent = false;
        mb_vWraper.SortBasedOnScrollMovement();
        mb_vWraper.WrapContent();
    }
    #endregion
}
