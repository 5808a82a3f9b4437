/*
 * Shows a clan member's card request as a row with a progress bar and a contribute button. Refresh
 * decodes the event into the card type and the current and maximum counts, then fills the sender,
 * slider and card. NumberAndBtnRefresh then decides whether the player may contribute and whether
 * their contribution cap is used up. When it is, a one-second countdown shows the unlock time and
 * re-enables the button at zero, while a separate ten-second coroutine keeps the age label
 * current. IsCanSupport and the two view tests let callers query the row's state and position.
 */
using System.Collections;
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using static AssetHelper;


public class GUIClanScrollingRequest : GUIBase
{
	/// <summary>
	/// 玩家名字lbl
	/// </summary>
	public UILabel mb_vNameLbl;
	
	/// <summary>
	/// 玩家称呼，如 队长 副队长 挑战员
	/// </summary>
	public UILabel mb_vTitleLbl;
	
	/// <summary>
	/// 卡片信息
	/// </summary>
	public GUICardItemSimple mb_vCardItemSimple;
	
	/// <summary>
	/// 卡片数目
	/// </summary>
	public UILabel mb_vCountLbl;
	
	/// <summary>
	/// 进度条
	/// </summary>
	public UISlider mb_vSlider;
	
	/// <summary>
	/// 进度条上的文字
	/// </summary>
	public UILabel mb_vSliderValue;
	
	/// <summary>
	/// 支援按钮
	/// </summary>
	public UIButton mb_vContributeBtn;

	/// <summary>
	/// 到达最大值显示
	/// </summary>
	public GameObject mb_vReachMax;

	/// <summary>
	/// 支援时间戳
	/// </summary>
	public UILabel mb_vRecycletimespanLbl;
	
	/// <summary>
	/// 玩家信息按钮
	/// </summary>
	public UIButton mb_vNameBtn;
	
	/// <summary>
	/// 时间lbl
	/// </summary>
	public UILabel mb_vTimeLbl;
	
	/// <summary>
	/// 公会事件
	/// </summary>
	private ST_ClanEventEntry_PB mb_vClanEventEntry;
	
	/// <summary>
	/// 支持的卡片typeid
	/// </summary>
	private int mb_iCardTypeId;
	/// <summary>
	/// 当前捐献卡片数目
	/// </summary>
	private int mb_iCardCount;
	/// <summary>
	/// slider 当前值
	/// </summary>
	private int mb_iCurrentCount;
	/// <summary>
	/// slider 最大值
	/// </summary>
	private int mb_iMaxCount;
	/// <summary>
	/// 自己身上卡牌的碎片
	/// </summary>
	private int mb_iCardCurrentCount;
	/// <summary>
	/// 自己身上卡牌升级需要的碎片数量
	/// </summary>
	private int mb_iCardUpgradeNeedCount;
	
	/// <summary>
	/// 是否可以支援
	/// </summary>
	private bool mb_bCanContribute = true;

	/// <summary>
	/// uncontribute count max
	/// </summary>
	private bool mb_bReachUserMaxContributeNum = false;
	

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
	public void Refresh(ST_ClanEventEntry_PB vClanEventEntry)
	{
		mb_vClanEventEntry = vClanEventEntry;
		ClanAsset vMyClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
		ClanAsset.RequestCardEventAsset vRequestCardEventAsset = vMyClanAsset.GetRequestCardEventFromPara(vClanEventEntry.Para);
		
		//根据sourceuid找到代表玩家的编号
		ST_ClanMemberEntry_PB member = GUIClanManager.Instance.GetMemberFromMemberList(vClanEventEntry.SourceUID);
		
		if(member != null)
		{
    		mb_vNameLbl.text = member.Name;
    		mb_vTitleLbl.text = GUIClanManager.Instance.GetTitleDesc((GUIClanManager.ClanTitleType)member.Title);
		}
		else
		{
			//如果本地没有这个member，内存中会保持着上一个member，显示名字错误了
			mb_vNameLbl.text = "UnKnown";
    		mb_vTitleLbl.text = GUIClanManager.Instance.GetTitleDesc(GUIClanManager.ClanTitleType.CTT_NORMAL);
		}
		
		
		mb_vCardItemSimple.Refresh(vRequestCardEventAsset.mb_iCardTypeId);
		
		
		// For example, 3 of 10 cards gives a slider value of 0.3 and the text 3/10.
		mb_vSlider.value = ((float)vRequestCardEventAsset.mb_iCurrentCount / (float)vRequestCardEventAsset.mb_iMaxCount);
		
		mb_vSliderValue.text = vRequestCardEventAsset.mb_iCurrentCount + "/" + vRequestCardEventAsset.mb_iMaxCount;
		
		// The button is cleared even for an unknown sender, so that case leaves it with no
		// handler.
		mb_vNameBtn.onClick.Clear();
		if(member != null)
		{
			EventDelegate showPlayerProfileDele = new EventDelegate(this,"ShowPlayerProfile");
		    showPlayerProfileDele.parameters[0] = new EventDelegate.Parameter(member);
		    mb_vNameBtn.onClick.Add(showPlayerProfileDele);
		}
		
		mb_iCardTypeId = vRequestCardEventAsset.mb_iCardTypeId;
		mb_iCurrentCount = vRequestCardEventAsset.mb_iCurrentCount;
		mb_iMaxCount = vRequestCardEventAsset.mb_iMaxCount;
		
		// This must run before the check below, because it resets and then sets
		// mb_bReachUserMaxContributeNum.
		NumberAndBtnRefresh();

		//卡牌时间计时器
		if (mb_bReachUserMaxContributeNum) {
			mb_vReachMax.SetActive (true);
			mb_vContributeBtn.enabled = false;
			GUIHelper.SetGameObjectGray (mb_vContributeBtn.gameObject, true);
			// StopAllCoroutines also ends any earlier countdown and the age counter. The cleared
			// reference lets RefreshTime below start a new age counter without stopping a finished
			// one.
			StopAllCoroutines ();
			mb_vWatchTimeRoutine = null;
			// This gives the seconds left until contributing unlocks: the logged wait minus the
			// time passed since the log was refreshed locally. For example, 3600 minus 600 elapsed
			// gives 3000. At zero or below, the countdown loop is skipped and the button unlocks
			// at once.
			int timeLeft = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ContributeCardTimeStamp -
				(ToolKitBaseTimeManager.Instance.GetCurrentSec () 
				 - ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogRefreshLocalTimeStamp);
			StartCoroutine (CardContributeTimeCount (timeLeft));
		} else {
			mb_vReachMax.SetActive (false);
		}
		
		RefreshTime(vClanEventEntry.TimeStamp);
	}
	
	
	/// <summary>
	/// 刷新时间
	/// </summary>
	private void RefreshTime(int timeStamp)
	{
		mb_vTimeStamp = timeStamp; // the session already made the event time an age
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

	
	IEnumerator CardContributeTimeCount(int iTimeLeft)
	{
		// The current value is shown before it is decremented, so 3 displays 3, 2, 1 a second
		// apart before the unlock code runs.
		while (iTimeLeft > 0) {
			mb_vRecycletimespanLbl.text = ToolKitBaseHelper.GetTimeString(iTimeLeft--) + " " + LangLocalize.Get("解锁");
			yield return new WaitForSeconds(1);
		}
		
		// Unlocking re-enables the button and clears the flag without rerunning
		// NumberAndBtnRefresh.
		mb_bReachUserMaxContributeNum = false;
		mb_vReachMax.SetActive (false);
		mb_vContributeBtn.enabled = true;
		GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,false);
	}

	/// <summary>
	/// 计算显示结果
	/// </summary>
	private void NumberAndBtnRefresh()
	{
		// Both flags are reset here, and each failed check below turns mb_bCanContribute off. The
		// early returns for a missing card type or an unhandled rarity disable the button but
		// leave mb_bCanContribute as it stands.
		mb_bCanContribute = true;
		mb_bReachUserMaxContributeNum = false;
		
		ClanAsset vMyClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
		ClanAsset.RequestCardEventAsset vRequestCardEventAsset = vMyClanAsset.GetRequestCardEventFromPara(mb_vClanEventEntry.Para);
		
		Protocol.ST_CardAssetEntry_PB vST_CardAssetEntry_PB = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(vRequestCardEventAsset.mb_iCardTypeId);
		
		// If the player owns no copy of the requested card, or has no level-up entry for its
		// level, the check ends with the button disabled.
		if (vST_CardAssetEntry_PB == null)
		{
			mb_bCanContribute = false;
			mb_vContributeBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,true);
			return;
		}
		
		ConfigCardLevelUp.DataEntry cardLevelUpData = ConfigHelper.FindCardLevelUpEntry(vRequestCardEventAsset.mb_iCardTypeId,vST_CardAssetEntry_PB.CardLevel);
		
		if (cardLevelUpData == null)
		{
			mb_bCanContribute = false;
			mb_vContributeBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,true);
			return;
		}
			
		// Shows the player's own fragments against the level-up cost listed for their current card
		// level, for example 12/20.
		mb_vCountLbl.text = vST_CardAssetEntry_PB.CardFragment.ToString() + "/" + cardLevelUpData.mb_iLevelUpCostFragment;
		
		// Requesters cannot contribute to their own request, and their row shows the localized
		// self label instead of the name Refresh set.
		if(mb_vClanEventEntry.SourceUID == ControlCenter.Instance.mb_vPlayer.UID)
		{
			mb_vNameLbl.text = LangLocalize.Get("您");
			mb_bCanContribute = false;
		}
		
		if(vST_CardAssetEntry_PB.CardFragment < 1)
		{
			mb_bCanContribute = false;
		}
		
		if(vRequestCardEventAsset.mb_iCurrentCount >= vRequestCardEventAsset.mb_iMaxCount)
		{
			mb_bCanContribute = false;
		}
		
		//卡片稀有度
		ConfigCardType.DataEntry vData = ConfigHelper.FindCardTypeEntry(vRequestCardEventAsset.mb_iCardTypeId);
		if(vData == null)
		{
			Debug.LogError("cardType not fount." + vRequestCardEventAsset.mb_iCardTypeId);
			mb_vContributeBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,true);
			return;
		}
		
		GUIHelper.Rarity vCardRarity = GUIHelper.Rarity.R_NORMAL;
		// Only rarity 1 and 2 map to normal and rare; any other rarity disables the button and
		// returns.
		if(vData.mb_iRarity == 1)
		{
			vCardRarity = GUIHelper.Rarity.R_NORMAL;
		}
		else if(vData.mb_iRarity == 2)
		{
			vCardRarity = GUIHelper.Rarity.R_RARE;
		}
		else
		{
			mb_vContributeBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,true);
			return;
		}
		
		
		//玩家个人捐献上限
		ConfigCardContribute.DataEntry vCardContributeData = ToolKitBaseDBManager.Instance.ConfigInfoCardContribute.GetEntryPtr(ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel);
		
		int iMyContributeNum = 0;
		
		// The Para of the player's own target entry holds how many cards they have already given
		// to this request. That count is compared with the per-request cap for the card's rarity,
		// and a Para that does not parse stops the scan.
		foreach(ST_ClanEventTargetPara_PB vST_CEvT_PB in mb_vClanEventEntry.TargetParaList)
		{
			if(vST_CEvT_PB.UID == ControlCenter.Instance.mb_vPlayer.UID)
			{
				if(int.TryParse(vST_CEvT_PB.Para,out iMyContributeNum) == false)
				{
					break;
				}
				
				if(vCardRarity == GUIHelper.Rarity.R_NORMAL && iMyContributeNum >= vCardContributeData.mb_iNormalContribute)
				{
					mb_bCanContribute = false;
				}
				else if(vCardRarity == GUIHelper.Rarity.R_RARE && iMyContributeNum >= vCardContributeData.mb_iRareContribute)
				{
					mb_bCanContribute = false;
				}
			}
		}

		//玩家每日捐献上限
		if(vCardRarity == GUIHelper.Rarity.R_NORMAL)
		{
			// Against mb_iContributeMax, a normal card counts as 1 and a rare one as 10. With a
			// cap of 100 and 95 given, a normal gift is allowed (96) but a rare one is not (105).
			if(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ContributeCardCount+1 > vCardContributeData.mb_iContributeMax)
			{
				mb_bCanContribute = false;
			}

			// Only a count already at or over the cap sets the flag that starts the unlock
			// countdown; lacking room for a rare card alone does not.
			if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ContributeCardCount 
				>= vCardContributeData.mb_iContributeMax)
			{
				mb_bReachUserMaxContributeNum = true;
			}
		}
		else if(vCardRarity == GUIHelper.Rarity.R_RARE)
		{
			if(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ContributeCardCount+10 > vCardContributeData.mb_iContributeMax)
			{
				mb_bCanContribute = false;
			}

			if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ContributeCardCount 
				>= vCardContributeData.mb_iContributeMax)
			{
				mb_bReachUserMaxContributeNum = true;
			}
		}
		
		if(mb_bCanContribute == false)
		{
			mb_vContributeBtn.enabled = false;
			GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,true);
		}
		else
		{
			mb_vContributeBtn.enabled = true;
			GUIHelper.SetGameObjectGray(mb_vContributeBtn.gameObject,false);
		}
	}
	
	/// <summary>
	/// 支持卡片
	/// </summary>
	public void OnContributeBtnClick()
	{
		// Sends the card type stored by Refresh, then re-runs the checks against whatever the
		// local assets and stored event hold at that moment.
		ToolKitNWHelper.Instance.RequestClanCardContribute(mb_vClanEventEntry.EventID,mb_iCardTypeId);
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
		NumberAndBtnRefresh();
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
	
	public bool IsCanSupport()
	{
		return mb_bCanContribute;
	}
	
	public bool IsOutTopView(float scrollViewY = 0)
	{
		// True when the row's local y plus the scroll offset rises above -30. For example, y -400
		// with offset 380 gives -20, which counts as out of the top.
		float CurY = transform.localPosition.y + scrollViewY;
		bool result = CurY > -30 ? true : false;
		return result;
	}
	
	public bool IsOutBottomView(float scrollViewY = 0)
	{
		// True below -700; for example, y -400 with offset -350 gives -750. Rows between -700 and
		// -30 fail both tests.
		float CurY = transform.localPosition.y + scrollViewY;
		bool result = CurY < -700 ? true : false;
		return result;
	}
}
