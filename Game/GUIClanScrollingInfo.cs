/*
 * Sets a single text label, either from an allowed-join event asset's name or from a talk event's
 * content. The second Refresh overload leaves the label unchanged for any other event type.
 */
using Protocol;
using UnityEngine;
using static AssetHelper;

public class GUIClanScrollingInfo : GUIBase
{
	public UILabel mb_vTextLbl;
	
	/// <summary>
	/// 申请加入公会的消息
	/// </summary>
	public void Refresh(ClanAsset.AllowedJoinClanEventAsset vAsset)
	{
		mb_vTextLbl.text = vAsset.mb_sName;
	}
	
	/// <summary>
	/// 刷新内容
	/// </summary>
	public void Refresh(GUIClanManager.ClanEventType type , ST_ClanEventEntry_PB vClanEventEntry)
	{
		if(type == GUIClanManager.ClanEventType.CLAN_EVENT_CLAN_TALK)
		{
			ClanAsset vMyClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
			ClanAsset.TalkEventAsset vTalkEventAsset = vMyClanAsset.GetTalkEventFromPara(vClanEventEntry.Para);
		    
			mb_vTextLbl.text = vTalkEventAsset.mb_sContent;
		}
	}
}
