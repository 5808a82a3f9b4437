/*
 * Draws one clan chat message and keeps its age label ticking. Refresh acts only on talk events:
 * it looks up the sender among clan members, styles the row as the player's own or another
 * member's, binds the name button, shows the text and hands the event's timestamp to RefreshTime.
 * RefreshTime restarts a coroutine that raises a flag every ten seconds and adds ten to the age.
 * Update rewrites the time label only on frames where that flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using static AssetHelper;

public class GUIClanScrollingChat : GUIBase
{
	/// <summary>
	/// 名字
	/// </summary>
	public UILabel mb_vNameLbl;
	
	/// <summary>
	/// 称呼 指的是玩家在工会里的职位 队长 成员 副队长 长老
	/// </summary>
	public UILabel mb_vTitleLbl;
	
	/// <summary>
	/// 聊天内容
	/// </summary>
	public UILabel mb_vTextLbl;
	
	/// <summary>
	/// 发送时间
	/// </summary>
	public UILabel mb_vTimeLbl;
	
	/// <summary>
	/// 名字按钮
	/// </summary>
	public UIButton mb_vNameBtn;
	
	/// <summary>
	/// content
	/// </summary>
	public GameObject mb_vContext;
	
	/// <summary>
	/// 对方的背景
	/// </summary>
	public GameObject mb_vBgOther;
	
	/// <summary>
	/// 自己的背景
	/// </summary>
	public GameObject mb_vBgMine;

	/// <summary>
	/// 对方的title名字颜色
	/// </summary>
	private Color cvTitleColorOther = new Color(163.0f/255.0f, 205.0f/255.0f, 219.0f/255.0f);

	/// <summary>
	/// 自己的title名字颜色
	/// </summary>
	private Color cvTitleColorMine = new Color(63.0f/255.0f, 157.0f/255.0f, 189.0f/255.0f);

	/// <summary>
	/// 对方的时间颜色
	/// </summary>
	private Color cvTimeColorOther = new Color(67.0f/255.0f, 183.0f/255.0f, 223.0f/255.0f);
	
	/// <summary>
	/// 自己的时间颜色
	/// </summary>
	private Color cvTimeColorMine = new Color(0, 170.0f/255.0f, 225.0f/255.0f);

	/// <summary>
	/// 对方content位置
	/// </summary>
	private Vector3 cvContextPositionOther = Vector3.zero;
	
	/// <summary>
	/// 自己content位置
	/// </summary>
	private Vector3 cvContextPositionMine = new Vector3(90,0,0);
	
	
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
	/// 刷新内容
	/// </summary>
	public void Refresh(GUIClanManager.ClanEventType type , ST_ClanEventEntry_PB vClanEventEntry)
	{
		if(type == GUIClanManager.ClanEventType.CLAN_EVENT_CLAN_TALK)
		{
			ClanAsset vMyClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
			ClanAsset.TalkEventAsset vTalkEventAsset = vMyClanAsset.GetTalkEventFromPara(vClanEventEntry.Para);
			
			//根据sourceuid找到代表玩家的编号
			ST_ClanMemberEntry_PB member = GUIClanManager.Instance.GetMemberFromMemberList(vClanEventEntry.SourceUID);
			// This is cleared before the member check, so a sender missing from the member list
			// leaves the button with no handler. The name, title, colors and background then keep
			// whatever a previous Refresh set.
			mb_vNameBtn.onClick.Clear();
			if(member != null)
			{
				if(member.UID == ControlCenter.Instance.mb_vPlayer.UID)
				{
					mb_vNameLbl.text = LangLocalize.Get("您");
					// The player's own messages shift the content block 90 units right on x and
					// switch to the own-side colors and background; other members' rows sit at the
					// origin.
					mb_vContext.transform.localPosition =cvContextPositionMine;
					mb_vTitleLbl.color = cvTitleColorMine;
					mb_vTimeLbl.color = cvTimeColorMine;
					mb_vBgOther.SetActive(false);
					mb_vBgMine.SetActive(true);
				}
				else
				{
				    mb_vNameLbl.text = member.Name;
				    mb_vContext.transform.localPosition = cvContextPositionOther;
					mb_vTitleLbl.color = cvTitleColorOther;
					mb_vTimeLbl.color = cvTimeColorOther;
					mb_vBgOther.SetActive(true);
					mb_vBgMine.SetActive(false);
				}
		
				
		    	mb_vTitleLbl.text = GUIClanManager.Instance.GetTitleDesc((GUIClanManager.ClanTitleType)member.Title);
			
				EventDelegate showPlayerProfileDele = new EventDelegate(this,"ShowPlayerProfile");
		       	// The member entry itself is the argument NGUI passes to ShowPlayerProfile, which
		       	// it finds by the name string.
		       	showPlayerProfileDele.parameters[0] = new EventDelegate.Parameter(member);
		    	mb_vNameBtn.onClick.Add(showPlayerProfileDele);
			}
		    
			mb_vTextLbl.text = vTalkEventAsset.mb_sContent;
			
			RefreshTime(vClanEventEntry.TimeStamp);
		}
	}
	
	/// <summary>
	/// 刷新时间
	/// </summary>
	private void RefreshTime(int timeStamp)
	{
		mb_vTimeStamp = timeStamp; // the session already made the event time an age
		// Stopping the old routine before starting a new one keeps a single counter per row;
		// otherwise two routines would each add ten every cycle.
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
		// Label text changes only when the coroutine has set the flag. For example, an age of 120
		// shows on the next frame after Refresh, then 130 about ten seconds later.
		if (mb_vIsUpdateTime) {
			mb_vTimeLbl.text = ToolKitBaseTimeManager.Instance.GetPassTimeDesc(mb_vTimeStamp);
			mb_vIsUpdateTime = false;
		}
	}
	
	IEnumerator WatchTimeCount() {
		while (true) {
			mb_vIsUpdateTime = true;
			yield return new WaitForSeconds (10);
			// Adds ten after each wait so the stored age follows real time without needing a new
			// event.
			mb_vTimeStamp+=10;
		}
	}
	
	public void ShowPlayerProfile(ST_ClanMemberEntry_PB vClanMember)
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
		ToolKitNWHelper.Instance.RequestPlayerProfile(vClanMember.UID);
		// Players who are in a clan get the profile with clan operations for this member;
		// otherwise the plain profile opens. The profile request is sent first in both cases.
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
