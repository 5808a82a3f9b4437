/*
 * Base MonoBehaviour that tracks one Android SDK session: init and login state, plus the user and
 * order data that later calls read. Requests to the platform go out by name through CallAndrFunc.
 * Answers come back as a JSON string to OnRecvAndrCall, which reads its "callFunc" key and
 * dispatches to a handler registered in a name-keyed table. The expected order is InitSDK, then a
 * successful InitCallBack, which itself calls LoginSDK, then LoginCallBack; PaySDK refuses to run
 * until login has succeeded. Subclasses supply channel details by overriding Init, PaySDK,
 * PayCallBackHandle and the Collect methods, which the base class leaves empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Protocol;

// Android SDK 管理者
public class AndrSDK : MonoBehaviour 
{
    /// <summary>
    /// Prefix for every log line written by this class and its subclasses.
    /// </summary>
    protected static string TAG = "AndrSDK ==>> ";
    
    /// <summary>
    /// Numeric channel id set by a subclass in Init; the Yijie subclass sends it with payments and
    /// recharge requests.
    /// </summary>
    public int m_curSDKID;
    public string m_curSDK = string.Empty;
    /// <summary>
    /// Set only by a successful InitCallBack and cleared by ExitGameCallBack; InitSDK stops early
    /// while it is true, and ExitSDK does not reach the platform while it is false.
    /// </summary>
    public bool m_isSDKInit;
    /// <summary>
    /// Set by a successful LoginCallBack and cleared by a successful LogoutCallBack; PaySDK
    /// requires it to be true.
    /// </summary>
    public bool m_isSDKLogin;
    public bool m_isMidChannel;
    /// <summary>
    /// Order cache: this id, m_productId and m_money are filled by PaySDK and cleared after a
    /// successful PayCallBack, which refuses to proceed if either string is empty.
    /// </summary>
    public string m_preOrderId = string.Empty;
    public string m_productId = string.Empty;
    public string m_token = string.Empty;
    public string m_openId = string.Empty;
    /// <summary>
    /// "0" means no logged-in user, and LogoutCallBack resets it to this value.
    /// </summary>
    public string m_userId = "0";
    public string m_userName = string.Empty;
    /// <summary>
    /// Sent as roleLvupTime by CollectCommon; nothing in this class assigns it.
    /// </summary>
    public string m_lastLvUpTime = string.Empty;
    /// <summary>
    /// Makes ExitSDK run at most once per instance.
    /// </summary>
    public bool m_isCallExit;
    
    public int m_money;
    
    /// <summary>
    /// Maps a callback name to its handler; RegisterAndrCallback creates it on first use.
    /// </summary>
    private Dictionary<string, System.Action<JsonData>> mAndrCallback_dic;

    /// <summary>
    /// Gates only the informational logs; error logs are written regardless.
    /// </summary>
    private bool m_isShowLog = true;
    
 
    public static AndrSDK AddChannelScript(GameObject vGo) 
    {
        AndrSDK vChanel = null;

        return vChanel;
    }
    
    /// <summary>
    /// Hook that InitSDK runs just before asking the platform to initialize, so a subclass can
    /// register callbacks and set channel fields before any answer arrives.
    /// </summary>
    protected virtual void Init()
    {
    }
    
    public bool IsMidChannel()
    {
        return m_isMidChannel;
    }

    /// <summary>
    /// Empties and releases the callback table, so every handler must be registered again before
    /// dispatch can find one.
    /// </summary>
    protected virtual void Dispose()
    {
        if (mAndrCallback_dic != null)
        {
            mAndrCallback_dic.Clear();
            mAndrCallback_dic = null;
        }
        if (mAndrCallback_dic != null)
        {
            mAndrCallback_dic.Clear();
            mAndrCallback_dic = null;
        }
    }
    
    /// <summary>
    /// 调用平台相关的详细实现方法。 
    /// </summary>
    /// <param name="apiName">运营商提供的方法名</param>
    /// <param name="args">参数列表</param>
    protected void CallAndrFunc(string apiName, params object[] args)
    {
        // The name log depends on m_isShowLog, while the error entry below is written on every
        // call.
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + apiName + "()");
        UnityEngine.Debug.LogError(TAG + apiName + "() Error. not Define ANDR_SDK");
    }

    public virtual void ExitSDK()
    {
        // The flag is set before the init check, so even a call made before init completes blocks
        // every later ExitSDK call.
        if (m_isCallExit)
            return;
        m_isCallExit = true;
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "ExitSDK()");
         if (!m_isSDKInit)
             return;
        CallAndrFunc("ExitSDK");
    }

    public virtual void InitSDK()
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "InitSDK()");
        // Once InitCallBack has succeeded, repeated calls stop here and Init is not run again.
        if (m_isSDKInit)
            return;
        Init();
        CallAndrFunc("InitSDK");
    }
    
    public virtual void LoginSDK()
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "base LoginSDK()");
        if (m_isSDKLogin)
            return;
        CallAndrFunc("LoginSDK");
    }

    /// <summary>
    /// Returns false without caching anything when not logged in or when the product id has no
    /// diamond shop entry; on true, the order id, the entry's product id and the amount are cached
    /// for PayCallBack and for the subclass payment request.
    /// </summary>
    public virtual bool PaySDK(MSG_S2C_PreRecharge_PB msgPreRecharge)
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "base PaySDK()");
        if (!m_isSDKLogin)
        {
            UnityEngine.Debug.LogError("请先登录");
            return false;
        }
        ConfigShopDiamond.DataEntry diamondShopItemEntry = ConfigHelper.GetShopDiamondItem(msgPreRecharge.ProductId);
        if (diamondShopItemEntry == null)
        {
            UnityEngine.Debug.LogError("PaySDK() Error.  ProductCfg == null");
            return false;
        }
        m_preOrderId = msgPreRecharge.CPOrderID;
        // The cached product id comes from the config entry, not directly from the server message.
        m_productId = diamondShopItemEntry.mb_vProductID;
        m_money = msgPreRecharge.Amount;
        return true;
    }

    public virtual void SwitchAccountSDK()
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "SwitchAccountSDK()");
        if (m_isSDKLogin)
            return;
        CallAndrFunc("SwitchAccountSDK");
    }
    
    ///  注册 Andr Callback
    protected virtual void InitAndrCallback()
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "InitAndrCallback()");
        // 初始化回调。
        RegisterAndrCallback("InitCallBack", InitCallBack);

        // 登录回调。
        RegisterAndrCallback("LoginCallBack", LoginCallBack);

        // 购买结果回调。
        RegisterAndrCallback("PayCallBack", PayCallBack);

        // 注销账户结果回调。
        RegisterAndrCallback("LogoutCallBack", LogoutCallBack);
		// These keys must match the "callFunc" value the platform sends; RegisterAndrCallback
		// refuses a name registered twice and logs an error.
		RegisterAndrCallback("ExitGameCallBack", ExitGameCallBack);
       
        RegisterAndrCallback("CloseRechargeAlert", CloseRechargeAlert);
    }

    // 注册一个 event。  运营商反射调用
    protected void RegisterAndrCallback(string key, Action<JsonData> func)
    {
        if (mAndrCallback_dic == null)
            mAndrCallback_dic = new Dictionary<string, System.Action<JsonData>>();
        // A duplicate key is logged and ignored, so the first handler registered for that key
        // stays in place.
        if (mAndrCallback_dic.ContainsKey(key))
        {
            Debug.LogError(TAG + " 重复注册事件不允许 RegisterAndrCallback key:" + key);
            return;
        }
        mAndrCallback_dic.Add(key, func);
    }

    /// <summary>
    /// 收到SDK的回调消息.
    /// </summary>
    /// <param name="jsonStr">调用结果回调的字符串数据</param>
    public virtual void OnRecvAndrCall(string jsonStr)
    {
        // Example: {"callFunc":"PayCallBack","isSuccess":true} is routed to PayCallBack with the
        // whole parsed object, so each handler reads its own keys from the same JsonData.
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        // 回调函数的名称是必须有的，其它键值对使用什么格式由各研发运营商自定。
        string call = (string)jsonData["callFunc"];
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + call + "()");
        // 查找运营商回调API
        if (!mAndrCallback_dic.ContainsKey(call))
        {
            // An unknown name is logged and dropped; no handler runs.
            UnityEngine.Debug.LogError("OnRecvAndrCall(), not found the function: " + call);
            return;
        }
        // 调用运营商回调API
        mAndrCallback_dic[call](jsonData);
    }

    // ============================== 回调部分 ==============================
    /// <summary>
    /// 初始化回调。如果初始化失败，则返回失败结果。
    /// 成功时，标记初始化完成并调用登录接口。
    /// </summary>
    /// <returns>json: 成功时：{"isSuccess" : true}。失败时，{"isSuccess" : false, "retInfo" : "失败原因"}</returns>
    public virtual void InitCallBack(JsonData jsonData)
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "InitCallBack()");
		
        // isSuccess is read directly; retInfo is optional and defaults to an empty string.
        bool isSuccess = (bool)jsonData["isSuccess"];
        string retInfo = jsonData.ContainsKey("retInfo") ? (string)jsonData["retInfo"] : string.Empty;

        if (!isSuccess)
        {
            UnityEngine.Debug.LogError(TAG + " Init failed. info:" + retInfo);
            return;
        }

        // Login starts only after init is marked done, which keeps the InitSDK-then-LoginSDK
        // order.
        m_isSDKInit = true;

        // 调用登录接口
        LoginSDK();
    }

    public virtual void LoginCallBack(JsonData jsonData)
    {
        if (m_isShowLog)
            UnityEngine.Debug.Log(TAG + "LoginCallBack()");
        bool isSuccess = (bool)jsonData["isSuccess"];
        string retInfo = (string)jsonData["retInfo"];

        if (!isSuccess)
        {
            UnityEngine.Debug.LogError( TAG + " Login failed. info:" + retInfo);
            string content = LangLocalize.Get("登录失败");
            GUICommonManager.Instance.ShowGameDialog(content, GUIHelper.GameDialogType.GDT_TIP);
            return;
        }

        // These keys are read only on success; m_userId later goes into the collection data as
        // userId.
        m_userId = (string)jsonData["userid"];
        m_userName = (string)jsonData["username"];
        m_isSDKLogin = true;
    }

    public virtual void LoginSDKRespose(string jsonStr)
    {

    }

    /// <summary>
    /// 购买结果回调。只有成功才做处理，失败只给玩家提示信息
    /// </summary>
    /// <returns>json: {"isSuccess" : true}。失败时，{"isSuccess" : false, "retInfo" : "失败原因"}</returns>
    public virtual void PayCallBack(JsonData jsonData)
    {
        bool isSuccess = (bool)jsonData["isSuccess"];

        string retInfo = jsonData.ContainsKey("retInfo") ? (string)jsonData["retInfo"] : string.Empty;
        if (!isSuccess)
        {
            UnityEngine.Debug.LogError(TAG + " SDK Pay failed. info:" + retInfo);
            string content = LangLocalize.Get("充值失败，提示:") + retInfo;
            GUICommonManager.Instance.ShowGameDialog(content, GUIHelper.GameDialogType.GDT_TIP);
            return;
        }

        // Both cached values must still be present from PaySDK; otherwise the success report is
        // ignored and nothing is passed on.
        if (string.IsNullOrEmpty(m_preOrderId))
        {
            Debug.LogError("客户端缓存的 m_preOrderId 为空, 拒绝处理.");
            return;
        }

        if (string.IsNullOrEmpty(m_productId))
        {
            Debug.LogError("客户端缓存的 productId 为空, 拒绝处理.");
            return;
        }

        // Order matters: the subclass handler and CollectPay both read m_preOrderId, m_productId
        // and m_money, so they run before the cache is cleared below.
        PayCallBackHandle(jsonData);       
        
        CollectPay();   //数据采集支付信息

        // Clearing the cache means a second success report for the same order stops at the
        // empty-id check.
        m_preOrderId = string.Empty;
        m_productId = string.Empty;
        m_money = 0;
        
    }

    public virtual void PayCallBackHandle(JsonData jsonData)
    {
    }

    /// <summary>
    /// 注销账户结果回调。只有成功才做处理，失败只给玩家提示信息
    /// </summary>
    /// <returns>json: {"isSuccess" : true}。失败时，{"isSuccess" : false, "retInfo" : "失败原因"}</returns>
    public virtual void LogoutCallBack(JsonData jsonData)
    {
        bool isSuccess = (bool)jsonData["isSuccess"];
        string retInfo = jsonData.ContainsKey("retInfo") ? (string)jsonData["retInfo"] : string.Empty;

        if (!isSuccess)
        {
            UnityEngine.Debug.LogError(TAG + " SDK Logout failed. info:" + retInfo);
            string content = LangLocalize.Get("注销失败，提示:") + retInfo;
            GUICommonManager.Instance.ShowGameDialog(content, GUIHelper.GameDialogType.GDT_TIP);
            return;
        }

        // Resetting these makes PaySDK refuse until the next successful login.
        m_userId = "0";
        m_userName = string.Empty;
        m_isSDKLogin = false;
        // 回到框架登录界面
        ControlCenter.Instance.ExitGame();
    }
    public virtual void ExitGameCallBack(JsonData jsonData)
    {
        bool isSuccess = (bool)jsonData["isSuccess"];
        string retInfo = jsonData.ContainsKey("retInfo") ? (string)jsonData["retInfo"] : string.Empty;

        if (!isSuccess)
        {
            UnityEngine.Debug.LogError(TAG + " SDK ExitGame failed. info:" + retInfo);
            string content = LangLocalize.Get("退出游戏失败，提示:") + retInfo;
            GUICommonManager.Instance.ShowGameDialog(content, GUIHelper.GameDialogType.GDT_TIP);
            return;
        }
        //客户端退出游戏
        Dispose();
        // Dispose runs first and drops every registered handler; then init is marked undone before
        // the application is asked to quit.
        m_isSDKInit = false;
        Application.Quit();
    }

    public virtual void CloseRechargeAlert(JsonData jsonData)
    {
        // Closing the recharge prompt ends the recharge flow, whatever the payment outcome was.
        RechargeManager.Instance.FinishRecharge();
    }

    #region 获取渠道信息 ***************************
    /// <summary>
    /// 获取当前渠道信息
    /// </summary>
    /// <returns></returns>
    public string GetCurChannelId()
    {
        // Returns the channel name, which a subclass may overwrite after login, not m_curSDKID.
        return m_curSDK;
    }
    #endregion

    /// <summary>
    /// 数据采集统一接口
    /// </summary>
    protected string CollectCommon()
    {
        //客户端确定时不变的一些数据
        string serverId = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID.ToString();
        string serverName = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.Name;
        string roleId = ControlCenter.Instance.mb_vPlayer.UID.ToString();
        string roleName = ControlCenter.Instance.mb_vPlayer.CharName;
        uint roleLv = ControlCenter.Instance.mb_vPlayer.Level;
        int vipLev = 1;
        int roleBalance = (int)ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY);
        string partyName = string.Empty;
        // partyName stays empty when the player has no clan asset.
        ST_ClanDetailInfo_PB clanInfo = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
        if (clanInfo != null)
        {
            partyName = clanInfo.CommonInfo.Name;
        }
        string roleCreateTime = ControlCenter.Instance.mb_vPlayer.CreateTime.ToString();

        // The order fields come from the cache that PaySDK fills, so outside a payment orderNumber
        // is empty and money is 0.
        string roleLvupTime = m_lastLvUpTime;
        int amount = 1;//支付类型
        string orderNumber = m_preOrderId;
        string roleGrade = ControlCenter.Instance.mb_vPlayer.Level.ToString();
        string productDesc = "no desc.";
        
        JsonData param_jd = new JsonData();
        param_jd["serverId"] = serverId;
        param_jd["serverName"] = serverName;
        param_jd["roleId"] = roleId;
        param_jd["roleName"] = roleName;
        // The unsigned level is cast to long before it is stored in JsonData.
        param_jd["roleLv"] = (long)roleLv;
        param_jd["vipLv"] = vipLev;
        param_jd["roleBalance"] = roleBalance;
        param_jd["partyName"] = partyName;
        param_jd["roleCreateTime"] = roleCreateTime; // 角色创建时间
        param_jd["roleLvupTime"] = roleLvupTime;// 等级提升时间
        param_jd["amount"] = amount;
        param_jd["orderNumber"] = orderNumber;
        param_jd["roleGrade"] = roleGrade;
        param_jd["productDesc"] = productDesc;

        param_jd["money"] = m_money;
        param_jd["userId"] = m_userId;
        
        // The result is a flat JSON object string, which the subclass Collect methods pass to the
        // platform.
        string strJson = param_jd.ToJson();

        return strJson;
    }

    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public virtual void CollectCreateRole()
    {

    }

    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public virtual void CollectEnterGame()
    {

    }

    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public virtual void CollectRoleLvUp()
    {

    }
    /// <summary>
    /// 数据采集 接口
    /// </summary>
    public virtual void CollectPay()
    {

    }

    /// <summary>
    /// 社区相关, 分享
    /// </summary>
    public virtual void FacebookShare()
    {

    }

    /// <summary>
    /// 社区相关,分享奖励
    /// </summary>
    public virtual void FacebookShareAward()
    {

    }

    /// <summary>
    /// 社区相关,邀请
    /// </summary>
    public virtual void FacebookInvite()
    {

    }

    /// <summary>
    /// 社区相关,邀请奖励
    /// </summary>
    public virtual void FacebookInviteAward()
    {

    }
}
