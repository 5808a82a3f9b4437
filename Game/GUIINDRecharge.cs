/*
 * Runs a phone-payment flow in two views. The player first types a phone number, which is posted
 * with the order data to the payment server. The panel then shows a keyword and SMS code for the
 * player to send. Init stores the order and opens the InputNum view. OnClickSendPhoneNum validates
 * the number and starts two coroutines: GetingSMS animates a waiting text and GetSMSCode makes the
 * request. They share the mb_bGotSMS flag: the animation loops until GetSMSCode sets it, and each
 * error or exception path calls StopAllCoroutines to end the animation instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GUIINDRecharge : GUIBase {
	public enum GUIType
	{
		InputNum = 1,
		ShowSMSCode
	}

	public UIInput mb_vInput;
	public UILabel mb_vTips;
	public UILabel mb_vInputTip;
	public UILabel mb_vSMSCode;
	public UILabel mb_vGettingTips;
	public TweenScale mb_vTipsScale;
	public GameObject mb_vSendBtn;
	public GameObject mb_vCloseBtn;

	private GUIType mb_eType;
	private string mb_sPhoneNum;
	private string mb_sOrderId;
	private int mb_iAmount;
	private string mb_sItem;
	private bool mb_bGotSMS;
	private readonly string mb_sSecretToken = "YOUR_SECRET_TOKEN";
	/// <summary>
	/// Built when the component is created, so GameSetting.Instance must already be usable at that
	/// point.
	/// </summary>
	private readonly string mb_sCallbackUrl = "http://" + GameSetting.Instance.IndPayServer + "/channel/ind/callback";
	private readonly string mb_sMerchant = "Sample Studio Inc.";

	#region event

	/// <summary>
	/// Sets the order fields that GetSMSCode later posts, then shows the panel and lets Refresh
	/// pick the view from eType.
	/// </summary>
	public void Init( GUIType eType, string sOrderID, int iAmount, string sItem )
	{
		mb_eType = eType;
		mb_sOrderId = sOrderID;
		mb_iAmount = iAmount;
		mb_sItem = sItem;
		Show();
		Refresh();
	}
	#endregion

	private void Refresh()
	{
		switch( mb_eType )
		{
		case GUIType.InputNum:
			mb_vInputTip.gameObject.SetActive( true );
			mb_vInput.gameObject.SetActive( true );
			mb_vTips.gameObject.SetActive( false );
			mb_vSMSCode.gameObject.SetActive( false );
			mb_vGettingTips.gameObject.SetActive( false );
			mb_vSendBtn.SetActive( true );
			mb_vCloseBtn.SetActive( true );
			// Clearing the input and the flag lets the panel be reused for a new order.
			mb_vInput.value = string.Empty;
			mb_bGotSMS = false;
			break;
		case GUIType.ShowSMSCode:
			mb_vInputTip.gameObject.SetActive( false );
			mb_vInput.gameObject.SetActive( false );
			mb_vTips.gameObject.SetActive( true );
			mb_vSMSCode.gameObject.SetActive( true );
			mb_vGettingTips.gameObject.SetActive( false );
			// The send button is not turned back on here, so in this view only the close button
			// remains.
			mb_vTips.text = LangLocalize.Get("请发送验证码至99433");
			mb_vTipsScale.ResetToBeginning();
			mb_vTipsScale.PlayForward();
			break;
		}
	}

	#region UI callback

	public void OnClickSendPhoneNum()
	{
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1, 1 );
		// Accepts 10 to 16 characters inclusive: a 12-digit number passes, while a 9-digit one
		// shows the warning. The characters themselves are not checked for digits.
		if( mb_vInput.value.Length >= 10 && mb_vInput.value.Length <= 16 )
		{
			mb_sPhoneNum = mb_vInput.value;
			mb_vSendBtn.SetActive( false );
			// Hiding close while waiting keeps the panel up until GetSMSCode succeeds or fails,
			// and both outcomes turn it back on.
			mb_vCloseBtn.SetActive( false );
			mb_vInputTip.gameObject.SetActive( false );
			mb_vInput.gameObject.SetActive( false );
			mb_vTips.gameObject.SetActive( false );
			mb_vGettingTips.gameObject.SetActive( true );
			StartCoroutine( GetingSMS() );
			StartCoroutine( GetSMSCode() );
		}
		else
		{
			mb_vTips.text = LangLocalize.Get("请输入有效的电话号码!");
			mb_vTips.gameObject.SetActive( true );
			mb_vTipsScale.ResetToBeginning();
			mb_vTipsScale.PlayForward();
		}
	}
	#endregion

	private IEnumerator GetSMSCode()
	{
		string sUrl = "http://" + GameSetting.Instance.IndPayServer + "/api/generate"; 
		WWWForm formData = new WWWForm();
		Debug.Log( mb_sPhoneNum + "," + mb_sOrderId + "," + mb_iAmount + "," + mb_sItem );
		formData.AddField("phone_number", mb_sPhoneNum);
		formData.AddField("trx_id", mb_sOrderId);
		formData.AddField("amount", mb_iAmount);
		formData.AddField("item", mb_sItem);
		formData.AddField("secret_token", mb_sSecretToken);
		formData.AddField("callback_url", mb_sCallbackUrl);
		formData.AddField("merchant", mb_sMerchant);

		WWW vSendPhoneNumPath = new WWW( sUrl, formData );
		yield return vSendPhoneNumPath;

		// On a transport error the dots coroutine is still looping because mb_bGotSMS is false, so
		// StopAllCoroutines halts it before the failure message replaces its text.
		if (!vSendPhoneNumPath.isDone || !string.IsNullOrEmpty(vSendPhoneNumPath.error))
		{
			ToolKitBaseDebugManager.LogError( "SendPhoneNum Error:" + vSendPhoneNumPath.error );
			mb_vCloseBtn.SetActive( true );
			StopAllCoroutines();
			mb_vGettingTips.text = LangLocalize.Get("系统繁忙，请重试！");
			yield break;
		}
		Debug.Log( vSendPhoneNumPath.text );
		try
		{
			JsonData vJson = JsonMapper.ToObject( vSendPhoneNumPath.text );
			string sOrderID = (string)vJson["trx_id"];
			// Set once trx_id has been read, so the waiting animation ends at its next check
			// whatever result follows; a failure before this point leaves it to the catch block.
			mb_bGotSMS = true;
			// result may arrive as the string "success" or as boolean false; any other shape
			// changes nothing more on screen.
			if( vJson["result"].IsString && (string)vJson["result"] == "success" )
			{
				string keyWord = (string)vJson["keyword"];
				string smsCode = (string)vJson["sms_code"];
				string sINDOrderID = (string)vJson["t_id"];
				mb_eType = GUIType.ShowSMSCode;
				// Shown in quotes as keyword and code separated by a space, e.g. keyword PAY and
				// code 1234 become "PAY 1234".
				mb_vSMSCode.text = "\"" + keyWord + " " + smsCode + "\"";
				mb_vCloseBtn.SetActive( true );
				Refresh();
			}
			else if( vJson["result"].IsBoolean && !(bool)vJson["result"] )
			{
				string sErrorCode = (string)vJson["error_code"];
				string sErrorInfo = (string)vJson["error_info"];
				ToolKitBaseDebugManager.LogError( "Get SMS Error:" + sErrorCode + "   " + sErrorInfo );
				mb_vCloseBtn.SetActive( true );
				StopAllCoroutines();
				mb_vGettingTips.text = LangLocalize.Get("手机号有误或系统出错，请重试！");
			}
		}
		catch (System.Exception e)
		{
			ToolKitBaseDebugManager.LogError( "Get SMS Json Error:" + e.Message );
			mb_vCloseBtn.SetActive( true );
			StopAllCoroutines();
			mb_vGettingTips.text = LangLocalize.Get("系统出错，请重试！");
		}
	}

	private IEnumerator GetingSMS()
	{
		int iPointCount = 0;
		while( !mb_bGotSMS )
		{
			string sTip = LangLocalize.Get("正在获取验证码");
			iPointCount++;
			// Counts 1 to 6 and then wraps to 0, so the text gains one dot every half second and
			// restarts with no dots after six.
			iPointCount %= 7;
			for( int i = 0; i < iPointCount; i++ )
			{
				sTip += ".";
			}
			mb_vGettingTips.text = sTip;
			yield return new WaitForSeconds( 0.5f );
		}
	}
}
