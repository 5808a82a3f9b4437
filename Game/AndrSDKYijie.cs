/// <summary>
/// 易接回调管理类.
/// </summary>
using System;
using LitJson;
using Protocol;
using UnityEngine;

/// <summary>
/// Yijie channel: sets its channel fields in Init, sends payments and collection data as JSON
/// strings, and after login replaces the channel name with the one the platform reports.
/// </summary>
public class AndrSDKYijie : AndrSDK
{
    public AndrSDKYijie()
    {
    }
    /// <summary>
    /// Runs from InitSDK before the platform is asked to initialize, so every handler is registered
    /// before an answer can arrive.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        InitAndrCallback();
        m_curSDK = "yijie";
        m_curSDKID = 30;
        m_isMidChannel = true;
    }
    /// <summary>
    /// 付费
    /// </summary>
    /// <param name="msgPreRecharge"></param>
    public override bool PaySDK(MSG_S2C_PreRecharge_PB msgPreRecharge)
    {
        Debug.Log(TAG + "PaySDK()");

        // The base call checks login and product and fills m_preOrderId, m_productId and m_money;
        // everything below reads those cached values.
        if (!base.PaySDK(msgPreRecharge))
            return false;

        // Looked up again here only for the product title; the base check has already rejected ids
        // that have no entry.
        ConfigShopDiamond.DataEntry diamondShopItemEntry = ConfigHelper.GetShopDiamondItem(msgPreRecharge.ProductId);

        string orderId = m_preOrderId;
        string roleId = ControlCenter.Instance.mb_vPlayer.UID.ToString();
        string roleName = ControlCenter.Instance.mb_vPlayer.CharName;
        string serverId = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID.ToString();
        string productId = m_productId;
        string productName = diamondShopItemEntry.mb_vTitle;
        int productCount = 1;
        string payInfo = "no Info";
        int money = msgPreRecharge.Amount;
        string notifyUrl = string.Empty;

        // payInfo is itself a JSON string, nested as a string value inside the outer request, and
        // carries the order, product, user and channel ids.
        JsonData payJD = new JsonData();
        payJD["orderId"] = orderId;
        payJD["productId"] = m_productId;
        payJD["userId"] = (int)ControlCenter.Instance.mb_vPlayer.UID;
        payJD["channelId"] = m_curSDKID;
        payInfo = payJD.ToJson();

        JsonData jsonData = new JsonData();
        jsonData["orderId"] = orderId;
        jsonData["roleId"] = roleId;
        jsonData["roleName"] = roleName;
        jsonData["serverId"] = serverId;
        jsonData["productId"] = productId;
        jsonData["productName"] = productName;
        jsonData["productCount"] = productCount;
        jsonData["payInfo"] = payInfo;
        jsonData["money"] = money;
        jsonData["notifyUrl"] = notifyUrl;
        string strJson = jsonData.ToJson();
        CallAndrFunc("Pay", strJson);
        return true;
    }

    public override void LoginCallBack(JsonData jsonData)
    {
        base.LoginCallBack(jsonData);

        m_token = (string)jsonData["accessToken"];
        string userId = (string)jsonData["userid"];
        // Braces and hyphens are stripped, so "{12-ab}" becomes "12ab" before it is stored as
        // m_openId.
        userId = userId.Replace("{", string.Empty);
        userId = userId.Replace("}", string.Empty);
        userId = userId.Replace("-", string.Empty);
        m_openId = userId;

        string channel = (string)jsonData["channel"];
        channel = channel.Replace("{", string.Empty);
        channel = channel.Replace("}", string.Empty);
        channel = channel.Replace("-", string.Empty);
        // This replaces the "yijie" name set in Init, so GetCurChannelId reports the channel from
        // login, while m_curSDKID keeps its Init value.
        m_curSDK = channel; 
    }

    public override void PayCallBackHandle(JsonData jsonData)
    {
        // The lookup key is the cached product id from PaySDK, which PayCallBack has already
        // checked is non-empty.
        ConfigShopDiamond.DataEntry diamondShopItemEntry = ConfigHelper.GetShopDiamondItem(m_productId);
        if (diamondShopItemEntry == null)
        {
            Debug.Log("PayCallBackHandle() Error.  ProductCfg == null");
            return;
        }

        int rmbGot = 1;
        int exchangeRate = diamondShopItemEntry.mb_vBuyPrice;
        // Local time as 14 digits, year through seconds, with no separators.
        string paytime = DateTime.Now.ToString("yyyyMMddHHmmss");
        // The request uses the cached order id and channel id; PayCallBack clears m_preOrderId
        // only after this returns.
        ToolKitNWHelper.Instance.RequestSDKRecharge(m_preOrderId, m_curSDKID, rmbGot, exchangeRate,
                                                     paytime, m_productId, string.Empty, string.Empty);
    }

    #region Collect ******************
    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public override void CollectCreateRole()
    {
        string strJson = CollectCommon();
        CallAndrFunc("CollectCreateRole", strJson);
    }

    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public override void CollectEnterGame()
    {
        // Reports the role to the platform first; that call returns early when no player exists.
        LoginSDKRespose(string.Empty);
        string strJson = CollectCommon();
        CallAndrFunc("CollectEnterGame", strJson);
    }

    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public override void CollectRoleLvUp()
    {
        string strJson = CollectCommon();
        CallAndrFunc("CollectRoleLvUp", strJson);
    }

    public override void LoginSDKRespose(string jsonStr)
    {
        Debug.Log(TAG + "LoginSDKRespose()");
        if (ControlCenter.Instance.mb_vPlayer == null)
            return;
        Debug.Log(TAG + "LoginSDKRespose() 1");
        //客户端确定时不变的一些数据
        string serverId = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID.ToString();
        Debug.Log(TAG + "LoginSDKRespose() 2");
        string serverName = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.Name;
        Debug.Log(TAG + "LoginSDKRespose() 3");
        string roleId = ControlCenter.Instance.mb_vPlayer.UID.ToString();
        Debug.Log(TAG + "LoginSDKRespose() 4");
        string roleName = ControlCenter.Instance.mb_vPlayer.CharName;
        Debug.Log(TAG + "LoginSDKRespose() 5");
        uint roleLv = ControlCenter.Instance.mb_vPlayer.Level;
        Debug.Log(TAG + "LoginSDKRespose() 6");

        JsonData jsonData = new JsonData();
        // uid comes from the last login callback, or is "0" when nobody is logged in.
        jsonData["code"] = 0;
        jsonData["roleId"] = roleId;
        jsonData["roleName"] = roleName;
        jsonData["roleLv"] = (long)roleLv;
        jsonData["serverId"] = serverId;
        jsonData["serverName"] = serverName;
        jsonData["uid"] = m_userId;
        CallAndrFunc("LoginSDKRespose", jsonData.ToJson());
    }

    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public override void CollectPay()
    {
        string strJson = CollectCommon();
        // Sent under the platform name "Dream9CollectPay"; PayCallBack calls this before clearing
        // the order cache, so orderNumber and money are filled.
        CallAndrFunc("Dream9CollectPay", strJson);
    }
    #endregion
}
