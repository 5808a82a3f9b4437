/*
 * Builds the shop panel from the player's shop asset and the shop config tables. Refresh returns
 * all previous items to GUIFactory, allocates card, chest, Gold and Copper items, parents each
 * under its grid, binds its button to a handler here and lays the grids and table out again. The
 * four lists record what Refresh allocated, and DelShopItems, called from Refresh and Hide,
 * deallocates and empties them. Click handlers hand the chosen item to GUIShopManager or
 * GUICommonManager for buying. The sale countdown and the recharge wait share this object's
 * coroutines, and starting either stops the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

/*
 * 
 * 商店面板
 * 
 */
public class GUIShop : GUIBase
{
   /*
     * 滚动条
     */
    public UIScrollView mb_vScrollView;
   /*
   *  提示补间动画 Alpha
   */
    public TweenAlpha mb_vHintTweenAlpha;
    /*
     *  提示补间动画 Scale
     */
    public TweenScale mb_vHintTweenScale;
    /*
    * 限时出售
    */
    public UILabel mb_vLeftTime;
    /*
    * 卡牌栏
    */
    public UIGrid mb_vCardGrid;
    /*
    * 宝箱
    */
    public UIGrid mb_vChestGrid;
    /*
     * 钻石栏
     */
    public UIGrid mb_vGoldGrid;
    /*
     * 金币栏
     */
    public UIGrid mb_vCopperGrid;

    /*
     * 商店部分
     */
    public UITable mb_vShopTab;


    /*
     * 卡牌列表
     */
    private List<GUIShopCardItem> mb_vShopCardList= new List<GUIShopCardItem>();

    /*
     * 宝箱列表
     */
    private List<GUIShopChestItem> mb_vShopChestList = new List<GUIShopChestItem>();

    /*
* 钻石列表
*/
    private List<GUIShopGoldItem> mb_vShopGoldList = new List<GUIShopGoldItem>();

    /*
* 金币列表
*/
    private List<GUIShopCopperItem> mb_vShopCopperList = new List<GUIShopCopperItem>();

    /*
     * 选择的卡牌
     */
    private GUIShopCardItem mb_vSelectedCard;

    /*
     * 显示商店界面
     */
    public override void Show()
    {
        base.Show();


        Refresh();
    }

   /*
    * 更新界面
    */
    public void Refresh()
    {
        // Clearing first keeps repeated Refresh calls from stacking duplicate items in the grids
        // and lists.
        DelShopItems();

       #region 刷新卡牌
       
        // One card item per entry in the shop asset's card sell list, refreshed with that entry's
        // CardID.
        foreach (ST_CardSellEntry_PB vSell in ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.mb_vCardSell.List)
        {
            GUIShopCardItem vGUIItem = null;
            GUIFactory.Instance.AllocGUI<GUIShopCardItem>("GUIShopCardItem", ref vGUIItem);

            // 调整item在panel中的位置,挂载到父亲节点
            Vector3 vPos = vGUIItem.transform.localPosition;
            // The local position read before AddChild is written back afterwards, with unit scale
            // and no rotation, so the item keeps its own offset under the grid.
            mb_vCardGrid.AddChild(vGUIItem.gameObject.transform);
            vGUIItem.transform.localPosition = vPos;
            vGUIItem.transform.localScale = Vector3.one;
            vGUIItem.transform.localRotation = Quaternion.identity;

            // 添加到列表里面
            mb_vShopCardList.Add(vGUIItem);

            // 刷新此Item
            if (null != vGUIItem)
            {
                vGUIItem.Show();
                vGUIItem.Refresh(vSell.CardID );

                // Clearing first leaves the button with exactly one handler. EventDelegate binds
                // OnClickCardItem by name with the item as its argument, so renaming that method
                // or changing its parameter breaks the binding without a compile error.
                vGUIItem.mb_vClickBtn.onClick.Clear();

                EventDelegate vEventDelegate = new EventDelegate(this, "OnClickCardItem");
                vEventDelegate.parameters[0] = new EventDelegate.Parameter(vGUIItem);

                vGUIItem.mb_vClickBtn.onClick.Add(vEventDelegate);

                // 解决不知道为何会自动旋转的问题
                vGUIItem.transform.rotation = Quaternion.identity;
            }
        }
        #endregion

        #region 刷新宝箱

        // Always three chest items, refreshed with the values 9, 10 and 11 in that order.
        for ( int i = 9; i <= 11; i ++ )
        {
            GUIShopChestItem vGUIItem = null;
            GUIFactory.Instance.AllocGUI<GUIShopChestItem>("GUIShopChestItem", ref vGUIItem);

            // 调整item在panel中的位置,挂载到父亲节点
            Vector3 vPos = vGUIItem.transform.localPosition;
            mb_vChestGrid.AddChild(vGUIItem.gameObject.transform);
            vGUIItem.transform.localPosition = vPos;
            vGUIItem.transform.localScale = Vector3.one;
            vGUIItem.transform.localRotation = Quaternion.identity;

            // 添加到列表里面
            mb_vShopChestList.Add(vGUIItem);

            // 刷新此Item
            if (null != vGUIItem)
            {
                vGUIItem.Show();
                vGUIItem.Refresh( i);

                vGUIItem.mb_vClickBtn.onClick.Clear();
                EventDelegate vEventDelegate = new EventDelegate(this, "OnClickChestItem");
                vEventDelegate.parameters[0] = new EventDelegate.Parameter(vGUIItem);
                vGUIItem.mb_vClickBtn.onClick.Add(vEventDelegate);

                // 解决不知道为何会自动旋转的问题
                vGUIItem.transform.rotation = Quaternion.identity;
            }
        }
        #endregion

        #region 刷新钻石
        // 刷新钻石
        foreach (System.Collections.DictionaryEntry kvp in ToolKitBaseDBManager.Instance.ConfigInfoShopDiamond.mb_vDataEntryTable)
        {
            ConfigShopDiamond.DataEntry vData = kvp.Value as ConfigShopDiamond.DataEntry;


            // Only diamond entries whose channel ID equals 0 become items; entries for other
            // channels are skipped.
            int iSDK = 0;
            if (vData.mb_iChannelID != iSDK)
                continue;

            GUIShopGoldItem vGUIItem = null;
            GUIFactory.Instance.AllocGUI<GUIShopGoldItem>("GUIShopGoldItem", ref vGUIItem);

            // 调整item在panel中的位置,挂载到父亲节点
            Vector3 vPos = vGUIItem.transform.localPosition;
            mb_vGoldGrid.AddChild(vGUIItem.gameObject.transform);
            vGUIItem.transform.localPosition = vPos;
            vGUIItem.transform.localScale = Vector3.one;
            vGUIItem.transform.localRotation = Quaternion.identity;

            // 添加到列表里面
            mb_vShopGoldList.Add(vGUIItem);
            // Each Gold item is set to not gray as it is built.
            GUIHelper.SetGameObjectGray(vGUIItem.gameObject, false);

            // 刷新此Item
            if (null != vGUIItem)
            {
                vGUIItem.Show();
                vGUIItem.Refresh( vData.mb_iID);

                vGUIItem.mb_vClickBtn.onClick.Clear();
                EventDelegate vEventDelegate = new EventDelegate(this, "OnClickGoldItem");
                vEventDelegate.parameters[0] = new EventDelegate.Parameter(vGUIItem);
                vGUIItem.mb_vClickBtn.onClick.Add(vEventDelegate);

            	// 解决不知道为何会自动旋转的问题
                vGUIItem.transform.rotation = Quaternion.identity;
            }
        }

        #endregion

        #region 刷新金币
        // Every entry of the gold config table becomes one Copper item, in the table's enumeration
        // order.
        foreach (System.Collections.DictionaryEntry kvp in ToolKitBaseDBManager.Instance.ConfigInfoShopGold.mb_vDataEntryTable)
        {
            ConfigShopGold.DataEntry vData = kvp.Value as ConfigShopGold.DataEntry;
            

            GUIShopCopperItem vGUIItem = null;
            GUIFactory.Instance.AllocGUI<GUIShopCopperItem>("GUIShopCopperItem", ref vGUIItem);

            // 调整item在panel中的位置,挂载到父亲节点
            Vector3 vPos = vGUIItem.transform.localPosition;
            mb_vCopperGrid.AddChild(vGUIItem.gameObject.transform);
            vGUIItem.transform.localPosition = vPos;
            vGUIItem.transform.localScale = Vector3.one;
            vGUIItem.transform.localRotation = Quaternion.identity;

            // 添加到列表里面
            mb_vShopCopperList.Add(vGUIItem);

            // 刷新此Item
            if (null != vGUIItem)
            {
                vGUIItem.Show();
                vGUIItem.Refresh(vData.mb_iID);

                vGUIItem.mb_vClickBtn.onClick.Clear();
                EventDelegate vEventDelegate = new EventDelegate(this, "OnClickCopperItem");
                vEventDelegate.parameters[0] = new EventDelegate.Parameter(vGUIItem);
                vGUIItem.mb_vClickBtn.onClick.Add(vEventDelegate);

                // 解决不知道为何会自动旋转的问题
                vGUIItem.transform.rotation = Quaternion.identity;
            }
        }

        #endregion


        // Grids are repositioned only after all items are added, then the table repositions so the
        // sections stack by their new sizes.
        mb_vCardGrid.Reposition();
        mb_vChestGrid.Reposition();
        mb_vGoldGrid.Reposition();
        mb_vCopperGrid.Reposition();
        mb_vShopTab.repositionNow = true;
        mb_vShopTab.Reposition();
       #region  卡牌限时出售

        // Remaining sale time is the stored value minus the seconds since the shop asset was
        // refreshed, e.g. 3600 left with a refresh 100 seconds ago starts the countdown at 3500.
        int iLeft = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.mb_vCardSell.LeftTime;
        iLeft -= (int)(ToolKitBaseTimeManager.Instance.GetCurrentSec() - ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.mb_lRefreshTime);
        // This also ends a running PendingRecharging, so a Refresh during recharge drops its
        // end-of-recharge handling.
        StopAllCoroutines();
        StartCoroutine(WinChestLeftTime(iLeft));

        #endregion
    }

    /*
     * 卡牌倒计时
     */
    private IEnumerator WinChestLeftTime(int iLeft)
    {
        // Shows the value, then counts down once per second until it has shown 0; a negative start
        // never updates the label.
        while (iLeft >= 0)
        {
            mb_vLeftTime.text = ToolKitBaseHelper.GetTimeString3(iLeft);
            mb_vLeftTime.color = Color.white;
            iLeft--;
            yield return new WaitForSeconds(1);
        }
    }


   /*
     * 隐藏
     */
    public override void Hide()
    {
        base.Hide();

        // Items are returned to the factory on every Hide, so Show has to rebuild them through
        // Refresh.
        DelShopItems();

        mb_vHintTweenAlpha.gameObject.SetActive(false);
    }

    /*
    * 清除所有商品Icon
    */ 
    public void DelShopItems()
   {
        // 先全部释放
       for ( int i  = 0 ; i  < mb_vShopCardList.Count ; i ++ )
       {
           GUIShopCardItem vGUIItem = mb_vShopCardList[i];
           GUIFactory.Instance.DeallocGUI<GUIShopCardItem>(ref vGUIItem);
       }

       for (int i = 0; i < mb_vShopChestList.Count; i++)
       {
           GUIShopChestItem vGUIItem = mb_vShopChestList[i];
           GUIFactory.Instance.DeallocGUI<GUIShopChestItem>(ref vGUIItem);
       }

       for (int i = 0; i < mb_vShopGoldList.Count; i++)
       {
           GUIShopGoldItem vGUIItem = mb_vShopGoldList[i];
           GUIFactory.Instance.DeallocGUI<GUIShopGoldItem>(ref vGUIItem);
       }

       for (int i = 0; i < mb_vShopCopperList.Count; i++)
       {
           GUIShopCopperItem vGUIItem = mb_vShopCopperList[i];
           GUIFactory.Instance.DeallocGUI<GUIShopCopperItem>(ref vGUIItem);
       }

       // Lists are emptied after deallocation so the next Refresh starts from nothing.
       mb_vShopCardList.Clear();
       mb_vShopChestList.Clear();
       mb_vShopGoldList.Clear();
       mb_vShopCopperList.Clear();
   }

   #region  事件回调

    /*
     * 点击卡牌Item
     */
    public void OnClickCardItem( GUIShopCardItem vItem )
    {

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK_CARD1);

       
        GUIShopManager.Instance.SetShopItemInfo(GameControllerHelper.ShopType.ST_CARD, vItem.GetShopItemType());
        GUIShopManager.Instance.ShopBuy.Show() ;

        // Kept after the buy dialog opens so GetSelectedCard can report which card was clicked; it
        // stays null until the first card click.
        mb_vSelectedCard = vItem;
    }

    /*
   * 点击宝箱Item
   */
    public void OnClickChestItem( GUIShopChestItem vItem)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);


        // The player's arena level goes with the chest type, which is the item's shop item type
        // cast to ChestType.
        int iLevel = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel;


        GUICommonManager.Instance.ShowChestBuyDialog( (GameControllerHelper.ChestType)vItem.GetShopItemType(), iLevel);
    }


    /*
    * 点击钻石Item
    */
    public void OnClickGoldItem(GUIShopGoldItem vItem)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_SHOP_BUY_GOLD);

       
        // The pay-way panel is shown before it receives the item.
        GUIShopManager.Instance.PayWayChoice.Show();
        GUIShopManager.Instance.PayWayChoice.OnSetBuyItem(vItem);
    }


    /*
   * 点击金币Item
   */
    public void OnClickCopperItem(GUIShopCopperItem vItem)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // Copper items open the same buy dialog as cards, but with ShopType.ST_GOLD and the item's
        // type.
        GUIShopManager.Instance.SetShopItemInfo(GameControllerHelper.ShopType.ST_GOLD, vItem.GetShopItemType());
        GUIShopManager.Instance.ShopBuy.Show();
    }

    /*
     * 点击帮助按钮
     */
    public void OnClickHintBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        // Both tweens are reset before playing, so every click replays the hint from its start,
        // even mid-animation.
        mb_vHintTweenAlpha.gameObject.SetActive(true);
        mb_vHintTweenAlpha.ResetToBeginning();
        mb_vHintTweenScale.ResetToBeginning();
        mb_vHintTweenAlpha.PlayForward();
        mb_vHintTweenScale.PlayForward();
    }


    /*
     * 点击隐藏tips按钮
     */
    public void OnClickHideTips()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);

        mb_vHintTweenAlpha.gameObject.SetActive(false);
    }

    /*
     * 滚动到宝箱
     */
    public void ScrollToChest()
    {
        mb_vScrollView.ResetPosition();
        // Each scroll resets the view first, then springs it to a fixed offset at strength 5;
        // these offsets are constants and do not follow changes in section sizes.
        SpringPanel.Begin(mb_vScrollView.gameObject, new Vector3(0, 570), 5f);
    }

    /*
     * 滚动到钻石
     */
    public void ScrollToDiamond()
    {
        mb_vScrollView.ResetPosition();
        SpringPanel.Begin(mb_vScrollView.gameObject, new Vector3(0, 1045), 5f);
    }

    /*
     * 滚动到金币
     */
    public void ScrollToGold()
    {
        mb_vScrollView.ResetPosition();
        SpringPanel.Begin(mb_vScrollView.gameObject, new Vector3(0, 1300), 5f);
    }
    #endregion

    public void OnDrag(Vector2 delta)
    {
        // The two checks together mean a rightward drag of more than 10 units switches to the card
        // view; leftward drags are ignored.
        if ( Mathf.Abs(delta.x)  >10f && delta.x > 0 )
            GUITopBottomManager.Instance.MainBottom.OnClickCardBtn();
    }


    /*
     * 获取选择的卡牌
     */
    public GUIShopCardItem GetSelectedCard()
    {
        return mb_vSelectedCard;
    }

    /*
     * 开始充值
     */
    public void BeginRecharge()
    {
        // The running hint started here is ended in PendingRecharging once the manager stops
        // recharging.
        GUINotificationManager.Instance.NotifyRunningHintStart("充值进行中 ...");

        RechargeManager.Instance.BeginRecharge();

        // This stops the sale countdown as well, so its label stays frozen until the next Refresh.
        StopAllCoroutines();
        StartCoroutine(PendingRecharging());
    }


    /*
     * 等待充值结果
     */
    private IEnumerator PendingRecharging()
    {
        // Polls the recharge manager once per second; once it stops recharging the hint ends, and
        // the timeout dialog appears only if IsTimeOut is true.
        while (RechargeManager.Instance.IsRecharge())
        {
            yield return new WaitForSeconds(1f);
        }

        GUINotificationManager.Instance.NotifyRunningHintEnd();

        string vHit = LangLocalize.Get("充值超时，请重试。如果还未成功，请联系客服。");
        if (RechargeManager.Instance.IsTimeOut())
            GUICommonManager.Instance.ShowGameDialog(vHit, GUIHelper.GameDialogType.GDT_TIP);

        
    }
}
