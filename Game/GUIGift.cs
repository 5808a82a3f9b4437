/*
 * Gift-code redemption panel: Show clears the input box and the tip, OnExchangeClick sends the
 * typed text to ToolKitNWHelper.RequestGiftList, and SetTips shows a message with a fade.
 */
using UnityEngine;

public class GUIGift : GUIBase {
	public UIInput mb_vInput;
	public UILabel mb_vTips;
	public TweenAlpha mb_vTipsTweenAlpha;

	#region events

	public override void Show()
	{
		base.Show();
		mb_vInput.value = string.Empty;
		mb_vTips.text = string.Empty;
		mb_vTipsTweenAlpha.ResetToBeginning();
	}
	#endregion

	public void SetTips( string sText )
	{
		mb_vTips.text = sText;
		// Resetting first makes the fade replay from its start even if an earlier tip is still
		// animating.
		mb_vTipsTweenAlpha.ResetToBeginning();
		mb_vTipsTweenAlpha.PlayForward();
	}
	#region UI callback

	public void OnExchangeClick()
	{
		// The text is passed on exactly as typed, empty included; nothing is checked here.
		string sTicket = mb_vInput.value;
		ToolKitNWHelper.Instance.RequestGiftList( sTicket );
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1, 1 );
	}

	public void OnCloseClick()
	{
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1, 1 );
		Hide();
	}
	#endregion
}
