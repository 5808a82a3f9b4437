/*
 * Fills one row for a request to join the clan and lets officers answer it. Refresh must run
 * first: it stores the clan id and event entry that the accept and reject handlers send back
 * through RequestOpJoinClan. It also decodes the event's Para into the applicant's name, tip and
 * uid, and binds the name button to ShowPlayerProfile. Both answer buttons are enabled only for a
 * chief or vice chief.
 */
using Protocol;
using UnityEngine;
using static AssetHelper;

public class GUIClanScrollingApply : GUIBase
{
	/// <summary>
	/// 请求加入公会名字
	/// </summary>
	public UILabel mb_vNameLbl;
	
	/// <summary>
	/// 请求加入公会描述
	/// </summary>
	public UILabel mb_vDescLbl;
	
	/// <summary>
	/// 拒绝按钮
	/// </summary>
	public UIButton mb_vRejectBtn;
	
	/// <summary>
	/// 接受按钮
	/// </summary>
	public UIButton mb_vAcceptBtn;
	
	/// <summary>
	/// 玩家名字按钮
	/// </summary>
	public UIButton mb_vNameBtn;
	
	private int mb_iClanID;
	private ST_ClanEventEntry_PB mb_vClanEventEntry;
	
	/// <summary>
	/// 点击接受
	/// </summary>
	public void OnAcceptBtnClick()
	{
		// The event id comes from the entry saved by Refresh, so Refresh must have run before a
		// click; true marks acceptance.
		ToolKitNWHelper.Instance.RequestOpJoinClan(mb_iClanID,mb_vClanEventEntry.EventID,true);
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
	}
	
	/// <summary>
	/// 点击拒绝
	/// </summary>
	public void OnRejectBtnClick()
	{
		ToolKitNWHelper.Instance.RequestOpJoinClan(mb_iClanID,mb_vClanEventEntry.EventID,false);
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f, 1, null);
	}
	
	/// <summary>
	/// 刷新内容
	/// </summary>
	public void Refresh(int iClanID,ST_ClanEventEntry_PB vClanEventEntry)
	{
		mb_iClanID = iClanID;
		mb_vClanEventEntry = vClanEventEntry;
		ClanAsset vMyClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
		
		ClanAsset.RequestJoinClanEventAsset vRequestJoinClanEventAsset = vMyClanAsset.GetRequestJoinClanEventFromPara(vClanEventEntry.Para);
		
		mb_vNameLbl.text = vRequestJoinClanEventAsset.mb_sName;
		mb_vDescLbl.text = vRequestJoinClanEventAsset.mb_sTip;

		// Clearing first keeps repeated Refresh calls from stacking handlers; NGUI finds
		// ShowPlayerProfile by the name string, and parameters[0] carries the applicant uid as its
		// int argument.
		mb_vNameBtn.onClick.Clear();
		EventDelegate showPlayerProfileDele = new EventDelegate(this,"ShowPlayerProfile");
		showPlayerProfileDele.parameters[0] = new EventDelegate.Parameter(vRequestJoinClanEventAsset.mb_iUid);
		mb_vNameBtn.onClick.Add(showPlayerProfileDele);
		
		//显示按钮
		GUIClanManager.ClanTitleType myTitle = GUIClanManager.Instance.GetUserTitleInClan(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset);
		if(myTitle == GUIClanManager.ClanTitleType.CTT_CHIEF || myTitle == GUIClanManager.ClanTitleType.CTT_VICE_CHIEF)
		{
			mb_vRejectBtn.enabled = true;
			GUIHelper.SetGameObjectGray(mb_vRejectBtn.gameObject,false);
			mb_vAcceptBtn.enabled = true;
			GUIHelper.SetGameObjectGray(mb_vAcceptBtn.gameObject,false);
		}
		else
		{
			// Any other title leaves both buttons disabled and grayed, so only chiefs and vice
			// chiefs can answer.
			mb_vRejectBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vRejectBtn.gameObject,true);
			mb_vAcceptBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vAcceptBtn.gameObject,true);
		}
		
	}
	
	public void ShowPlayerProfile(int iUID)
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
		ToolKitNWHelper.Instance.RequestPlayerProfile(iUID);
    	GUIProfileManager.Instance.Show();
	}
}
