/*
 * Shows one clan battle event row and can start the friendly battle it offers. Refresh ignores
 * every type except battle events. For those it stores the entry and its decoded battle asset,
 * fills the sender's name and honor, and sets the play button from the asset's record id.
 * OnPlayBtnClick reads that stored state, so it depends on Refresh having run.
 */
using Protocol;
using UnityEngine;
using static AssetHelper;

public class GUIClanScrollingFB : GUIBase
{
	/// <summary>
	/// 名字
	/// </summary>
	public UILabel mb_vNameLbl;
	
	/// <summary>
	/// 称号
	/// </summary>
	public UILabel mb_vHonorLbl;
	
	/// <summary>
	/// 效果描述
	/// </summary>
	public UILabel mb_vDescLbl;
	
	/// <summary>
	/// 战斗按钮
	/// </summary>
	public UIButton mb_vPlayBtn;
	
	/// <summary>
	/// 战斗label
	/// </summary>
	public UILabel mb_vPlayLbl;
	
	/// <summary>
	/// 玩家信息按钮
	/// </summary>
	public UIButton mb_vNameBtn;
	
	/// <summary>
	/// 提示lbl
	/// </summary>
	public UILabel mb_vHintLbl;
	
	/// <summary>
	/// 战斗资源
	/// </summary>
	private ClanAsset.BattleEventAsset mb_vBattleEventAsset;
	
	/// <summary>
	/// 公会事件
	/// </summary>
	private ST_ClanEventEntry_PB mb_vClanEventEntry;
	
	
	/// <summary>
	/// 刷新
	/// </summary>
	public void Refresh(GUIClanManager.ClanEventType type , ST_ClanEventEntry_PB vClanEventEntry)
	{
		if(type != GUIClanManager.ClanEventType.CLAN_EVENT_CLAN_BATTLE)
		{
			return;
		}
		
		mb_vClanEventEntry = vClanEventEntry;
		ClanAsset vMyClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
		ClanAsset.BattleEventAsset vBattleEventAsset = vMyClanAsset.GetBattleEventFromPara(vClanEventEntry.Para);

		mb_vBattleEventAsset = vBattleEventAsset;
		
		//根据sourceuid找到代表玩家的编号
		ST_ClanMemberEntry_PB member = GUIClanManager.Instance.GetMemberFromMemberList(vClanEventEntry.SourceUID);
		
		// A sender missing from the member list gives empty name and honor labels. The delegate
		// below is built but not attached, so the name button does nothing.
		mb_vNameLbl.text = member != null ? member.Name : string.Empty;
		mb_vHonorLbl.text = member != null ? member.Honor.ToString() : string.Empty;
		mb_vDescLbl.text = vBattleEventAsset.mb_sTip;
		
		mb_vNameBtn.onClick.Clear();
		EventDelegate showPlayerProfileDele = new EventDelegate(this,"ShowPlayerProfile");
		showPlayerProfileDele.parameters[0] = new EventDelegate.Parameter(member);
		if(member != null)
		{
			mb_vNameBtn.onClick.Add(showPlayerProfileDele);
		}
		// A record id of -1 means the battle can be opened, and 0 means it is in progress. Any
		// other value leaves the button, its label and the hint as a previous Refresh set them.
		if(vBattleEventAsset.mb_iRecordId == -1)
		{
			//可以开启
			mb_vPlayBtn.enabled = true;
			mb_vPlayLbl.text = LangLocalize.Get("友谊战");
		}
		else if(vBattleEventAsset.mb_iRecordId == 0)
		{
			//战斗中
			mb_vPlayBtn.enabled = false;
			mb_vPlayLbl.text = LangLocalize.Get("战斗中");
			mb_vHintLbl.text = LangLocalize.Get("两军激战中") + "...";
		}
			
	}
	
	/// <summary>
	/// 开启战斗
	/// </summary>
	public void OnPlayBtnClick()
	{
		// The record id is checked again on click, so a row whose battle is in progress sends
		// nothing. Starting a battle sets the friendly result mode and raises GUIClanManager's
		// processing flag.
		if(mb_vBattleEventAsset.mb_iRecordId == -1)
		{
			ToolKitNWHelper.Instance.RequestBeginClanBattle(mb_vClanEventEntry.EventID);
			ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
            BattleManager.Instance.ResultMode = BattleManager.BattleResultMode.BRM_CLANFRIENDLY;
			
			GUIClanManager.Instance.mb_vFrendlyBattleProcessing = true;
		}
	}
	
	public void ShowPlayerProfile(ST_ClanMemberEntry_PB vClanMember)
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
		ToolKitNWHelper.Instance.RequestPlayerProfile(vClanMember.UID);
		if(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserHaveClanAsset)
		{
			GUIProfileManager.Instance.ShowWithClanOperation(vClanMember);
		}
		else
		{
    		GUIProfileManager.Instance.Show();
		}
	}
}
