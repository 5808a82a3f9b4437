/*
 * Pay-method picker for a shop item. OnSetBuyItem stores the item. A click on either logo button
 * records the chosen channel in GUIShopManager, sends the pre-recharge request and hides the
 * panel, while a click on the mask only plays a sound and hides.
 */
using UnityEngine;

public class GUIPayWayChoice : GUIBase
{
    public GameObject mb_vTelPayBtn;
    public GameObject mb_vGooglePayBtn;
    public GameObject mb_vMask;

    private GUIShopGoldItem mb_vItem;
    
    void Awake()
    {
        // Looks the buttons up by child path, replacing any inspector values, and wires their
        // click handlers, so the panel must contain children at these paths.
        Transform panelT = transform.FindChild("panel");

        mb_vTelPayBtn = panelT.FindChild("logoGrid/logo_tel").gameObject;
        mb_vGooglePayBtn = panelT.FindChild("logoGrid/logo_google").gameObject;
        mb_vMask = panelT.FindChild("mask").gameObject;

        UIEventListener.Get(mb_vTelPayBtn).onClick = OnTelPayClick;
        UIEventListener.Get(mb_vGooglePayBtn).onClick = OnGooglePayClick;
        UIEventListener.Get(mb_vMask).onClick = OnMaskClick;
    }

    public void OnMaskClick(GameObject vGo)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                    GameControllerHelper.AUDIO_GUI_HIDE,
                                                    1f,
                                                    1,
                                                    null);
        Hide();
    }

    /// <summary>
    /// Must be called before either pay button is clicked, since BeginBuy reads the item's index.
    /// </summary>
    public void OnSetBuyItem(GUIShopGoldItem vItem)
    {
        mb_vItem = vItem;
    }

    public void OnTelPayClick(GameObject vGo)
    {
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
												GameControllerHelper.AUDIO_CLICK2,
												1f,
												1,
												null);
		// The channel is set before BeginBuy, which reads it back to choose the config entry.
		GUIShopManager.Instance.vCurPayChannelID = GameControllerHelper.RechargeChannelID.RCID_BELDARA;
        BeginBuy();
        Hide();
    }

    public void OnGooglePayClick(GameObject vGo)
    {
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
												GameControllerHelper.AUDIO_CLICK2,
												1f,
												1,
												null);
		GUIShopManager.Instance.vCurPayChannelID = GameControllerHelper.RechargeChannelID.RCID_GOOGLE;
        BeginBuy();
        Hide();
    }

    /// <summary>
    /// Calls BeginRecharge first, then looks up the diamond shop entry by channel and item index.
    /// It sends that entry's product ID and price, with RechargeManager's transaction ID, in the
    /// pre-recharge request.
    /// </summary>
    private void BeginBuy()
    {
        GUIShopManager.Instance.BeginRecharge();

        int iIndex = mb_vItem.mb_iIndex;
        int iPayChannelID = (int)GUIShopManager.Instance.vCurPayChannelID;
        ConfigShopDiamond.DataEntry vDataEntry = ConfigHelper.GetShopDiamondItem(iPayChannelID, iIndex);
        string vProductID = vDataEntry.mb_vProductID;
        int iRealPrice = vDataEntry.mb_vBuyPrice;
        ToolKitNWHelper.Instance.RequestPreRecharge(vProductID,
                                                    iPayChannelID,
                                                    RechargeManager.Instance.mb_ulTransactionID,
                                                    iRealPrice);
    }
}
