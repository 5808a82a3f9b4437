/*
 * Drives a scrolling mail list with NGUI's UIWrapContent, which reuses a fixed set of item objects
 * as the list scrolls. RefreshItem fills each reused item with the mail at the absolute value of
 * its realIndex. Refresh runs on every Show: it springs the scroll view back to the origin and
 * sets the wrap range and culling from the current mail count.
 */
using UnityEngine;


public class GUIActivityMailPanel : GUIBase
{
    /// <summary>
    /// 滚动列表
    /// </summary>
    public UIWrapContent mb_vWraper;
    /// <summary>
    /// 活动背包滚动条
    /// </summary>
    public GameObject mb_vScrollView;
    /// <summary>
    /// 当前邮件数量
    /// </summary>
    private int mb_iMailCount;
    /// <summary>
    /// 实例化
    /// </summary>
    void Start()
    {
        // RefreshItem is invoked by the wrap content only after this assignment has run.
        mb_vWraper.onInitializeItem = RefreshItem;
    }
    public void Refresh()
    {
        SpringPanel.Begin(
            mb_vScrollView,
            Vector3.zero,
            50); 
        mb_iMailCount = ControlCenter.Instance.mb_vPlayer.mb_vMailAsset.mb_vMailList.Count;
        // realIndex counts down from 0 to minIndex, which is why RefreshItem uses Mathf.Abs. For
        // example, 5 mails give a minIndex of -4, so realIndex 0 to -4 maps to mails 0 to 4. With
        // zero or one mail, minIndex stays -1.
        mb_vWraper.minIndex = (mb_iMailCount <= 1 ? -1 : -(mb_iMailCount - 1));
        // Content culling is switched on only when there are more than 6 mails.
        mb_vWraper.cullContent = (mb_iMailCount > 6 ? true : false);
        mb_vWraper.SortBasedOnScrollMovement();
        mb_vWraper.WrapContent();
    }

    /// <summary>
    /// 初始化项
    /// </summary>
    /// <param name="go">对应目标</param>
    /// <param name="wrapIndex">引用索引</param>
    /// <param name="realIndex">真实索引</param>
    public void RefreshItem(GameObject go, int wrapIndex, int realIndex) 
    {
        //这里wrapIndex是指在滚动列表内的索引号，而realIndex是指在真实物品列表内的索引号
        //如果此时滚动框滚动到列表外，则会出现空白物品，隐藏
        if (wrapIndex >= mb_iMailCount)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
            go.GetComponent<GUIActivityMailItem>().Show(Mathf.Abs(realIndex));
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
}
