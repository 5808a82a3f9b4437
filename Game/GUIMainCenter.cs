/*
 * Drives the main-city center panel: Refresh reads the player's assets held by ControlCenter and
 * sets labels, icons, badge markers and button visibility, while each click handler plays a click
 * sound and hands off to another GUI manager or a network request. Tutorial training state gates
 * much of it: during training the battle button starts the training tutorial, the progress bar
 * shows, and the quest, fun-mode, training, tournament and top-row buttons are hidden. Starting a
 * battle first checks energy; with none left, a confirm dialog opens whose cancel still starts the
 * chosen mode and whose OK goes to buy energy. RefreshChest rebinds the chest button to whichever
 * handler fits the current chest list, and Refresh opens sign-in when a new day has begun.
 */
using UnityEngine;
using System;
using Protocol;
public class GUIMainCenter : GUIBase
{
    /// <summary>
    /// Shown only while tutorial training is in progress; RefreshTrainingProgress fills it.
    /// </summary>
    public GameObject mb_vTrainingProgress;
    public UISprite mb_vTrainingFill;
    public UILabel mb_vTrainingHint;

	public UILabel mb_vArenaMode;
	public UIButton mb_vChestBtn;
    public UILabel mb_vChestCount;
    /// <summary>
    /// Shows how many waiting-chest entries RefreshTask counts, and is hidden when that count is
    /// zero.
    /// </summary>
    public UILabel mb_vTaskFinishAndNotGetYetCount;
	public UIButton mb_vArenaBtn;
	public UILabel mb_vArenaName;
	public UISprite mb_vArenaIcon;
	public GameObject mb_vQuest;
	public GameObject mb_vFunMode;
	public GameObject mb_vTraining;
    public GameObject mb_vTournament;  //比赛
    public GameObject mb_vSettingBtn;
    public GameObject mb_vFacebookBtn;
    public GameObject mb_vFirstRechargeBtn;
    public GameObject mb_vActivityBtn;
    public GameObject mb_vSignBtn;
    /// <summary>
    /// Holds the top-row buttons; Refresh repositions it after toggling them.
    /// </summary>
    public UIGrid mb_vTopBtnGrid;

    /// <summary>
    /// Marker objects toggled from boolean flags on the player's assets by RefreshSign,
    /// RefreshActivitySign and RefreshFacebookSign.
    /// </summary>
    public GameObject mb_vMailSign;
    public GameObject mb_vSignInSign;
    public GameObject mb_vActivitySign;
    public GameObject mb_vFacebookSign;
    public GameObject mb_vFirstRechargeSign;

    public UISprite mb_vAgeLimit;
	
	public override void Show ()
	{
		// Refresh runs after base.Show because Refresh does nothing while this component is not
		// active and enabled.
		base.Show();
		Refresh();
	}
	
	public void OnClickBattle()
	{
		//如果正在新手指导中，则进入训练战斗
		if(ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
		{
			// Passes the stored training progress value, so the tutorial battle is chosen from the
			// player's current step.
			TrainingManager.Instance.StartTrainingTutorial(ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.mb_iTrainingProgress);
		}
		else if(CheckEnergyBeforeBattle())
		{
			BeginBattleNormal();
		}
		
		// The sound plays on every click, including when the no-energy dialog opens instead of a
		// battle.
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK3); 
		
	}

	public void OnClickFunMode()
	{
		if(CheckEnergyBeforeBattle(true))
		{
			BeginBattleFunMode();
		}

	}

	/// <summary>
	/// Returns true when current energy is above zero, so 1 passes and 0 or less does not.
	/// Otherwise it shows a confirm dialog, registers its callbacks and returns false, so the
	/// caller starts nothing and a battle can then only begin through the dialog's cancel button.
	/// </summary>
	private bool CheckEnergyBeforeBattle(bool isFunMode = false)
	{
		if(ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iCurEnergy > 0)
		{
			return true;
		}
		
		//没有体力了，是否仍要进入战斗?
		string line = LangLocalize.Get("没有体力了，继续战斗不能获锦囊，是否仍要进入战斗?");
		GUICommonManager.Instance.ShowGameDialog(line, GUIHelper.GameDialogType.GDT_CONFIRM, "继续战斗", "购买体力");

		//注册回调
		if(isFunMode)
		{	
			// isFunMode picks the battle the cancel button starts, so declining to buy energy
			// still enters the same mode the player clicked.
			EventDelegate cancelCallBack = new EventDelegate(BeginBattleFunMode);
			GUICommonManager.Instance.RegisterDialogCancelCallback(cancelCallBack);
		}
		else
		{
			EventDelegate cancelCallBack = new EventDelegate(BeginBattleNormal);
			GUICommonManager.Instance.RegisterDialogCancelCallback(cancelCallBack);
		}
		// The OK button leads to the energy purchase instead of a battle.
		EventDelegate okCallBack = new EventDelegate(GoBuyEnergy);
		GUICommonManager.Instance.RegisterDialogOKCallback(okCallBack);
		return false;
	}
	
	public void BeginBattleNormal()
	{
		// Mode is read later by GUIMainMatch to choose its arena label, tip text and bottom
		// collider; fun mode sends 1 here instead of 0.
		ToolKitNWHelper.Instance.RequestBeginBattle(0);
		GUIMainMatchManager.Instance.Mode = GameControllerHelper.BattleMode.FM_NORMAL;
	}

	public void BeginBattleFunMode()
	{
		// The click sound lives here rather than in OnClickFunMode, so it also plays when fun mode
		// is entered through the dialog's cancel callback.
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2); 
		
		ToolKitNWHelper.Instance.RequestBeginBattle(1);
		GUIMainMatchManager.Instance.Mode = GameControllerHelper.BattleMode.FM_FUNMODE;
	}
	
	public void GoBuyEnergy()
	{
		GUICommonManager.Instance.GoBuyEnergy();
	}


	public void OnClickTrain()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2); 
		
		GUIMainCityManager.Instance.ShowTrainingDialog();
	}
	
	public void OnClickHonorRankingBtn()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2); 
		
        GUIRankingManager.Instance.Show();
    }


    public void OnClickSettingBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        GUIMainCityManager.Instance.ShowSetting();
    }


    public void OnClickReport()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        GUIMainCityManager.Instance.ShowActivityLog();
    }

    public void OnClickTournament()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUITournamentManager.Instance.ShowTournament();
    }


    public void OnClickTaskBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2); 
		
        GUIMainCityManager.Instance.ShowTask();
    }

    public void OnClickFacebookBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        GUIMainCityManager.Instance.ShowFacebook();
    }

    public void OnClickFirstRechargeBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUIMainCityManager.Instance.ShowFirstRecharge();
    }

    public void OnClickActivityBtn()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUIMainCityManager.Instance.ShowActivity();
    }


	public void Refresh()
	{
		// Guards every caller, including Show, against updating a panel that is not active and
		// enabled.
		if(!isActiveAndEnabled)
		{
			return;
		}

        // Stops any coroutines still running on this component before the panel is rebuilt.
        StopAllCoroutines();

        mb_vFacebookBtn.SetActive(false);		//暂时屏蔽Facebook功能

        // The sprite name is looked up through localization, so the age-limit icon can differ by
        // language.
        mb_vAgeLimit.spriteName = LangLocalize.Get("UI_图标_年龄限制");
        //竞技场名称
        mb_vArenaName.text = LangLocalize.Get(GameControllerHelper.GetCurArenaName());
        mb_vArenaIcon.spriteName = GameControllerHelper.GetCurArenaIcon();
        //训练中
        if (ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
        {
            mb_vTrainingProgress.SetActive(true);
            RefreshTrainingProgress();
            mb_vArenaMode.text = GUIHelper.TRAINING_MODE;
        }
        else
        {
            mb_vTrainingProgress.SetActive(false);

            mb_vArenaMode.text = GUIHelper.ARENA_MODE;
        }
        RefreshChest();
        RefreshTask();

        if (!ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
        {
            //获取新的时间戳，便于计算是否是第2天登录
            int curTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();
            // Day index in whole 86400-second days; for example curTime 172800 gives day 2.
            int curDay = curTime / 86400;
            int lastDay = 0;
            // With an empty stored timestamp lastDay stays 0, so any current day counts as new.
            if (string.Empty != UserInfo.Instance.LastLoginTimeStamp)
            {
                try
                {
                    // Convert.ToInt32 throws on text that is not a valid 32-bit integer; the catch
                    // logs it and leaves lastDay at 0, which again treats today as a new day.
                    lastDay = Convert.ToInt32(UserInfo.Instance.LastLoginTimeStamp) / 86400;
                }
                catch (Exception ex)
                {
                    ToolKitBaseDebugManager.LogError(ex);
                }
            }

            // Opens sign-in only when the day index has advanced and signing is available; e.g.
            // stored 86399 is day 0 and current 86400 is day 1, so 1 > 0 passes. The timestamp is
            // saved only in this branch, so a later Refresh on the same day does not reopen it.
            if ((curDay - lastDay) > 0 && ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_bCanSignDay)
            {
                GUIMainCityManager.Instance.ShowSignIn();
                UserInfo.Instance.LastLoginTimeStamp = curTime.ToString();
            }

        }

        //播放竞技场变化动画
        GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_ARENA_CHANGE);

        // Rechecked after ShowSignIn and the arena-change event above, so the chest-gain event is
        // raised only if this panel is still active and enabled.
        if (isActiveAndEnabled)
        {
            GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_GET_CHEST);
        }

        RefreshSign();
        RefreshActivitySign();
        RefreshFacebookSign();
        //训练按钮，训练期间屏蔽
        bool settingBtnActive = !ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining();
        mb_vFirstRechargeBtn.SetActive(settingBtnActive);
        mb_vSignBtn.SetActive(settingBtnActive);
        mb_vActivityBtn.SetActive(settingBtnActive);
        // Re-lays out the top-row grid after the buttons inside it were shown or hidden.
        mb_vTopBtnGrid.Reposition();
        mb_vQuest.SetActive(settingBtnActive);
        mb_vFunMode.SetActive(settingBtnActive);
        mb_vTraining.SetActive(settingBtnActive);
        mb_vTournament.SetActive(settingBtnActive);
        // Sets the first-recharge button's final visibility: it is also hidden once the
        // first-recharge flag is set.
        RefreshFirstRechargeBtn();
    }

    /// <summary>
    /// Each marker simply mirrors one boolean on the player's assets.
    /// </summary>
    public void RefreshSign()
    {
		//邮件标示
        if (ControlCenter.Instance.mb_vPlayer.mb_vMailAsset.Sign)
        {
            mb_vMailSign.SetActive(true);
        }
        else
        {
            mb_vMailSign.SetActive(false);
        }

        //签到标示
        if (ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset.mb_bCanSignDay)
        {
            mb_vSignInSign.SetActive(true);
        }
        else
        {
            mb_vSignInSign.SetActive(false);
        }

        //充值标示
        if(ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeSign)
        {
            mb_vFirstRechargeSign.SetActive(true);
        }
        else
        {
            mb_vFirstRechargeSign.SetActive(false);
        }
		
    }

    public void RefreshActivitySign()
    {
        mb_vActivitySign.SetActive(ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.IsCommonActivityCanGet);
    }

    /// <summary>
    /// Takes the IDs of tasks whose config sub-type is 3 (kept as facebookLike) or 4
    /// (facebookShare), with the last match winning and -1 meaning none. The marker shows when any
    /// waiting-chest entry equals either ID; e.g. task 5 of type 3, task 9 of type 4 and waiting
    /// entries [9, 12] give count 1, so it is shown.
    /// </summary>
    public void RefreshFacebookSign()
    {
        int facebookLike = -1;
        int facebookShare = -1;

        foreach (Protocol.ST_TaskAssetEntry_PB newTask in ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vTaskList)
        {
            ConfigTaskList.DataEntry taskEntry = ToolKitBaseDBManager.Instance.ConfigInfoTaskList.GetEntryPtr(newTask.TaskID);
            if (taskEntry.mb_iSubTaskType == 3)
            {
                facebookLike = newTask.TaskID;
            }
            if (taskEntry.mb_iSubTaskType == 4)
            {
                facebookShare = newTask.TaskID;
            }
        }

        int count = 0;
        for (int i = 0; i < ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vWaitingChests.Count; i++)
        {
            if(ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vWaitingChests[i] == facebookLike || ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vWaitingChests[i] == facebookShare)
            {
                count++;
            } 
        }

        mb_vFacebookSign.SetActive(count > 0);
    }

    //刷新新手教学进度
    public void RefreshTrainingProgress()
    {
        AssetHelper.TrainingAsset vTrainingAsset = ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset;

        // The float casts avoid integer division, which would give 0 until progress reached the
        // maximum; if the maximum were 10, progress 3 fills 0.3.
        this.mb_vTrainingFill.fillAmount = (float)vTrainingAsset.mb_iTrainingProgress / (float)AssetHelper.MAX_TRAINING_PROGRESS;
        // Shows progress and maximum joined by GUIHelper.SYMBOL_SLASH.
        this.mb_vTrainingHint.text = vTrainingAsset.mb_iTrainingProgress + GUIHelper.SYMBOL_SLASH + AssetHelper.MAX_TRAINING_PROGRESS;
    }

    public void RefreshChest()
    {
        //箱子数量
        mb_vChestCount.text = ControlCenter.Instance.mb_vPlayer.mb_vChestAsset.mb_vChestList.Count.ToString();

        // Only the first chest in the list is bound to the button.
        if (ControlCenter.Instance.mb_vPlayer.mb_vChestAsset.mb_vChestList.Count > 0)
        {
            ST_ChestEntry_PB tempEntry = ControlCenter.Instance.mb_vPlayer.mb_vChestAsset.mb_vChestList[0];

            // Clearing first keeps repeated refreshes from stacking several handlers on the
            // button.
            mb_vChestBtn.onClick.Clear();
            // Binds by method name; parameters[0] and [1] fill OnClickChest's eType and iLevel in
            // order, so renaming that method or reordering its parameters breaks this binding at
            // run time.
            EventDelegate OnClickChestDelegate = new EventDelegate(this, "OnClickChest");
            OnClickChestDelegate.parameters[0] = new EventDelegate.Parameter(tempEntry.ChestType);
            OnClickChestDelegate.parameters[1] = new EventDelegate.Parameter(tempEntry.Level);
            mb_vChestBtn.onClick.Add(OnClickChestDelegate);
        }
        else
        {
            mb_vChestBtn.onClick.Clear();
            EventDelegate OnClickChestButNoChestDelegate = new EventDelegate(this, "OnClickChestButNoChest");
            mb_vChestBtn.onClick.Add(OnClickChestButNoChestDelegate);
        }
    }

    /// <summary>
    /// Hidden once the first recharge has been made or while tutorial training runs; shown
    /// otherwise.
    /// </summary>
    public void RefreshFirstRechargeBtn()
    {
        //已经充过1分钱
        if (ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeFlag || ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
        {
            mb_vFirstRechargeBtn.SetActive(false);
        }
        else
        {
            mb_vFirstRechargeBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Receives the type and level of the chest that RefreshChest bound to the button.
    /// </summary>
    public void OnClickChest(GameControllerHelper.ChestType eType, int iLevel)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        
        GUICommonManager.Instance.ShowChestOpenDialog(eType, iLevel);
    }

    /// <summary>
    /// Bound by RefreshChest when the chest list is empty.
    /// </summary>
    public void OnClickChestButNoChest()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        //新手指导中无需提示
        if (!ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
        {
            //战斗或训练，使用回调是否进入商店
            GUICommonManager.Instance.ShowGameDialog(GUIHelper.NO_CHEST_STRING, GUIHelper.GameDialogType.GDT_CONFIRM);
            // OK sends the player to the shop's chest section.
            EventDelegate OkCallBack = new EventDelegate(ConfirmGoToShop);
            GUICommonManager.Instance.RegisterDialogOKCallback(OkCallBack);
        }

        return;
    }

    public void ConfirmGoToShop()
    {
        // Opens the shop the same way its bottom-bar button does, then scrolls it to the chest
        // section.
        GUITopBottomManager.Instance.MainBottom.OnClickShopBtn();
        GUIShopManager.Instance.Shop.ScrollToChest();
    }

    public void OnClickArena()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        //把主城和上导航栏画面隐藏
        GUIMainCityManager.Instance.Hide();
        GUITopBottomManager.Instance.Hide();
        GUIMainCityManager.Instance.ShowArena(false);
    }

    public void OnClickProfile()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        //显示头像信息先
        ToolKitNWHelper.Instance.RequestPlayerProfile((int)ControlCenter.Instance.mb_vPlayer.UID);

        GUIProfileManager.Instance.Show();
    }


    public void OnClickQuit()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        
        Application.Quit();
    }

    /// <summary>
    /// Counts the waiting-chest entries that are not the two task IDs RefreshFacebookSign looks
    /// for, so the two methods split the same list between them; e.g. facebookShare 9 and waiting
    /// entries [9, 12, 15] give count 2 and the label "2".
    /// </summary>
    public void RefreshTask()
    {
        int facebookLike = -1;
        int facebookShare = -1;

        foreach (Protocol.ST_TaskAssetEntry_PB newTask in ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vTaskList)
        {
            ConfigTaskList.DataEntry taskEntry = ToolKitBaseDBManager.Instance.ConfigInfoTaskList.GetEntryPtr(newTask.TaskID);
            if (taskEntry.mb_iSubTaskType == 3)
            {
                facebookLike = newTask.TaskID;
            }
            if (taskEntry.mb_iSubTaskType == 4)
            {
                facebookShare = newTask.TaskID;
            }
        }

        int count = 0;
        for (int i = 0; i < ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vWaitingChests.Count; i++ )
        {
            if (ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vWaitingChests[i] == facebookLike || ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset.mb_vWaitingChests[i] == facebookShare)
            {
                continue;
            }
            count++;
        }

        if (count > 0)
        {
            mb_vTaskFinishAndNotGetYetCount.gameObject.SetActive(true);
            mb_vTaskFinishAndNotGetYetCount.text = count.ToString();
        }
        else
        {
            mb_vTaskFinishAndNotGetYetCount.gameObject.SetActive(false);
        }
    }

    public void OnDrag(Vector2 delta)
    {
        //向左滑动切换到卡牌界面
        if (Mathf.Abs(delta.x) > 10f && delta.x < 0f)
        {
            GUITopBottomManager.Instance.MainBottom.OnClickCardBtn();
        }
    }

    public void OnDragEnd()
    {
        ToolKitBaseDebugManager.LogError("Drag End");
    }

    /// <summary>
    /// Opens sign-in directly, without the per-day check in Refresh and without updating
    /// LastLoginTimeStamp.
    /// </summary>
    public void OnSignInClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUIMainCityManager.Instance.ShowSignIn();
    }
	
}
