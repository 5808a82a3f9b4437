/*
 * Bridges in-app payment between the game and a Java Android activity. PaySDK caches the pending
 * order, product and amount, then sends a JSON request to the activity's "Pay" method through
 * CallAndrFunc. Java answers later with a JSON string to OnRecvAndrCall, whose "callFunc" field
 * picks a handler registered by InitAndrCallback. PayCallBack checks the result against the cached
 * order, and PayCallBackHandle sends the purchase token and signature to the server; the cache is
 * cleared only after that. Handlers must be registered before any callback arrives, because the
 * handler table is created on the first registration.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using Protocol;

public class AndrGooglePlay : MonoBehaviour 
{
	// 当前平台ID
	public int m_curSDKID = 0;
	// SDK 是否是中间商
	public bool m_isMidChannel = false;
	// 是否已经调用过初始化SDK函数 取消初始化按钮可放开此字段
	public bool m_isSDKInit;
	// 是否已经调用过登录SDK函数
	public bool m_isSDKLogin;
	// 是否点击过SDK的退出按钮
	public bool m_isCallExit = false;
	// 当前SDK名称
	public string m_curSDK = string.Empty;
	// 充值时向SDK发出请求，SDK返回值ID，客户端拿着ID发起充值，充值成功拿着返回。
	public string m_preOrderId = string.Empty;
	// 充值的productId，Pay的时候传入，充值成功后取出
	public string m_productId = string.Empty;
	// SDK登录的Token
	public string m_token = string.Empty;
	// SDK登录返回的openId, channel supersdk使用到.
	public string m_openId = string.Empty;
	// SDK登录返回的userId(playerID)
	public string m_userId = "0";
	// 游戏登录角色
	public string m_userName = string.Empty;
	// 角色升级时间
	public string m_lastLvUpTime = string.Empty;
	// 充值金额
	public int m_money = 0;

	/// <summary>
	/// Prefix put in front of this class's log lines.
	/// </summary>
	protected static string TAG = "AndrGooglePlay ==>> ";
	// 错误日志前缀
	// 函数回调注册表
	private Dictionary<string, Action<JsonData>> mAndrCallback_dic = null;
	// 是否输出日志
	private bool m_isShowLog = false;
	// 预充值消息
	private MSG_S2C_PreRecharge_PB mb_vMsgPreRecharge = null;
	/// <summary>
	/// The UnityPlayer class and its current activity are looked up on the first CallAndrFunc and
	/// reused for every later call.
	/// </summary>
	private AndroidJavaClass mb_jc = null;
	private AndroidJavaObject mb_jo = null;
	
	protected void CallAndrFunc(string apiName, params object[] args)
	{
		// 安卓调用 call方式
		if (m_isShowLog)
		{
			Debug.Log(TAG + apiName + "()");
		}
		
		if (mb_jc == null)
		{
			mb_jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		}
		
		if (mb_jo == null)
		{
			mb_jo = mb_jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		
		// Invokes the Java method named apiName on the activity with the given arguments. For
		// example, CallAndrFunc("Pay", json) calls the activity's Pay method with the JSON text.
		mb_jo.Call(apiName, args);
	}
	
	// 充值 msgPreRecharge CS_PreRecharge 返回的值
	public virtual bool PaySDK(MSG_S2C_PreRecharge_PB msgPreRecharge)
	{
		if (m_isShowLog)
		{
			Debug.Log(TAG + "base PaySDK()");
		}

		// Callbacks are registered before the request goes out, so the activity's PayCallBack
		// reply has a handler to reach.
		InitAndrCallback();
		
		// The message is stored before the null check, so a null message also replaces the
		// previously stored one.
		mb_vMsgPreRecharge = msgPreRecharge;
		if (mb_vMsgPreRecharge == null)
		{
			return false;
		}
		
		// An unknown product returns false before any Java call, and the cached order fields are
		// left as they were.
		ConfigShopDiamond.DataEntry kInfo = ConfigHelper.GetShopDiamondItem (msgPreRecharge.ProductId);
		if (kInfo == null) {
			Debug.LogError ("PaySDK() Error.  ProductCfg == null, msgPreRecharge.ProductId:" + msgPreRecharge.ProductId);
			return  false;
		}
		
		// PayCallBack later checks these cached values and PayCallBackHandle sends them. The
		// product ID comes from config, not from the message.
		m_preOrderId  = msgPreRecharge.CPOrderID;
		m_productId =  kInfo.mb_vProductID;
		m_money = msgPreRecharge.Amount;
		
		m_userId = ControlCenter.Instance.mb_vPlayer.UID.ToString();
		
		JsonData jsonData = new JsonData();
		jsonData["orderId"] = m_preOrderId;
		jsonData["productId"] = m_productId;
		jsonData["userId"] = m_userId;
		// The server ID is sent as trimmed text, and userId is the player's UID as text.
		jsonData["serverId"] = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID.ToString().Trim();
		
		string jsonStr = jsonData.ToJson();
		CallAndrFunc("Pay", jsonStr);
		
		return true;
	}
	
	// 初始化代理回调
	public virtual void InitAndrCallback ()
	{
		if (m_isShowLog)
		{
			Debug.Log(TAG + "InitAndrCallback()");
		}

		// The channel ID is refreshed from the shop's current pay channel on every call, even
		// after registration has already run.
		m_curSDKID = (int)GUIShopManager.Instance.vCurPayChannelID;


		// Registration runs only once. A second pass would hit the duplicate-key check and log an
		// error for both keys.
		if (m_isSDKInit) {
			return;
		}
		
		RegisterAndrCallback("PayCallBack", PayCallBack);
		RegisterAndrCallback("CloseRechargeAlert", CloseRechargeAlert);

		m_isSDKInit = true;
	}
	
	// 注册一个安卓回调
	protected void RegisterAndrCallback(string key, Action<JsonData> func)
	{
		if (mAndrCallback_dic == null)
		{
			mAndrCallback_dic = new Dictionary<string, Action<JsonData>>();
		}
		
		// A duplicate key keeps the first handler and only logs an error.
		if (mAndrCallback_dic.ContainsKey(key))
		{
			Debug.LogError(TAG + " 重复注册事件不允许 RegisterAndrCallback key:" + key);
			return;
		}
		
		mAndrCallback_dic.Add(key, func);
	}
	
	// 处理安卓的回调
	public virtual void OnRecvAndrCall (string jsonStr)
	{
		// Expects an object whose "callFunc" string names a registered handler, e.g.
		// {"callFunc":"PayCallBack","isSuccess":true,"retInfo":"..."}. The whole object is passed
		// to that handler.
		JsonData jsonData = JsonMapper.ToObject(jsonStr);
		string retName = (string)jsonData["callFunc"];
		if (m_isShowLog)
		{
			Debug.Log(TAG + retName + "()");
		}
		
		// Unknown handler names are logged and dropped.
		if (!mAndrCallback_dic.ContainsKey(retName))
		{
			Debug.LogError("OnRecvAndrCall(), not found the function: " + retName);
			return;
		}
		
		mAndrCallback_dic[retName](jsonData);
	}

	// ************* 充值处理 ********************
	// 充值回调
	public virtual void PayCallBack (JsonData jsonData)
	{
		bool isSuccess = (bool)jsonData["isSuccess"];
		string retInfo = (string)jsonData["retInfo"];
		
		// On failure, retInfo is shown to the player and the cached order is kept. On success,
		// retInfo holds the purchase JSON.
		if (!isSuccess) {
				string title = LangLocalize.Get("充值失败，提示:") + retInfo;
				GUICommonManager.Instance.ShowGameDialog(title, GUIHelper.GameDialogType.GDT_TIP);
				return;
		}
		
		if (string.IsNullOrEmpty(m_preOrderId)) {
			Debug.LogError ("客户端缓存的 m_preOrderId 为空, 拒绝处理.");
			return;
		}
		
		if (string.IsNullOrEmpty(m_productId)) {
			Debug.LogError ("客户端缓存的 productId 为空, 拒绝处理.");
			return;
		}
		
		// 必须先调用 PayCallBackHandle 再清空 m_preOrderId  m_productId
		JsonData purchaseJson = JsonMapper.ToObject (retInfo.Trim ());
		// PayCallBackHandle reads m_preOrderId and m_productId from the fields, so they can only
		// be cleared after it returns.
		PayCallBackHandle (purchaseJson);
		
		// Once cleared, a repeated success callback for the same order is rejected by the
		// empty-order check above.
		m_preOrderId = string.Empty;
		m_productId = string.Empty;
		m_money = 0;
	}
	
	// 统一充值处理
	public virtual void PayCallBackHandle (JsonData jsonData)
	{
		// The fee comes from the configured price mb_vBuyPrice, not from the SDK's purchase data.
		ConfigShopDiamond.DataEntry kInfo = ConfigHelper.GetShopDiamondItem (m_productId);
		if (kInfo == null) {
			Debug.Log ("PayCallBackHandle() Error.  ProductCfg == null");
			return;
		}
		
		int payType = 1;
		int payFee = kInfo.mb_vBuyPrice;
		// payType is fixed at 1, and the pay time is the local clock formatted as text.
		string payTime = DateTime.Now.ToString ("yyyyMMddhhmmss");
		
		int resultCode = (int)jsonData ["resultCode"];
		string value = (string)jsonData ["purchaseToken"];
		string signature = (string)jsonData ["dataSignature"];
		
		// In the argument list, the signature comes before the purchase token.
		ToolKitNWHelper.Instance.RequestSDKRecharge (m_preOrderId, m_curSDKID, payType, payFee, payTime, m_productId, signature, value);
	}
		
	// 关闭充值界面回调
	public virtual void CloseRechargeAlert (JsonData jsonData)
	{
		// When Java reports that the recharge window closed, the recharge flow is finished in
		// RechargeManager.
		RechargeManager.Instance.FinishRecharge ();
	}
}
