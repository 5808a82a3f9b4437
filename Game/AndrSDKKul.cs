/*
 * Adapts the Android SDK bridge for the "kul" channel, ID 26, and adds Facebook share and invite.
 * Share and invite send a JSON request to Java. The answers return through two extra registered
 * handlers, which ask the server for a task reward of kind 1 for a share or kind 2 for an invite.
 * Payment uses the amount and server time reported by the SDK instead of local config and the
 * local clock.
 */
using UnityEngine;
using LitJson;
using Protocol;


public class AndrSDKKul : AndrSDK 
{
	protected override void Init()
	{
		InitAndrCallback();
		
		m_curSDK = "kul";
		m_curSDKID = 26;
	}
	
	protected override void InitAndrCallback()
	{
		base.InitAndrCallback ();
		
		// Registered after the base handlers, under the names Java puts in "callFunc".
		RegisterAndrCallback("FacebookShareCallBack", FacebookShareCallBack);
		RegisterAndrCallback("FacebookInviteCallBack", FacebookInviteCallBack);
	}
	
	public override bool PaySDK(MSG_S2C_PreRecharge_PB msgPreRecharge)
	{
		if (!base.PaySDK (msgPreRecharge)) 
		{
			return false;	
		}
		
		JsonData jsonData = new JsonData ();
		jsonData ["orderId"] = m_preOrderId;
		jsonData ["productId"] = m_productId;
		// The server ID is sent as a JSON number (long), whereas the Google Play and jh bridges
		// send it as text.
		jsonData ["serverId"] = (long)NetworkManager.Instance.mb_vAuthServerSession.mb_vServerInfo.ID;
		
		string jsonStr = jsonData.ToJson();
		CallAndrFunc("Pay", jsonStr);
		
		return true;
	}
	
	public override void LoginCallBack (JsonData jsonData)
	{
		base.LoginCallBack (jsonData);
		
		// The open ID copies m_userId as it stands after the base call.
		m_openId = m_userId.ToString ();
	}
	
	public override void PayCallBackHandle(JsonData jsonData)
	{
		// 在SDK中处理充值回调后，通知服务器
		int payType = 1;
		// The fee and pay time come from the callback's "amount" and "timeSDKServer" fields, so no
		// product config is needed here.
		int payFee = (int)jsonData ["amount"];
		string payTime = (string)jsonData ["timeSDKServer"];
		
		ToolKitNWHelper.Instance.RequestSDKRecharge(m_preOrderId, m_curSDKID, payType, payFee, payTime, m_productId, string.Empty, string.Empty);
	}
	
	public override void FacebookShare()
	{
		JsonData jsonData = new JsonData ();
		jsonData ["hello"] = " FacebookShare";
		string jsonStr = jsonData.ToJson();
		CallAndrFunc("FacebookShareSDK", jsonStr);
	}

	public override void FacebookShareAward()
	{
	}
	
	public override void FacebookInvite()
	{
		JsonData jsonData = new JsonData ();
		jsonData ["hello"] = " FacebookInvite";
		string jsonStr = jsonData.ToJson();
		CallAndrFunc("FacebookInviteSDK", jsonStr);
	}

	public override void FacebookInviteAward()
	{
	}
	
	public virtual void FacebookShareCallBack(JsonData jsonData)
	{
		bool isSuccess = (bool)jsonData ["isSuccess"];
		string retInfo = (string)jsonData ["retInfo"];
		int toUseCount = (int)jsonData ["count"];
		if (!isSuccess) 
		{
			Debug.Log (TAG + "FacebookShare not successed. retInfo:" + retInfo);
			return;
		}

		// On success, passes the SDK's count to the server with kind 1, which marks a share.
		ToolKitNWHelper.Instance.RequestFacebookTaskAsset(1, toUseCount);
	}
	
	public virtual void FacebookInviteCallBack(JsonData jsonData)
	{
		bool isSuccess = (bool)jsonData ["isSuccess"];
		string retInfo = (string)jsonData ["retInfo"];
		int toUseCount = (int)jsonData ["count"];
		
		if (!isSuccess) 
		{
			Debug.Log (TAG + "FacebookInvite not successed. retInfo:" + retInfo);
			return;
		}

		// Kind 2 marks an invite, with the count reported by the SDK.
		ToolKitNWHelper.Instance.RequestFacebookTaskAsset(2, toUseCount);
	}
}
