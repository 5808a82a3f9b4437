/*
 * Shows one clan's summary and a scrollable member list, and offers join, apply, quit, message and
 * setting actions. Show records the clan ID and the opening type before calling Refresh. Refresh
 * picks the matching detail record through GetProperInfo, fills the labels and buttons in
 * RefreshBaseInfo, then sorts members by honor and sizes the wrap list. The wrap list's
 * RefreshItem callback fills each row. The action handlers read mb_vClanDetqailInfo and
 * mb_iClanID, so they depend on a Refresh that found data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;


/// <summary>
/// 信息界面
/// </summary>
public class GUIClanInfo : GUIBase {
	/// <summary>
	/// 无线列
	/// </summary> 
	public UIWrapContent mb_vWraper;
	
	/// <summary>
	/// 面板
	/// </summary> 
	public UIPanel mb_vPanel;
	
	/// <summary>
	/// 滚动视图
	/// </summary> 
	public UIScrollView mb_vScrollView;

	/// <summary>
	/// 标题
	/// </summary>
	public UILabel mb_vTitleLbl;

	/// <summary>
	/// 联盟标签
	/// </summary>		
	public UISprite mb_vIconSpr;

	/// <summary>
	/// 联盟名
	/// </summary>		
	public UILabel mb_vNameLbl;
		
	/// <summary>
	/// 联盟阴影名
	/// </summary>	
	public UILabel mb_vNameShadowLbl;
	
	/// <summary>
	/// 联盟描述
	/// </summary>	
	public UILabel mb_vDescLbl;

	/// <summary>
	/// 联盟威望
	/// </summary>
	public UILabel mb_vHonorLbl;
	
	/// <summary>
	/// 贡献
	/// </summary>
	public UILabel mb_vContributeLbl;

	/// <summary>
	/// 联盟类型
	/// </summary>
	public UILabel mb_vClanTypeLbl;
	
	/// <summary>
	/// 威望限制
	/// </summary>
	public UILabel mb_vHonorLimitLbl;
	
	/// <summary>
	/// 赛区
	/// </summary>	
	public UILabel mb_vLocationLbl;
	
	/// <summary>
	/// 赛区ID
	/// </summary>
	public UILabel mb_vClanIDLbl;
	
	/// <summary>
	/// 联盟成员数
	/// </summary>	
	public UILabel mb_vMemberCount;

	/// <summary>
	/// 加入联盟
	/// </summary>	
	public UIButton mb_vJoinBtn;
	
	/// <summary>
	/// 退出联盟
	/// </summary>	
	public UIButton mb_vQuitBtn;
	
	/// <summary>
	/// 申请加入
	/// </summary>	
	public UIButton mb_vApplyJoinBtn;
		
	/// <summary>
	/// 留言
	/// </summary>	
	public UIButton mb_vMessageBtn;
	
	/// <summary>
	/// 设置
	/// </summary>	
	public UIButton mb_vSettingBtn;
		
    #region Class Member	
	
	//联盟成员总数
	private int mb_iClanMemberCount;
	
	//联盟成员列表
	private List<ST_ClanMemberEntry_PB> mb_vClanMemberList;

	//联盟ID
	private int mb_iClanID;
	
	//联盟信息
	private ST_ClanDetailInfo_PB mb_vClanDetqailInfo;
	
	//当前是否在申请状态中
	private bool mb_bInApplyRequest;
	
	//界面打开类型
	private ClanInfoOpenningType mb_vOpenningType;
	
    #endregion
	
	/// <summary>
	/// 开始
	/// </summary>
	private void Start(){
		
		// The callback is hooked before Refresh, so WrapContent there fills rows from
		// mb_vClanMemberList through RefreshItem.
		mb_vWraper.onInitializeItem = RefreshItem;
		
		Refresh();
	}
	
	/// <summary>
	/// 显示界面
	/// </summary>
	public void Show(int iClanID, ClanInfoOpenningType vOpenningType = ClanInfoOpenningType.NORMAL)
	{
		base.Show();
		// Both values are set before Refresh because GetProperInfo uses them to choose the data
		// source.
		mb_iClanID = iClanID;
		mb_vOpenningType = vOpenningType;
		Refresh();
	}
	
	/// <summary>
	/// 刷新子项
	/// </summary>
	public void RefreshItem(GameObject go, int wrapIndex, int realIndex) {
		
		// A child whose wrapIndex is at or past the member count is hidden, so a list shorter than
		// the pool of child rows leaves the extra rows blank.
		if (wrapIndex >= mb_iClanMemberCount)
		{
			go.SetActive(false);
			return;
		}
		else
		{			
			go.SetActive(true);
			// Rows sit at realIndex 0, -1, -2 and so on, so the absolute value indexes the
			// honor-sorted list and plus one is the shown rank. For example, realIndex -2 shows
			// the third member as rank 3.
			ST_ClanMemberEntry_PB vClanMemberEntry = mb_vClanMemberList[Mathf.Abs(realIndex)];
			go.GetComponent<GUIClanPlayerItem>().Refresh(Math.Abs(realIndex) + 1, vClanMemberEntry, mb_iClanID);
		}
	}
	
	/// <summary>
	/// 刷新基本信息
	/// </summary>
	private void RefreshBaseInfo()
	{
		ST_ClanDetailInfo_PB vClanBaseInfo = mb_vClanDetqailInfo;
		
        mb_vTitleLbl.text = LangLocalize.Get("联盟信息");
		
		mb_vIconSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(vClanBaseInfo.CommonInfo.Tag);
		
		mb_vNameLbl.text = vClanBaseInfo.CommonInfo.Name;
		mb_vNameShadowLbl.text = vClanBaseInfo.CommonInfo.Name;
		mb_vDescLbl.text = LangLocalize.Get(vClanBaseInfo.Slogan);

		mb_vHonorLbl.text = vClanBaseInfo.CommonInfo.Honor.ToString();
		mb_vContributeLbl.text = vClanBaseInfo.WeeklyContribute.ToString();
	
		// EnterType is stored as an int and cast to the manager's enum for its description.
		mb_vClanTypeLbl.text = GUIClanManager.Instance.GetClanTypeDesc((GUIClanManager.ClanEnterType)vClanBaseInfo.EnterType);
		mb_vHonorLimitLbl.text = vClanBaseInfo.EnterHonor.ToString(); 
		mb_vLocationLbl.text = GUIClanManager.Instance.GetLocationName(vClanBaseInfo.LocationType);
		mb_vClanIDLbl.text = vClanBaseInfo.CommonInfo.ClanID.ToString();
		
		// The fixed cap of 50 here matches the limit RefreshNormalOpenningTypeOptBtn uses to hide
		// the join and apply buttons.
		mb_vMemberCount.text = vClanBaseInfo.MemberList.Count.ToString() + "/50";
		
		//处理不同的打开方式下的不同的按钮状态
		if (mb_vOpenningType == ClanInfoOpenningType.NORMAL )
		{
			RefreshNormalOpenningTypeOptBtn();
		}
		else
		{
			mb_vQuitBtn.gameObject.SetActive(false);
			mb_vMessageBtn.gameObject.SetActive(false);
			mb_vSettingBtn.gameObject.SetActive(false);
			mb_vJoinBtn.gameObject.SetActive(false);
			mb_vApplyJoinBtn.gameObject.SetActive(false);			
		}
	}
	
	/// <summary>
	/// Chooses the action buttons from the viewer's title in this clan. A non-member who already
	/// has a clan sees none. Other non-members see join for an open clan or apply for an approval
	/// clan, in both cases only below 50 members, and nothing for a closed clan. Chief and vice
	/// chief see quit, message and setting. Elite and normal members see only quit.
	/// </summary>
	private void RefreshNormalOpenningTypeOptBtn()
	{
		ST_ClanDetailInfo_PB vClanBaseInfo = mb_vClanDetqailInfo;
		GUIClanManager.ClanTitleType vClanTitleType = GUIClanManager.Instance.GetUserTitleInClan(mb_vClanDetqailInfo);

		if (vClanTitleType == GUIClanManager.ClanTitleType.CTT_NOTMEMBER)
		{
			//非会员
			if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserHaveClanAsset)				
			{
				//自己已经加入联盟了
				mb_vQuitBtn.gameObject.SetActive(false);
				mb_vMessageBtn.gameObject.SetActive(false);
				mb_vSettingBtn.gameObject.SetActive(false);
				mb_vJoinBtn.gameObject.SetActive(false);
				mb_vApplyJoinBtn.gameObject.SetActive(false);
			}
			else
			{
				//自己还未加入联盟
				mb_vQuitBtn.gameObject.SetActive(false);
				mb_vMessageBtn.gameObject.SetActive(false);
				mb_vSettingBtn.gameObject.SetActive(false);
			
				if (vClanBaseInfo.EnterType == (int)GUIClanManager.ClanEnterType.CET_ALL)
				{
					//这里可以加入联盟
					if ( vClanBaseInfo.MemberList.Count < 50)
						mb_vJoinBtn.gameObject.SetActive(true);
					else
						mb_vJoinBtn.gameObject.SetActive(false);
					mb_vApplyJoinBtn.gameObject.SetActive(false);
					mb_vQuitBtn.gameObject.SetActive(false);
				}
				else if (vClanBaseInfo.EnterType == (int)GUIClanManager.ClanEnterType.CET_ALLOW)
				{
					//这里需要申请才能加入
					mb_vJoinBtn.gameObject.SetActive(false);
					if ( vClanBaseInfo.MemberList.Count < 50)
						mb_vApplyJoinBtn.gameObject.SetActive(true);
					else
						mb_vApplyJoinBtn.gameObject.SetActive(false);
					mb_vQuitBtn.gameObject.SetActive(false);
				}
				else if (vClanBaseInfo.EnterType == (int)GUIClanManager.ClanEnterType.CET_DENY)
				{
					//这里不能加入
					mb_vJoinBtn.gameObject.SetActive(false);
					mb_vApplyJoinBtn.gameObject.SetActive(false);
					mb_vQuitBtn.gameObject.SetActive(false);
				}
			}
		}
		else if (vClanTitleType == GUIClanManager.ClanTitleType.CTT_CHIEF ||
		         vClanTitleType == GUIClanManager.ClanTitleType.CTT_VICE_CHIEF)
		{
			//队长｜副队长
			mb_vJoinBtn.gameObject.SetActive(false);
			mb_vApplyJoinBtn.gameObject.SetActive(false);
			mb_vQuitBtn.gameObject.SetActive(true);
			mb_vMessageBtn.gameObject.SetActive(true);
			
			// MessageTimeCount treats a positive ClanMessageTimeStamp as seconds left. Until it
			// ends, the message button stays grayed and disabled.
			if(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ClanMessageTimeStamp > 0)
			{
				//正在等待回复
				GUIHelper.SetGameObjectGray(mb_vMessageBtn.gameObject, true);
				mb_vMessageBtn.enabled = false;
				
				StartCoroutine(MessageTimeCount(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanLogAsset.ClanMessageTimeStamp));
			}
			else
			{
				GUIHelper.SetGameObjectGray(mb_vMessageBtn.gameObject, false);
				mb_vMessageBtn.enabled = true;
			}

			mb_vSettingBtn.gameObject.SetActive(true);
		}
		else if (vClanTitleType == GUIClanManager.ClanTitleType.CTT_ELITE || 
		         vClanTitleType == GUIClanManager.ClanTitleType.CTT_NORMAL)
		{
			//精英 | 会员
			mb_vJoinBtn.gameObject.SetActive(false);
			mb_vApplyJoinBtn.gameObject.SetActive(false);
			mb_vQuitBtn.gameObject.SetActive(true);
			mb_vMessageBtn.gameObject.SetActive(false);
			mb_vSettingBtn.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Waits one second per unit; for example, 3 gives about three seconds before the message
	/// button is un-grayed and enabled. A value of zero or less restores the button at once.
	/// </summary>
	private System.Collections.IEnumerator MessageTimeCount(int iTimeLeft)
	{
		while (iTimeLeft > 0)
		{
			iTimeLeft--;
			yield return new WaitForSeconds(1); 
		}
		
		GUIHelper.SetGameObjectGray(mb_vMessageBtn.gameObject, false);
		mb_vMessageBtn.enabled = true;
	}
	
	
	/// <summary>
	/// Ranking openings look up the clan ID in the local or global rank asset. NORMAL first takes
	/// the player's own clan record if its ID matches, then the last fetched detail record if its
	/// ID matches. If neither matches, it returns null, which Refresh handles by hiding the join
	/// buttons.
	/// </summary>
	private ST_ClanDetailInfo_PB GetProperInfo()
	{
		if (mb_vOpenningType == ClanInfoOpenningType.LOCALRANKING)
		{
			AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset; 
			return vClanAsset.GetClanLocalRankAsset(mb_iClanID); 
		}
		else if (mb_vOpenningType == ClanInfoOpenningType.WORLDRANKING)
		{
			AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset; 
			return vClanAsset.GetClanGloabalRankAsset(mb_iClanID); 
		}
		else
		{
			//再检查有没有自己的联盟信息
			if(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset != null &&
			   ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset.CommonInfo.ClanID == mb_iClanID)
				return ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vUserClanAsset;
			
			if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanDetailInfo.CommonInfo != null &&
			    ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanDetailInfo.CommonInfo.ClanID	== mb_iClanID)
				return ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanDetailInfo;	
		}
		return null;
	}
	
	/// <summary>
	/// 局部排序
	/// </summary>
	private static int SortCompare(ST_ClanMemberEntry_PB AF1, ST_ClanMemberEntry_PB AF2)
	{
		// Orders by honor, descending, so 900 sorts before 500. Equal honor returns 0, and
		// List.Sort is not stable, so tied members may swap order between refreshes.
		int iRes = 0;
		
		if (AF1.Honor > AF2.Honor)
			iRes = -1;
		else if (AF1.Honor < AF2.Honor)
			iRes = 1;
			
		return iRes;
	}
	
	//---------------------------------UI事件注册函数------------------------
	
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void Refresh()
	{
		//reset the position
		mb_vScrollView.ResetPosition();
		// The scroll view is disabled while its position and the panel clip offset are reset, so
		// each refresh starts the list from its top.
		mb_vScrollView.enabled = false;
		mb_vScrollView.transform.localPosition = new Vector3(0, -375, 0);
		mb_vPanel.clipOffset = new Vector2(0, 0);
		mb_vScrollView.enabled = true;
		
		//Record the chatUser info		
		mb_vClanDetqailInfo = GetProperInfo();
		
		// With no matching info the join buttons are hidden; the labels and list keep their previous contents.
		if(mb_vClanDetqailInfo == null)
		{
			mb_vJoinBtn.gameObject.SetActive(false);
			mb_vApplyJoinBtn.gameObject.SetActive(false);
			return;
		}
		
		//Refresh Basic Info...
		RefreshBaseInfo();
		
		//Refresh involved WrapList
		mb_vClanMemberList = mb_vClanDetqailInfo.MemberList;
		// The list is the record's own MemberList, so sorting also reorders the members held in
		// the shared clan asset.
		mb_vClanMemberList.Sort(SortCompare);
		
		mb_iClanMemberCount = mb_vClanMemberList.Count;
		// minIndex goes negative to match rows placed at 0 down to -(count-1); for example, 12
		// members give -11, and 0 or 1 member gives -1.
		mb_vWraper.minIndex = (1 >= mb_iClanMemberCount ? -1 : -(mb_iClanMemberCount - 1));
		mb_vWraper.cullContent = false;
		mb_vWraper.SortBasedOnScrollMovement();	
		mb_vWraper.WrapContent();		
	}


	/// <summary>
	/// 关闭按钮
	/// </summary>
	public void OnCloseBtnClick()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f);
		Hide();
	}

	/// <summary>
	/// Hide the window.
	/// </summary>
	public override void Hide()
	{
		base.Hide();
	}
	
	/// <summary>
	/// 重写加入联盟逻辑
	/// </summary>
	public void OnJoinBtnClick()
	{
		// Joining needs current honor at least equal to the clan's entry honor. For example, 1200
		// against 1000 sends the request and closes the window. Otherwise an error sound and a
		// warning play, and the window stays open.
		int vUserHonorCount = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iCurHonorCount;
		int vCurHonorCount = mb_vClanDetqailInfo.EnterHonor;
		
		if (vUserHonorCount >= vCurHonorCount)
		{
			ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
			
			ToolKitNWHelper.Instance.RequestJoinClan(mb_iClanID);
			Hide();
		}
		else
		{
			ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f);
			GUICommonManager.Instance.SetWarningLine(GUIHelper.APPLY_CLAN_HONOR_NOT_ENOUGH_TIP, GUIHelper.WaringType.WT_WARN);
		}		
	}
	
	/// <summary>
	/// 重写申请加入联盟
	/// </summary>
	public void OnApplyJoinBtnClick()
	{
		// This uses the same honor check as join, but success opens the application dialog, whose
		// callback shows a success line and closes this window.
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
		
		int vUserHonorCount = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iCurHonorCount;
		int vCurHonorCount = mb_vClanDetqailInfo.EnterHonor;
		
		if (vUserHonorCount >= vCurHonorCount)
		{
			GUIClanManager.Instance.ClanJoinApply.Show(mb_iClanID, ApplyJoinBtnClickCallBack);
		}
		else
		{
			GUICommonManager.Instance.SetWarningLine(GUIHelper.APPLY_CLAN_HONOR_NOT_ENOUGH_TIP, GUIHelper.WaringType.WT_WARN);
		}
	}
	
	public void ApplyJoinBtnClickCallBack()
	{
		GUICommonManager.Instance.SetWarningLine(GUIHelper.APPLY_SENDING_SUCCESS_TIP, GUIHelper.WaringType.WT_SUCCESS);
		
		//关闭界面
		Hide();
	}
	
	/// <summary>
	/// 重写退出联盟
	/// </summary>
	public void OnQuitBtnClick()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

		// ConfirmQuit is registered as the dialog's OK callback, so no quit request is sent unless
		// the player confirms.
		GUICommonManager.Instance.ShowGameDialog(GUIHelper.QUIT_CLAN_DIALOG_TIP, GUIHelper.GameDialogType.GDT_CONFIRM);
		EventDelegate vEventDelegate = new EventDelegate(ConfirmQuit);
		GUICommonManager.Instance.RegisterDialogOKCallback(vEventDelegate);
	}
	
	public void ConfirmQuit()
	{
		// After sending the quit and clan-list requests, the local user clan record is cleared
		// before GUIClanManager.Refresh runs.
		ToolKitNWHelper.Instance.RequestQuitClan();
		//主动的刷新下请求docroot
		ToolKitNWHelper.Instance.RequestGetClanList();
		
		//Clear ClanInfo first
		ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.ClearUserClanAsset();

		GUIClanManager.Instance.Refresh();		
		Hide();
	}

	/// <summary>
	/// 重写留言按钮
	/// </summary>
	public void OnMessageBtnClick()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);

		GUIClanManager.Instance.ClanNotify.Show();
	}
	
	/// <summary>
	/// 重写设置按钮
	/// </summary>
	public void OnSettingBtnClick()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
		GUIClanManager.Instance.ClanSetting.Show();
	}
	
	/// <summary>
	/// NORMAL reads the player's own or last fetched clan and shows role-based buttons. The ranking
	/// values read the matching rank asset and hide all action buttons.
	/// </summary>
	public enum ClanInfoOpenningType
	{
		NORMAL = 0, 
		WORLDRANKING,
		LOCALRANKING
	}
}
