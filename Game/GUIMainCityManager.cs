/*
 * Runs the main-city screen and its side panels as one singleton that is created eagerly. Each
 * panel is built the first time its property is read, through GUIFactory, and then kept in a
 * private field. Show brings up the center panel and refreshes it. Refresh, GUIVisible, Hide and
 * the RefreshX methods read the fields directly, so they act only on panels already built and
 * never create one. OpenGUI maps a GUIID to this screen or to another manager, and in most cases
 * calls Show first so the main city sits under the requested panel.
 */
using UnityEngine;

public class GUIMainCityManager
{
    /// <summary>
    /// Public and read directly, unlike the other panels. Show displays it only when mb_bDebug is
    /// set.
    /// </summary>
    public GUIDebugLine mb_vDebugLine = null;
    private GUIMainCenter mb_vMainCenter = null;                    //主界面-主
    private GUIMainLeft mb_vMainLeft = null;                     //主界面-左
    private GUIMainRight mb_vMainRight = null;                    //主界面-右
    private GUIArenaList mb_vArenaList = null;                    //对战阵容
    private GUIActivityLog mb_vActivityLog = null;                 //活动日志
    private GUITrainingDialog mb_vTrainingDialog = null;             //训练
    private GUISetting mb_vSetting = null;                     //设置
    private GUIQuest mb_vTask = null;                        //任务
    private GUIFacebook mb_vFacebook = null;                    //FaceBook
    private GUIFirstRecharge mb_vFirstRecharge = null;                //首冲
    private GUIActivity mb_vActivity = null;                    //活动功能
    private GUISignIn mb_vSignIn = null;                       //签到
    private GUIGetReward mb_vGetReward = null;                   //签到领取奖励

    /// <summary>
    /// Only GUIVisible reads this, and it covers six of the panels held here.
    /// </summary>
    public enum GUIType
    {
        NONE = 0,
        MainCenter,                                     //主界面 
        ActivityLog,                                    //记录界面
        Setting,                                      //设置
        SignIn,                                       //签到
        FirstRecharge,                                   //首充
        Activity,                                       //活动
    }

    private GUIBase mb_vCurShowedGUI;
    private GUIType mb_vCurGUIType = GUIType.NONE;

    /// <summary>
    /// Built by the static initializer, so every caller shares one instance. No panel exists until
    /// one of the properties below is first read.
    /// </summary>
    private static GUIMainCityManager mb_skInstance = new GUIMainCityManager();

    public static GUIMainCityManager Instance
    {
        get
        {
            return mb_skInstance;
        }
    }

    public GUIDebugLine DebugLine
    {
        get
        {
            // Lazy build: the first read passes the field by ref so the factory can fill it. Later
            // reads return the same panel until Destroy runs.
            if (mb_vDebugLine == null)
            {
                GUIFactory.Instance.AllocGUI<GUIDebugLine>("GUIDebugLine",ref mb_vDebugLine);
            }

            return mb_vDebugLine;
        }
    }

    public GUIMainCenter MainCenter
    {
        get
        {
            if (mb_vMainCenter == null)
            {
                GUIFactory.Instance.AllocGUI<GUIMainCenter>("GUIMainCenter",ref mb_vMainCenter);
            }

            return mb_vMainCenter;
        }
    }

    public GUIMainLeft MainLeft
    {
        get
        {
            if (mb_vMainLeft == null)
            {
                GUIFactory.Instance.AllocGUI<GUIMainLeft>("GUIMainLeft",ref mb_vMainLeft);
            }

            return mb_vMainLeft;
        }
    }

    public GUIMainRight MainRight
    {
        get
        {
            if (mb_vMainRight == null)
            {
                GUIFactory.Instance.AllocGUI<GUIMainRight>("GUIMainRight", ref mb_vMainRight);
            }

            return mb_vMainRight;
        }
    }

    public GUIArenaList ArenaList
    {
        get
        {
            if (mb_vArenaList == null)
            {
                GUIFactory.Instance.AllocGUI<GUIArenaList>("GUIArenaList",ref mb_vArenaList);
            }

            return mb_vArenaList;
        }
    }

    public GUIActivityLog ActivityLog
    {
        get
        {
            if (mb_vActivityLog == null)
            {
                GUIFactory.Instance.AllocGUI<GUIActivityLog>("GUIActivityLog",ref mb_vActivityLog);
            }

            return mb_vActivityLog;
        }
    }

    public GUITrainingDialog TrainingDialog
    {
        get
        {
            if (mb_vTrainingDialog == null)
            {
                GUIFactory.Instance.AllocGUI<GUITrainingDialog>("GUITrainingDialog",ref mb_vTrainingDialog);
            }

            return mb_vTrainingDialog;
        }
    }

    public GUISetting Setting
    {
        get
        {
            if (mb_vSetting == null)
            {
                GUIFactory.Instance.AllocGUI<GUISetting>("GUISetting",ref mb_vSetting);
            }

            return mb_vSetting;
        }
    }

    public GUIQuest Task
    {
        get
        {
            if (mb_vTask == null)
            {
                GUIFactory.Instance.AllocGUI<GUIQuest>("GUIQuest",ref mb_vTask);
            }

            return mb_vTask;
        }
    }

    public GUIFacebook Facebook
    {
        get
        {
            if (mb_vFacebook == null)
            {
                GUIFactory.Instance.AllocGUI<GUIFacebook>("GUIFacebook",ref mb_vFacebook);
            }

            return mb_vFacebook;
        }
    }

    public GUIFirstRecharge FirstRecharge
    {
        get
        {
            if (mb_vFirstRecharge == null)
            {
                // Unlike the other properties, the name given to the factory here is not the class
                // name.
                GUIFactory.Instance.AllocGUI<GUIFirstRecharge>("GUIFirstCharge",ref mb_vFirstRecharge);
            }

            return mb_vFirstRecharge;
        }
    }

    public GUIActivity Activity
    {
        get
        {
            if (mb_vActivity == null)
            {
                GUIFactory.Instance.AllocGUI<GUIActivity>("GUIActivity",ref mb_vActivity);
            }
            return mb_vActivity;
        }
    }


    public GUISignIn SignIn
    {
        get
        {
            if (mb_vSignIn == null)
            {
                GUIFactory.Instance.AllocGUI<GUISignIn>("GUISignIn",ref mb_vSignIn);
            }

            return mb_vSignIn;
        }
    }

    public GUIGetReward GetReward
    {
        get
        {
            if (mb_vGetReward == null)
            {
                GUIFactory.Instance.AllocGUI<GUIGetReward>("GUIGetReward",ref mb_vGetReward);
            }

            return mb_vGetReward;
        }
    }

    /// <summary>
    /// Reads the backing fields rather than the properties, so asking about a panel never built
    /// returns false instead of creating it.
    /// </summary>
    public bool GUIVisible(GUIType eType)
    {
        switch (eType)
        {
            case GUIType.MainCenter:
                if (mb_vMainCenter != null && mb_vMainCenter.IsVisibled)
                {
                    return true;
                }
                break;
            case GUIType.ActivityLog:
                if (mb_vActivityLog != null && mb_vActivityLog.IsVisibled)
                {
                    return true;
                }
                break;
            case GUIType.Setting:
                if (mb_vSetting != null && mb_vSetting.IsVisibled)
                {
                    return true;
                }
                break;
            case GUIType.SignIn:
                if (mb_vSignIn != null && mb_vSignIn.IsVisibled)
                {
                    return true;
                }
                break;
            case GUIType.FirstRecharge:
                if (mb_vFirstRecharge != null && mb_vFirstRecharge.IsVisibled)
                {
                    return true;
                }
                break;
            case GUIType.Activity:
                if (mb_vActivity != null && mb_vActivity.IsVisibled)
                {
                    return true;
                }
                break;
            // NONE lands here and always gives false.
            default:
                break;
        }

        return false;
    }

	/// <summary>
	/// Reading MainCenter builds the center panel if needed. The order matters: it must be visible
	/// before Refresh, which skips hidden panels.
	/// </summary>
	public void Show()
    {
        // RegisterGUIDebug must run before Show for the debug line to appear. Clearing the flag
        // does not hide a line already shown.
        if (mb_bDebug)
            DebugLine.Show();
        MainCenter.Show();
        // The center panel is visible by this point, so Refresh redraws it, along with any other
        // visible panel Refresh covers.
        Refresh();//直接显示先Refresh一下

        // Closes the ranking and tournament screens so they do not stay over the main city.
        // OpenGUI depends on this order for Rank and Tournament.
        GUIRankingManager.Instance.Hide();
        GUITournamentManager.Instance.Hide();
    }

    /// <summary>
    /// Public switch, set only by RegisterGUIDebug in this class and never cleared here.
    /// </summary>
    public bool mb_bDebug = false;
    
    public void RegisterGUIDebug()
    {
        mb_bDebug = true;
    }

    /// <summary>
    /// Hides each panel that has been built and skips the null fields, so no panel is created just
    /// to hide it.
    /// </summary>
    public void Hide()
	{
        if (null != mb_vMainCenter) 
		{
			mb_vMainCenter.Hide ();	
		}

		if (null != mb_vMainLeft) 
		{
			mb_vMainLeft.Hide ();
		}

		if (null != mb_vMainRight) 
		{
			mb_vMainRight.Hide ();
		}

		if (null != mb_vDebugLine) 
		{
			mb_vDebugLine.Hide ();	
		}

		if (null != mb_vActivityLog) 
		{
			mb_vActivityLog.Hide ();
		}

		if (null != mb_vTrainingDialog) 
		{
			mb_vTrainingDialog.Hide ();
		}

		if (null != mb_vSetting) 
		{
			mb_vSetting.Hide ();
		}

		if (null != mb_vTask) 
		{
			mb_vTask.Hide ();
		}

		if (null != mb_vFacebook) 
		{
			mb_vFacebook.Hide ();
		}

		if (null != mb_vFirstRecharge) 
		{
			mb_vFirstRecharge.Hide ();
		}

		if (null != mb_vActivity) 
		{
			mb_vActivity.Hide ();
		}

		if (null != mb_vGetReward) 
		{
			mb_vGetReward.Hide ();
		}

		if (null != mb_vSignIn) 
		{
			mb_vSignIn.Hide ();
		}
	}

	/// <summary>
	/// Hands each field by ref to the factory for release. Whether a later property read builds a
	/// new panel depends on what the factory leaves in the field.
	/// </summary>
	public void Destroy()
	{
        GUIFactory.Instance.DestroyGUI<GUIMainCenter>(ref mb_vMainCenter);
        GUIFactory.Instance.DestroyGUI<GUIMainLeft>(ref  mb_vMainLeft);
        GUIFactory.Instance.DestroyGUI<GUIMainRight>(ref mb_vMainRight);
        GUIFactory.Instance.DestroyGUI<GUIActivityLog>(ref mb_vActivityLog);
        GUIFactory.Instance.DestroyGUI<GUITrainingDialog>(ref mb_vTrainingDialog);
        GUIFactory.Instance.DestroyGUI<GUISetting>(ref mb_vSetting);
        GUIFactory.Instance.DestroyGUI<GUIQuest>(ref mb_vTask);
        GUIFactory.Instance.DestroyGUI<GUIFacebook>(ref mb_vFacebook);
        GUIFactory.Instance.DestroyGUI<GUIFirstRecharge>(ref mb_vFirstRecharge);
        GUIFactory.Instance.DestroyGUI<GUIActivity>(ref mb_vActivity);
        GUIFactory.Instance.DestroyGUI<GUISignIn>(ref mb_vSignIn);
        GUIFactory.Instance.DestroyGUI<GUIGetReward>(ref mb_vGetReward);
    }

	/// <summary>
	/// Redraws only the panels in this list that exist and are visible. Hidden or unbuilt panels
	/// are left alone until they are shown again.
	/// </summary>
	public void Refresh()
	{
		if (mb_vMainCenter != null && mb_vMainCenter.IsVisibled)
			mb_vMainCenter.Refresh ();

		if (mb_vTask != null && mb_vTask.IsVisibled)
		{
            mb_vTask.Refresh();
        }

        if (mb_vFacebook != null && mb_vFacebook.IsVisibled)
        {
            mb_vFacebook.Refresh();
        }

        if (mb_vActivity != null && mb_vActivity.IsVisibled)
        {
            mb_vActivity.Refresh();
        }

        if (mb_vSignIn != null && mb_vSignIn.IsVisibled)
        {
            mb_vSignIn.Refresh();
        }
	}

    /// <summary>
    /// Goes through the property, so the arena list is built on first use.
    /// </summary>
    public void ShowArena(bool bArenaLvup)
    {
        ArenaList.Show();
        // Refresh comes after Show, so the list is visible when it is drawn with the level-up
        // flag.
        ArenaList.Refresh(bArenaLvup);//Arena变化刷新阵容
    }

    public void HideArena()
    {
        ArenaList.Hide();
    }

    public void ShowActivityLog()
    {
        ActivityLog.Show();
    }

    public void HideActivityLog()
    {
        ActivityLog.Hide();
    }

    public void ShowTrainingDialog()
    {
        TrainingDialog.Show();
    }

    public void ShowFirstRecharge()
    {
        FirstRecharge.Show();
    }

    /// <summary>
    /// Called when mail changes. It redraws only what is on screen right now.
    /// </summary>
    public void RefreshMail()
    {
        // Tests the mail panel inside the log, not the log itself, so other log tabs are not
        // redrawn here.
        if (mb_vActivityLog != null && mb_vActivityLog.mb_vMailPanel.IsVisibled)
        {
            mb_vActivityLog.Refresh(GUIActivityLog.GUIType.Mail);
        }

        if (mb_vMainCenter != null && mb_vMainCenter.IsVisibled)
        {
            mb_vMainCenter.Refresh(); //界面上面的信封要刷新
        }
    }

    public void ShowSetting()
    {
        Setting.Show();
    }

    public void ShowTask()
    {
        Task.Show();
    }

    public void ShowFacebook()
    {
        Facebook.Show();
    }

    public void ShowActivity()
    {
        Activity.Show();
    }

    
	/// <summary>
	/// Cases that call Instance.Show first leave the main city underneath and close the ranking and
	/// tournament screens before opening their own panel.
	/// </summary>
	public void OpenGUI(GUIID id)
	{
		switch(id)
		{
		// Shop, Card, Clan and Hot hand off to other managers without showing the main city.
		case GUIID.Shop:
            GUICommonManager.Instance.OnClickBuyDiamond();
			break;
		case GUIID.Card:
            GUICardManager.Instance.Show();
			break;
		case GUIID.Main:
			Instance.Show ();
			break;
		case GUIID.Clan:
			// Level gate: a player at level 2 gets the warning and nothing opens, while level 3 or
			// more opens the clan screen.
			if( ControlCenter.Instance.mb_vPlayer.Level < 3 )
			{
				GUICommonManager.Instance.SetWarningLine (LangLocalize.Get("联盟功能在三级时开启!"),GUIHelper.WaringType.WT_WARN);
				return ;
			}
			GUIClanManager.Instance.Show();
			break;
		case GUIID.Hot:
			GUIExistingGameManager.Instance.Show ();
			break;
		case GUIID.PersonInfo:
			Instance.Show ();
			GUIProfileManager.Instance.Show();
			break;
		case GUIID.Record:
			Instance.Show ();
			Instance.ShowActivityLog ();
			break;
		// Show hides the ranking screen, so the ranking Show must come after it, or the screen
		// would close again at once.
		case GUIID.Rank:
			Instance.Show ();
            GUIRankingManager.Instance.Show ();
			break;
        case GUIID.Setting:
            Instance.Show();
            Instance.ShowSetting();
            break;
        case GUIID.Facebook:
            Instance.Show();
            Instance.ShowFacebook();
            break;
        case GUIID.FirstRecharge:
            Instance.Show();
            Instance.ShowFirstRecharge();
            break;
        case GUIID.Activity:
            Instance.Show();
            Instance.Activity.Show();
            break;
        case GUIID.Task:
            Instance.Show();
            Instance.ShowTask();
            break;
        // The same order as Rank: Show hides the tournament manager first, then this call reopens
        // it.
        case GUIID.Tournament:
            Instance.Show();
            GUITournamentManager.Instance.ShowTournament();
            break;
		// An id with no case here only logs an error and leaves the screens as they were.
		default:
			Debug.LogError("未找到界面 id:"+id);
            break;
		}
	}

    public void ShowSignIn()
    {
        SignIn.Show();
    }

    /// <summary>
    /// Redraws the activity panel if it is on screen, plus the activity sign on the center panel.
    /// Panels not yet built stay unbuilt.
    /// </summary>
    public void RefreshActivity()
    {
        if (mb_vActivity != null && mb_vActivity.IsVisibled)
        {
            mb_vActivity.Refresh();
        }

        if (mb_vMainCenter != null && mb_vMainCenter.IsVisibled)
        {
            mb_vMainCenter.RefreshActivitySign();
        }
    }
}
