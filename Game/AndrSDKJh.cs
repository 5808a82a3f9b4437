/*
 * Adapts the Android SDK bridge for the "jh" channel, ID 29, marked as a mid channel. PaySDK lets
 * the base call succeed first, then sends a fuller pay request with role, server and product
 * details. LoginSDKRespose takes the token and user ID from the SDK's login JSON and echoes them
 * back to Java together with the server ID. The Collect methods pass CollectCommon's JSON to Java
 * on role creation, game entry, level-up and payment.
 */
using UnityEngine;
using LitJson;
using Protocol;

public class AndrSDKJh : AndrSDK 
{
	protected override void Init()
	{
		InitAndrCallback();
		
		// These are set after InitAndrCallback returns, so these fixed values are the ones in
		// place when Init finishes.
		m_curSDK = "jh";
		m_curSDKID = 29;
		m_isMidChannel = true;
	}
	
	// 充值
	public override bool PaySDK(MSG_S2C_PreRecharge_PB msgPreRecharge)
	{
		// Stops if the base call fails. Otherwise m_preOrderId and m_productId are read below as
		// that call left them.
		if(!base.PaySDK(msgPreRecharge))
		{
			return false;
		}
		
		// Looked up again only to get the product title.
		ConfigShopDiamond.DataEntry kInfo = ConfigHelper.GetShopDiamondItem(msgPreRecharge.ProductId);
		
		string orderId = m_preOrderId;
		string roleId = ControlCenter.Instance.mb_vPlayer.UID.ToString();
		string roleName = ControlCenter.Instance.mb_vPlayer.CharName;
		string serverId = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID.ToString();
		string productId = m_productId;
		string productName = kInfo.mb_vTitle;
		int productCount = 1;
		string payInfo = "no Info";
		int money = msgPreRecharge.Amount;
		
		// 预留充值验证服务地址
		string notifyUrl = string.Empty;
		
		JsonData ret = new JsonData();
		ret["productId"] = m_productId;
		ret["userId"] = (int)ControlCenter.Instance.mb_vPlayer.UID;
		ret["channelId"] = m_curSDKID;
		// payInfo is a JSON object turned into a string and nested as a string field, e.g.
		// "{\"productId\":\"p1\",\"userId\":123,\"channelId\":29}". Here userId is a number, while
		// roleId below is text.
		payInfo = ret.ToJson();
		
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
		
		string jsonStr = jsonData.ToJson();
		CallAndrFunc("Pay", jsonStr);
		
		return true;
	}
	
	// 登录回调
	public override void LoginCallBack (JsonData jsonData)
	{
		base.LoginCallBack(jsonData);
		
		// The base handler runs first, so these two keys override whatever it set for the token
		// and open ID.
		m_token = (string)jsonData["accessToken"];
		m_openId = (string)jsonData["userid"];
	}
	
	// 充值处理
	public override void PayCallBackHandle (JsonData jsonData)
	{
		ConfigShopDiamond.DataEntry kInfo = ConfigHelper.GetShopDiamondItem (m_productId);
		if (kInfo == null) {
			Debug.Log ("PayCallBackHandle() Error.  ProductCfg == null");
			return;
		}
		
		int payType = 1;
		int payFee = kInfo.mb_vBuyPrice;
		string payTime = System.DateTime.Now.ToString ("yyyyMMddhhmmss");
		
		// Unlike the Google Play handler, no signature or purchase token is sent, only the cached
		// order, the product and the configured price.
		ToolKitNWHelper.Instance.RequestSDKRecharge (m_preOrderId, m_curSDKID, payType, payFee, payTime, m_productId, string.Empty, string.Empty);
	}

	// 创建角色时 收集信息
	public override void CollectCreateRole()
	{
		string jsonStr = CollectCommon();
		CallAndrFunc("CollectCreateRole", jsonStr);
	}

	// 登录时 收集信息
	public override void CollectEnterGame()
	{
		string jsonStr = CollectCommon();
		CallAndrFunc("CollectEnterGame", jsonStr);
	}
	
	// 角色升级时 收集信息
	public override void CollectRoleLvUp()
	{
		string jsonStr = CollectCommon();
		CallAndrFunc("CollectRoleLvUp", jsonStr);
	}

	// 处理 SDK 登录回调
	public override void LoginSDKRespose(string jsonStr)
	{
		Debug.LogError (TAG + "LoginSDKRespose() jsonStr length:" + (jsonStr == null ? 0 : jsonStr.Length));
		JsonData jsonData = JsonMapper.ToObject (jsonStr);
		if (jsonData == null) {
			Debug.LogError (TAG + "LoginSDKRespose() Error. can't create JsonData");
			return;
		}
		
		string ret = "0";
		// A "ret" of "0" from the SDK means the login failed. The initial "0" is replaced by the
		// SDK's value before the check.
		ret = (string)jsonData ["ret"];
		if (ret == "0") {
			Debug.LogError (TAG + "LoginSDKRespose() Error, SDK Login failed");
			return;
		}
		
		// The token and user ID are read from the nested "content" object.
		m_token = (string)jsonData["content"]["access_token"];
		m_userId = (string)jsonData["content"]["user_id"];
		
		string serverId = NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID.ToString();
		JsonData ret1 = new JsonData ();
		// Replies to Java with code 0, the user ID, the token and the current server ID.
		ret1["code"] = 0;
		ret1["uid"] = m_userId;
		ret1["token"] = m_token;
		ret1["serverId"] = serverId;

		CallAndrFunc("LoginSDKRespose", ret1.ToJson ());
	}

	// 角色充值信息收集
	public override void CollectPay()
	{
		string jsonStr = CollectCommon();
		// Sends the same common payload as the other Collect methods, under its own Java method
		// name.
		CallAndrFunc("Dream9CollectPay", jsonStr);
	}
}
