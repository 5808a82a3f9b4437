using UnityEngine;
using Protocol;

/// <summary>
/// 已加入联盟类
/// </summary>  
public class GUIClanJoined : GUIBase
{
  
	#region UI Controls
	
    /// <summary>
    /// 联盟聊天区
    /// </summary>       
    public GUITab mb_vTabChat ;

    /// <summary>
    /// 联盟搜索区
    /// </summary>    
    public GUITab mb_vTabSearch;
	
	/// <summary>
	/// 联盟聊天界面
	/// </summary>
	public GUIClanJoinedChat mb_vGUIClanJoinedChat;
	
	/// <summary>
	/// 联盟搜索界面
	/// </summary>
	public GUIClanNotJoinedSearch mb_vGUIClanJoinedSearch;
	
	/// <summary>
    /// Chatting input
    /// </summary> 
    public UIInput mb_vChatInput; 	
    #endregion
	
	#region Private member
	//Current type
	private GUIClanManager.GUIType mb_vClanType = GUIClanManager.GUIType.JoinedChat;	
	#endregion
		
	//----------------------------Init-----------------------------------
	
	
	/// <summary>
	/// 开始执行主函数
	/// </summary>
    public void Awake()
    {
		
		//设置默认界面
		mb_vTabChat.SetChecked(true);
		// The chat tab is checked in Awake to match the default type, before the first Refresh
		// runs.
		mb_vTabSearch.SetChecked(false);
    }
	
	/// <summary>
	/// Show界面
	/// </summary>
	public override void Show()
	{
		base.Show();
		
        Refresh();
	}
	
	/// <summary>
	/// 刷新搜索
	/// </summary>
	public void RefreshSearchResult()
	{
		if (mb_vClanType == GUIClanManager.GUIType.JoinedSearch)
		{
			mb_vGUIClanJoinedSearch.RefreshSearchResult();
		}
	}
	
	//------------------------Main Function--------------------------
	
    /// <summary>
    /// Refresh界面
    /// </summary>
    public void Refresh()
    {
		// Each branch shows one sub-screen and hides the other, keeping the tab checks in line
		// with mb_vClanType.
		switch(mb_vClanType)
		{
			case GUIClanManager.GUIType.JoinedChat:			
				mb_vGUIClanJoinedChat.Show();
				mb_vGUIClanJoinedChat.Refresh();
				mb_vGUIClanJoinedSearch.Hide();
				 
				//Set the tab checked status...
				mb_vTabChat.SetChecked(true);
				mb_vTabSearch.SetChecked(false);
				break;
				
			case GUIClanManager.GUIType.JoinedSearch:
				mb_vGUIClanJoinedChat.Hide();
				mb_vGUIClanJoinedSearch.Show();
				mb_vGUIClanJoinedSearch.Refresh();
				
				//Set the tab checked status...
				mb_vTabChat.SetChecked(false);
				mb_vTabSearch.SetChecked(true);
				break;
				
			default:
				break;
		}
    }
		
	//----------------------UI Control functions----------------------
		
    /// <summary>
    /// 聊天按钮
    /// </summary>
    public void OnChatBtnClick()
    {
		// A click on the tab that is already active does nothing, so no sound plays and no refresh
		// happens.
		if (mb_vClanType != GUIClanManager.GUIType.JoinedChat)
		{
			ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f);
			
			mb_vClanType = GUIClanManager.GUIType.JoinedChat;
			Refresh();
		}
    }
	
    /// <summary>
    /// 回调函数 - 提交聊天
    /// </summary>
    public void OnSubmitChatInput()
    {
		// Chat text is stripped of markup and filtered, and only non-empty results are sent.
		string vStr = NGUIText.StripSymbols(mb_vChatInput.value);
		GameControllerHelper.ProcessllegalStr(ref vStr);
		
		if (vStr != string.Empty)
		{
        	//Pass msg to container to verify...
        	ToolKitNWHelper.Instance.RequestOpJoinClan(vStr);
        }
        
        //Clean the input
        mb_vChatInput.value = string.Empty;
    }
	
    /// <summary>
    /// 搜索按钮
    /// </summary>
    public void OnSearchBtnClick()
    {
		if (mb_vClanType != GUIClanManager.GUIType.JoinedSearch)
		{
			ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f);
			
			mb_vClanType = GUIClanManager.GUIType.JoinedSearch;
			Refresh();
		}
    }
}
