/*
 * Shows one clan friendly battle as a record row and opens its replay or result info. Refresh
 * handles only battle events: player one comes from the source uid and player two from the first
 * target uid. Both sides are shown with the player's own clan name and flag, and Refresh starts
 * the same ten-second age counter as the chat rows. The watch and info handlers look the record up
 * locally by the stored record id. When it is absent, they request it after noting on a static
 * field which action asked.
 */
using System.Collections;
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using static AssetHelper;

public class GUIClanScrollingFBRecord : GUIBase
{
	/// <summary>
	/// 玩家1名字
	/// </summary>
	public UILabel mb_vPlayer1NameLbl;
	/// <summary>
	/// 公会1名字
	/// </summary>
	public UILabel mb_vClan1NameLbl;
	/// <summary>
	/// 公会1图标
	/// </summary>
	public UISprite mb_vClan1Icon;
	
	/// <summary>
	/// 玩家2名字
	/// </summary>
	public UILabel mb_vPlayer2NameLbl;
	/// <summary>
	/// 公会2名字
	/// </summary>
	public UILabel mb_vClan2NameLbl;
	/// <summary>
	/// 公会2图标
	/// </summary>
	public UISprite mb_vClan2Icon;
	
	/// <summary>
	/// 观看次数
	/// </summary>
	public UILabel mb_vWatchTimeLbl;

	/// <summary>
	/// 时间lbl
	/// </summary>
	public UILabel mb_vTimeLbl;
	
	/// <summary>
	/// 玩家1按钮
	/// </summary>
	public UIButton mb_vNameBtnP1;
	/// <summary>
	/// 玩家2按钮
	/// </summary>
	public UIButton mb_vNameBtnP2;
	
	/// <summary>
	/// 战斗资源
	/// </summary>
	private ClanAsset.BattleEventAsset mb_vBattleEventAsset;
	
	/// <summary>
	/// 公会事件
	/// </summary>
	private ST_ClanEventEntry_PB mb_vClanEventEntry;
	
	/// <summary>
	/// 是否需要更新时间，这个时间将直接和界面显示挂购
	/// </summary>
	bool mb_vIsUpdateTime = false;
	/// <summary>
	/// 时间戳
	/// </summary>
	int mb_vTimeStamp;
	/// <summary>
	/// 正在运行的计时协程
	/// </summary>
	IEnumerator mb_vWatchTimeRoutine;
	
	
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
		
		// Both name buttons are cleared up front, so a player who cannot be found, or an event
		// with no target, leaves that button without a handler.
		mb_vNameBtnP1.onClick.Clear();
		mb_vNameBtnP2.onClick.Clear();
		
		ST_ClanMemberEntry_PB member = GUIClanManager.Instance.GetMemberFromMemberList(vClanEventEntry.SourceUID);
		if(member == null)
		{
			mb_vPlayer1NameLbl.text = "";
		}
		else if(member.UID == ControlCenter.Instance.mb_vPlayer.UID)
		{
			// The player's own uid shows the shared YOU_STRING instead of a name; an unknown
			// sender shows an empty name.
			mb_vPlayer1NameLbl.text = GUIHelper.YOU_STRING;
		}
		else
		{
			mb_vPlayer1NameLbl.text = member.Name;
		}
		
		mb_vClan1NameLbl.text = vMyClanAsset.mb_vUserClanAsset.CommonInfo.Name.ToString();
		mb_vClan1Icon.spriteName = GUIClanManager.Instance.GetFlagIcon(vMyClanAsset.mb_vUserClanAsset.CommonInfo.Tag);
		
		EventDelegate showPlayerProfileDele = new EventDelegate(this,"ShowPlayerProfile");
		showPlayerProfileDele.parameters[0] = new EventDelegate.Parameter(member);
		if(member != null)
		{
			mb_vNameBtnP1.onClick.Add(showPlayerProfileDele);
		}
		
		// With no target uid the method returns here. The second player's labels keep the values
		// from a previous Refresh, and RefreshTime is skipped, so the age label keeps its old
		// counter.
		if(vClanEventEntry.TargetUIDList.Count <= 0)
		{
			return;
		}
		int uid2 = vClanEventEntry.TargetUIDList[0];
		ST_ClanMemberEntry_PB member2 = GUIClanManager.Instance.GetMemberFromMemberList(uid2);
		
		if(member2 == null)
		{
			mb_vPlayer2NameLbl.text = "";
		}
		else if(member2.UID == ControlCenter.Instance.mb_vPlayer.UID)
		{
			mb_vPlayer2NameLbl.text = GUIHelper.YOU_STRING;
		}
		else
		{
			mb_vPlayer2NameLbl.text = member2.Name;
		}
		// The second side also shows the player's own clan name and flag tag, not ones read from
		// the target.
		mb_vClan2NameLbl.text = vMyClanAsset.mb_vUserClanAsset.CommonInfo.Name.ToString();
		mb_vClan2Icon.spriteName = GUIClanManager.Instance.GetFlagIcon(vMyClanAsset.mb_vUserClanAsset.CommonInfo.Tag);
		
		EventDelegate showPlayerProfileDele2 = new EventDelegate(this,"ShowPlayerProfile");
		showPlayerProfileDele2.parameters[0] = new EventDelegate.Parameter(member2);
		if(member2 != null)
		{
			mb_vNameBtnP2.onClick.Add(showPlayerProfileDele2);
		}
		
		RefreshTime(vClanEventEntry.TimeStamp);
	}
	
	
	/// <summary>
	/// 刷新时间
	/// </summary>
	private void RefreshTime(int timeStamp)
	{
		mb_vTimeStamp = timeStamp; // the session already made the event time an age
		// Only one counter runs per row; a second would add another ten every cycle.
		if (mb_vWatchTimeRoutine != null)
		{
			StopCoroutine (mb_vWatchTimeRoutine);
		}
		mb_vWatchTimeRoutine = WatchTimeCount();
		StartCoroutine (mb_vWatchTimeRoutine);
	}

	
	void Update()
	{
		UpdateTimeUI ();
	}

	public void UpdateTimeUI()
	{
		// The label is rewritten at most once per ten-second cycle, on the first frame after the
		// coroutine raises the flag.
		if (mb_vIsUpdateTime) {
			mb_vTimeLbl.text = ToolKitBaseTimeManager.Instance.GetPassTimeDesc(mb_vTimeStamp);
			mb_vIsUpdateTime = false;
		}
	}
	
	IEnumerator WatchTimeCount() {
		while (true) {
			mb_vIsUpdateTime = true;
			yield return new WaitForSeconds (10);
			mb_vTimeStamp+=10;
		}
	}

	/// <summary>
	/// 观看战报
	/// </summary>
	public void OnWatchBtnClick()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
		//如果本地没有的话，重新请求
		BattleManager.Instance.ResultMode = BattleManager.BattleResultMode.BRM_CLANFRIENDLY;
		// The result mode is set before the lookup, so it holds for both a local replay and a
		// requested one.
		ST_Record_PB vST_Record_PB = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.FindRecord(mb_vBattleEventAsset.mb_iRecordId);
		if(vST_Record_PB == null)
		{
			// Marks the pending request as a replay; OnBattleInfoClick marks it ShowInfo instead,
			// and both then call RequestClanFriendBattleRecord.
			GUIClanManager.mb_vCurFBRecordType = GUIClanManager.FBRecordType.Replay;
			ToolKitNWHelper.Instance.RequestClanFriendBattleRecord(mb_vBattleEventAsset.mb_iRecordId);
		}
		else
		{
			GUIClanManager.Instance.ReplayFriendBattle(vST_Record_PB);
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
	
	/// <summary>
	/// 查看战斗信息
	/// </summary>
	public void OnBattleInfoClick()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
		//如果本地没有的话，重新请求
		ST_Record_PB vST_Record_PB = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.FindRecord(mb_vBattleEventAsset.mb_iRecordId);
		// This is the same local lookup as OnWatchBtnClick, but a found record goes to
		// ShowFBResultInfo and the result mode is left as it was.
		if(vST_Record_PB == null)
		{
			GUIClanManager.mb_vCurFBRecordType = GUIClanManager.FBRecordType.ShowInfo;
			ToolKitNWHelper.Instance.RequestClanFriendBattleRecord(mb_vBattleEventAsset.mb_iRecordId);
		}
		else
		{
			GUIClanManager.Instance.ShowFBResultInfo(vST_Record_PB);
		}
	}
}
