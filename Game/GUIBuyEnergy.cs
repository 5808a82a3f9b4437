/*
 * Drives the energy purchase dialog. Refresh works out which purchase of the day comes next, looks
 * up its price and amount in the buy-energy config, and fills the two labels. The entry it finds
 * is kept in mb_vCfg. The OK handler later uses it to compare the price with the player's diamonds
 * and then either sends the buy request or offers a trip to the shop.
 */
using UnityEngine;
using Protocol;

public class GUIBuyEnergy : GUIAudioBase
{
    public UILabel   mb_vBigLeftLb;
    public UILabel   mb_vSmallLb;
    /// <summary>
    /// Config for the next purchase, set by Refresh; it stays null until a matching entry has been
    /// found.
    /// </summary>
    private ConfigBuyEnergyInfo.DataEntry mb_vCfg;
    
    public override void Show()
    {
        base.Show();
        Refresh();
    }

    // 刷新界面
    public void Refresh()
    {
        //得到剩余的购买次数
        int iBuyEnergyCount       = ControlCenter.Instance.mb_vPlayer.mb_vBuyAsset.mb_iEnergyRemainCount;
        //得到当天开放的购买总次数
        int iTotalEnergyBuyTimes = ToolKitBaseDBManager.Instance.ConfigBuyEnergyInfoList.mb_vDataEntryTable.Count;
        //购买的次数
        int iTimes               = iTotalEnergyBuyTimes-iBuyEnergyCount+1;

        // Purchases are numbered from 1: with 5 config entries and 5 remaining, iTimes is 1; with
        // 2 remaining it is 4; with 0 remaining it is 6, which exceeds 5, so the dialog closes.
        if(iTimes > iTotalEnergyBuyTimes){
            UnityEngine.Debug.Log("今天体力购买次数已用完");
            Hide();
        }else
        {
            // Config entries are looked up by an ID equal to the purchase number.
            if(ToolKitBaseDBManager.Instance.ConfigBuyEnergyInfoList.ContainsID(iTimes))
            {
                ConfigBuyEnergyInfo.DataEntry vToBuyEnergy =
                    ToolKitBaseDBManager.Instance.ConfigBuyEnergyInfoList.GetEntryPtr(iTimes);
                mb_vCfg = vToBuyEnergy;
                int iCostDiamond = mb_vCfg.mb_iCostDiamond;
                int iBuyEnergyNum= mb_vCfg.mb_iBuyEnergyCount;
                mb_vBigLeftLb.text = string.Format(LangLocalize.Get("是否花费{0}元宝购买{1}点体力"), iCostDiamond,iBuyEnergyNum);
                mb_vSmallLb.text   = string.Format(LangLocalize.Get("剩余购买次数: [FF0000]{0}[-] 次"), iBuyEnergyCount);
            }else
            {
                Debug.Log("错误, 没有找到该条配置");
            }
        }
    }
    
    //关闭界面
    //通过NGUI的“- On Click()执行”,绑定此函数
    public void OnBtnCloseClick()
    {
        Hide();
    }
    
    //购买体力
    //通过NGUI的“- On Click()执行”,绑定此函数
    public void OnBtnOKClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, 
            GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
        
        // The dialog closes before any check, so every outcome below leaves it hidden.
        Hide();
        
        if (null == mb_vCfg)
        {
            return;
        }

        int iRemainCount = ControlCenter.Instance.mb_vPlayer.mb_vBuyAsset.mb_iEnergyRemainCount;
        if (iRemainCount <= 0)
            return;

        ulong ulCost     = (ulong)mb_vCfg.mb_iCostDiamond;
        ulong ulCurrency = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.DIAMOND);
        // The price is compared as an unsigned value with the diamond balance. If diamonds are
        // short, a confirm dialog is shown and ConfirmGoToShop becomes its OK callback; otherwise
        // the purchase is only requested from the server.
        if (ulCost > ulCurrency)
        {
            GUICommonManager.Instance.ShowGameDialog("元宝不足, 是否前往充值?",
                GUIHelper.GameDialogType.GDT_CONFIRM);

            EventDelegate.Callback callback = ConfirmGoToShop;
            EventDelegate onConfirmDialog = new EventDelegate(callback);
            GUICommonManager.Instance.RegisterDialogOKCallback(onConfirmDialog);
        }
        else
        {
            ToolKitNWHelper.Instance.RequestBuyEnergy();
        }
    }

    public void ConfirmGoToShop()
    {
        // Opens the shop from the bottom bar, then scrolls its page to the diamond section.
        GUITopBottomManager.Instance.MainBottom.OnClickShopBtn();
        GUIShopManager.Instance.Shop.ScrollToDiamond();
    }  
}
