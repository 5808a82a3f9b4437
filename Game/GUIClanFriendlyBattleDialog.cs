/*
 * Runs the clan friendly-battle challenge dialog. Show keeps the chat panel that opened it and
 * fills the input with a localized default challenge line. The battle button strips symbols from
 * the text, filters it, sends the clan battle request and notifies the calling chat panel. It then
 * sets the clan-friendly result mode and the manager's in-progress flag before hiding.
 */
using UnityEngine;

/// <summary>
/// 联盟挑战功能
/// </summary>
public class GUIClanFriendlyBattleDialog : GUIBase {
	/// <summary>
	/// 文本输入
	/// </summary>
	public UIInput mb_vInput;
	
	/// <summary>
	/// 注释显示
	/// </summary>
	public GameObject mb_vHint;
	
	private GUIClanJoinedChat mb_vCaller;
	
	/// <summary>
	/// 显示面板
	/// </summary>
	public void Show(GUIClanJoinedChat  vCaller){
		
		// mb_vCaller is assigned only here, and the battle button calls into it, so the dialog
		// must be opened through this overload.
		mb_vCaller = vCaller;
		base.Show();
		Refresh();	
	}
	
	public void Refresh(){

		mb_vInput.value = LangLocalize.Get("可否与我一战！");
	
	}
	
	/// <summary>
	/// 挑战按钮
	/// </summary>
	public void OnBattleBtnClick(){
		
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
		
		//Set Message
		string vStr = NGUIText.StripSymbols(mb_vInput.value);
		GameControllerHelper.ProcessllegalStr(ref vStr);
		
		ToolKitNWHelper.Instance.RequestClanBattle(vStr);
		mb_vCaller.ProcessFriendlyBattle();
		
		BattleManager.Instance.ResultMode = BattleManager.BattleResultMode.BRM_CLANFRIENDLY;
		GUIClanManager.Instance.mb_vFrendlyBattleProcessing = true;
		
		Hide();
	}
	
	/// <summary>
	/// 取消按钮
	/// </summary>
	public void OnCancelBtnClick(){
		
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f);

		Hide();
	}
	
	/// <summary>
	/// 消息信息
	/// </summary>
	public void OnInfoBtnClick(){
		
	}
}
