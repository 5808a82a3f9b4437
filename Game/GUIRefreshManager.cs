/*
 * Collects UI refresh requests as bits in one integer and applies them at most once per
 * UpdateLogic call: asset data first, then the screens, and then the flag is cleared. RefreshData
 * ORs a request in, so repeated requests within one tick collapse into a single refresh. Tutorial
 * checks run on every UpdateLogic call, before the early return when nothing is pending. The
 * public Check methods reopen screens after a return to the main city, driven by state that Exit
 * resets.
 */
using UnityEngine;

using Protocol;

public class GUIRefreshManager
{
	/// <summary>
	/// Used as bit masks: RefreshData ORs a value into the flag and CheckRefreshFlag ANDs a mask
	/// against it.
	/// </summary>
	public enum GUIRefreshDataType
	{
        GUIST_CASH			= 1,
        GUIST_CARD			= 2,
        GUIST_ENERGY		= 4,

        GUIST_TOURNAMENT	= 8,

        GUIST_TASKLIST		= 16,
		
		GUIST_BATTLE_TV		= 32,

        GUIST_CLAN_DETAIL		= 48,   //买门票,和PVP结束 都会刷新门派详细信息
        GUIST_CLAN_USERASSET	= 64,   //捐献金币,需要刷新玩家身上的金币数据
        
        GUIST_MAIL_ASSET	= 128,  //有新邮件
	};

	protected int mb_iRefreshFlag;

    #region 单例

    /// <summary>
    /// Created lazily on first access to Instance.
    /// </summary>
    private static GUIRefreshManager m_skInstance = null;

    public static GUIRefreshManager Instance
    {
        get
        {
            GUIRefreshManager vInstance;
            if (null != m_skInstance)
            {
                vInstance = m_skInstance;
            }
            else
            {
                vInstance = new GUIRefreshManager();
                m_skInstance = vInstance;
            }
            return vInstance;
        }
    }
    #endregion
    
    public void Exit()
    {
		// Clearing these flags stops CheckClanShowAfterFriendlyBattle and CheckExistingGame from
		// firing after exit.
		mb_iRefreshFlag = 0;
		GUIClanManager.Instance.mb_vFrendlyBattleProcessing = false;
		// 恢复游戏状态
		GUIExistingGameManager.Instance.ExistingGameProcessing = false;
    }

	public void UpdateLogic()
	{
        // These checks run on every call, even when no refresh is pending.
        CheckCardTutorial();
        CheckRenameTutorial();

		if (0 == mb_iRefreshFlag)
		{
			return;
		}
		
		// Assets are refreshed before screens so the screens read the updated data.
		RefreshAsset();
		RefreshGUI();

		// Cleared after both passes, so any request raised inside them is dropped along with the
		// rest.
		mb_iRefreshFlag = 0;
	}
	
	public void RefreshData(GUIRefreshDataType eGUIShipType)
	{
		// For example, requesting CARD (2) and then ENERGY (4) leaves the flag at 6, and
		// CheckRefreshFlag(2) then returns true.
		mb_iRefreshFlag = mb_iRefreshFlag | (int)eGUIShipType;
	}
	
	//使用状态
	public bool CheckRefreshFlag(int iMask)
	{
		// True if any bit of the mask is set in the pending flag.
		return (0 != (mb_iRefreshFlag & iMask));
	}
	
	//刷新资源
	protected void RefreshAsset()
	{
		// With no player, nothing is refreshed here, but UpdateLogic still clears the flag.
		PlayerAsset vPlayer = ControlCenter.Instance.mb_vPlayer;
		
		if (null != vPlayer)
		{
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_CASH))
			{
				vPlayer.mb_vCardAsset.RefreshFlag();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_CARD))
			{
				vPlayer.mb_vCardAsset.RefreshFlag();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_TASKLIST))
			{
				vPlayer.mb_vTaskAsset.RefreshFlag();
			}
		}
	}
	
	//刷新界面
	protected void RefreshGUI()
	{
		// Screens refresh only while a player exists and the main city is current; otherwise the
		// pending requests are discarded when UpdateLogic clears the flag.
		if (ControlCenter.Instance.mb_vPlayer != null
			&& WorldManager.Instance.CurrentMainCity())
		{
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_CASH))
			{
				GUITopBottomManager.Instance.Refresh();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_CARD))
			{
				GUITopBottomManager.Instance.Refresh();
				GUICardManager.Instance.Refresh();
			}
			
			//添加甜甜圈刷新
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_ENERGY)
				&& GUITopBottomManager.Instance.GUIVisible(GUITopBottomManager.GUIType.MainTop))
			{
				GUITopBottomManager.Instance.MainTop.Refresh();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_TOURNAMENT))
			{
				GUITournamentManager.Instance.Refresh();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_TASKLIST))
			{
				GUITopBottomManager.Instance.Refresh();
				GUIMainCityManager.Instance.Refresh();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_BATTLE_TV))
			{
				GUIExistingGameManager.Instance.Refresh();
			}

			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_CLAN_DETAIL))
			{
				GUIClanManager.Instance.RefreshDetail ();
			}
			
			if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_CLAN_USERASSET))
			{
				GUIClanManager.Instance.Refresh ();
				GUITopBottomManager.Instance.Refresh();
			}

            if (CheckRefreshFlag((int)GUIRefreshDataType.GUIST_MAIL_ASSET))
            {
                GUIMainCityManager.Instance.RefreshMail();
            }

        }
    }
	#region 里程碑

	/// <summary>
    /// 检查弹出提示卡片升级引导每次在
    /// </summary>
    protected void CheckCardTutorial()
    {
        //如果卡片还没有新手引导，
        if (ControlCenter.Instance.mb_vPlayer != null
            && ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_bTutorialFlag
            && ControlCenter.Instance.mb_bSyncALL && !ToolKitSceneLoader.Instance.IsLoading
            && GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter)
            && !GUICommonManager.Instance.GUIVisible(GUICommonManager.GUIType.ChestOpen))
        {
            TutorialManager.Instance.StartCardLevelUpTutorial();
        }
    }

    /// <summary>
    /// Shows the rename dialog on every UpdateLogic call while the player is at the naming training
    /// step and in the pre-name state, a full sync is done, no scene is loading and the main center
    /// is visible.
    /// </summary>
    protected void CheckRenameTutorial()
    {
        //如果有待改名玩家，进入游戏时（首页点击）提示改名
        if (ControlCenter.Instance.mb_vPlayer != null
            && ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.mb_iTrainingProgress == (int)AssetHelper.TRAINING_PROGRESS_NAME
            && ControlCenter.Instance.mb_bSyncALL && !ToolKitSceneLoader.Instance.IsLoading
            && ControlCenter.Instance.mb_vPlayer.PlayerState == GameControllerHelper.PlayerState.PS_BEFORE_NAME
            && GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
        {
            GUITutorialManager.Instance.ShowRenameDialog();
        }

    }


    /// <summary>
    /// 检查自动弹出锦标赛信息,在回到MainCity 的时候弹出
    /// </summary>
    public void CheckTournament()
    {
        if (ControlCenter.Instance.mb_vPlayer != null
            && ControlCenter.Instance.mb_bSyncALL && !ToolKitSceneLoader.Instance.IsLoading
            && ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset.mb_vDetailInfo.State != 0
            && WorldManager.Instance.CurrentMainCity())
        {
            GUIMainCityManager.Instance.MainCenter.OnClickTournament();
        }
    }

    /// <summary>
    /// 检查是否需要自动弹出门派界面,在回到MainCity 的时候弹出
    /// </summary>
    public void CheckClanShowAfterFriendlyBattle()
    {
        if (ControlCenter.Instance.mb_vPlayer != null
            && ControlCenter.Instance.mb_bSyncALL && !ToolKitSceneLoader.Instance.IsLoading
			&& GUIClanManager.Instance.mb_vFrendlyBattleProcessing
            && WorldManager.Instance.CurrentMainCity())
        {
          	GUITopBottomManager.Instance.MainBottom.OnClickClanBtn(true);
        }
    }

    /// <summary>
    /// Resumes the existing game while its processing flag is set and the main city is current;
    /// Exit clears that flag.
    /// </summary>
    public void CheckExistingGame()
    {
        if (ControlCenter.Instance.mb_vPlayer != null
            && ControlCenter.Instance.mb_bSyncALL && !ToolKitSceneLoader.Instance.IsLoading
            && GUIExistingGameManager.Instance.ExistingGameProcessing
            && WorldManager.Instance.CurrentMainCity())
        {
            GUIExistingGameManager.Instance.ResumeExistingGame();
        }
    }

	#endregion
}
