/*
 * Gives one shared access point to the common pop-up panels. Each panel is created on first use
 * through GUIFactory.AllocGUI with a prefab name and then cached in a private field. The Show and
 * Hide helpers reach panels through these lazy properties, so calling them can allocate a panel.
 * The class also keeps a capped list of log lines that ShowLog puts into the dialog, and spawns
 * batches of flying icons. It also sends shortage prompts to the shop or the energy panel after
 * checking player state held by ControlCenter.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUICommonManager 
{
    private static GUICommonManager mb_skInstance = new GUICommonManager();
    public static GUICommonManager Instance { get { return mb_skInstance; } }
    
    private GUIDialog mb_vDialog;
    public GUIDebugLine mb_vDebugLine;

    /// <summary>
    /// Every panel property here works the same way. The first read allocates the prefab through
    /// the factory into the backing field, and later reads return the cached object. If the field
    /// is still null after allocation, the next read tries again.
    /// </summary>
    public GUIBadNetwork BadNetwork
    {
        get
        {
            if(mb_vBadNetWork == null)
            {
                GUIFactory.Instance.AllocGUI<GUIBadNetwork>("GUIBadNetwork", ref mb_vBadNetWork);
            }
            return mb_vBadNetWork;
        }
    }
    
    public GUIDialog Dialog
    {
        get
        {
            if (mb_vDialog == null)
            {
                GUIFactory.Instance.AllocGUI<GUIDialog>("GUIDialog", ref mb_vDialog);
            }
            return mb_vDialog;
        }
    }
    private GUIBuyEnergy mb_vBuyEnergy;
    public GUIBuyEnergy BuyEnergy
    {
        get
        {
            if (mb_vBuyEnergy == null)
            {
                GUIFactory.Instance.AllocGUI<GUIBuyEnergy>("GUIBuyEnergy", ref mb_vBuyEnergy);
            }
            return mb_vBuyEnergy;
        }
    }
    private GUIWarning mb_vWarning;
    public GUIWarning Warning
    {
        get
        {
            if (mb_vWarning == null)
            {
                GUIFactory.Instance.AllocGUI<GUIWarning>("GUIWarning", ref mb_vWarning);
            }
            return mb_vWarning;
        }
    }

    private GUIBadNetwork mb_vBadNetWork;
    private GUIChestDialog mb_vChestDialog;
    public GUIChestDialog ChestDialog
    {
        get
        {
            if (mb_vChestDialog == null)
            {
                GUIFactory.Instance.AllocGUI<GUIChestDialog>("GUIChestDialog", ref mb_vChestDialog);
            }
            return mb_vChestDialog;
        }
    }
    private GUIPlayerUpgrade mb_vPlayerUpdate;
    public GUIPlayerUpgrade PlayerUpgrade
    {
        get
        {
            if (mb_vPlayerUpdate == null)
            {
                GUIFactory.Instance.AllocGUI<GUIPlayerUpgrade>("GUIPlayerUpgrade", ref mb_vPlayerUpdate);
            }
            return mb_vPlayerUpdate;
        }
    }

    private GUIChestOpen mb_vChestOpen;
    public GUIChestOpen ChestOpen
    {
        get
        {
            if (mb_vChestOpen == null)
            {
                GUIFactory.Instance.AllocGUI<GUIChestOpen>("GUIChestOpen", ref mb_vChestOpen);
            }
            return mb_vChestOpen;
        }
    }

    private GUIGetChest mb_vGetChest;
    public GUIGetChest GetChest
    {
        get
        {
            if (mb_vGetChest == null)
            {
                GUIFactory.Instance.AllocGUI<GUIGetChest>("GUIGetChest", ref mb_vGetChest);
            }
            return mb_vGetChest;
        }
    }

    private GUIStuffTip mb_vStuffTip;
    public GUIStuffTip StuffTip
    {
        get
        {
            if (mb_vStuffTip == null)
            {
                GUIFactory.Instance.AllocGUI<GUIStuffTip>("GUIStuffTip", ref mb_vStuffTip);
            }
            return mb_vStuffTip;
        }
    }


    private GUILamp mb_vLamp;
    public GUILamp Lamp
    {
        get
        {
            if (null == mb_vLamp)
            {
                // This loads the prefab named GUIScrollText, the same string GUIPrefabNames keeps
                // as mb_cvLamp, rather than a name that matches the type.
                GUIFactory.Instance.AllocGUI<GUILamp>("GUIScrollText", ref mb_vLamp);
            }

            return mb_vLamp;
        }
    }

    /// <summary>
    /// Only ChestOpen is checked, and any other value falls through to false. A panel that was
    /// never allocated also counts as not visible, and this check does not create it.
    /// </summary>
    public bool GUIVisible(GUIType eType)
    {
        switch (eType)
        {
            case GUIType.ChestOpen:
                {
                    if (mb_vChestOpen != null && mb_vChestOpen.mb_bVisibled)
                    {

                        return true;
                    }
                }
                break;

                
        }

        return false;
    }
	/// <summary>
	/// Only the chest open, player upgrade, get chest, chest dialog and lamp panels are hidden. The
	/// fields are read directly, so panels never allocated stay unallocated, and the dialog,
	/// warning, energy, network and tip panels are left as they are.
	/// </summary>
	public void Hide()
    {
        if (mb_vChestOpen != null) mb_vChestOpen.Hide();
        if (mb_vPlayerUpdate != null) mb_vPlayerUpdate.Hide();
        if (mb_vGetChest != null) mb_vGetChest.Hide();
        if (mb_vChestDialog != null) mb_vChestDialog.Hide();
        if (mb_vLamp != null) mb_vLamp.Hide();
    }
	
	/// <summary>
	/// On-screen log lines, the latest MAX_LOG_LINES kept.
	/// </summary>
	public List<string> mb_vLogList = new List<string>();
	private const int MAX_LOG_LINES = 20;

	public void AddLog(string content)
    {
        mb_vLogList.Add(content);
        // The trim happens after adding, so the list never holds more than MAX_LOG_LINES. The 21st
        // call drops the oldest entry and keeps 20.
        if (mb_vLogList.Count > MAX_LOG_LINES)
        {
            mb_vLogList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Shows the kept log lines in the tip dialog. It runs inside the log callback, so a dialog
    /// that can't open yet is skipped rather than logging a new error.
    /// </summary>
    public void ShowLog()
    {
        try
        {
            // Lines are joined with newlines, so entries a and b become a\nb, and the result is
            // shown as a tip dialog.
            ShowGameDialog(string.Join("\n", mb_vLogList.ToArray()), GUIHelper.GameDialogType.GDT_TIP);
        }
        catch (System.Exception)
        {
        }
    }

    public void ShowBadNetwork()
    {
        // This sets the panel's GameObject active directly instead of calling Show or Hide.
        // HideBadNetwork does the same, so even hiding allocates the panel on first use.
        BadNetwork.gameObject.SetActive(true);
    }

    public void HideBadNetwork()
    {
        BadNetwork.gameObject.SetActive(false);
    }
    public void ShowGameDialog(string str, GUIHelper.GameDialogType eType)
    {
        Dialog.ShowDialog(str, eType, "取消", "确定");
    }

    public void ShowGameDialog(string str, GUIHelper.GameDialogType eType, string sLeftTxt, string sRightTxt)
    {
        Dialog.ShowDialog(str, eType, sLeftTxt, sRightTxt);
    }
    public void ShowChestDialog(Protocol.ST_ChestEntry_PB vChest)
    {
        ChestDialog.Show();
        ChestDialog.Refresh(vChest);
    }

    public void ShowBuyEnnergy()
    {
        BuyEnergy.Show();
    }

    /// <summary>
    /// The buy and open chest helpers differ only in the last flag they pass to RefreshShopChest.
    /// </summary>
    public void ShowChestBuyDialog(GameControllerHelper.ChestType eType,int iLevel)
    {
        ChestDialog.Show();
        ChestDialog.RefreshShopChest(eType,iLevel,false);//购买宝箱 不打开后续流程
    }

    public void ShowChestOpenDialog(GameControllerHelper.ChestType eType, int iLevel)
    {
        ChestDialog.Show();
        ChestDialog.RefreshShopChest(eType, iLevel,true);//购买宝箱后打开
    }

    public void AddRollingInfo(Protocol.ST_Lamp_PB vInfoPB)
    {
        Lamp.AddRollingInfo(vInfoPB);
    }

    public void HideChestDialog()
    {
        ChestDialog.Hide();
    }

    public void ShowPlayerLevelUp(int iOldLevel,int iNewLevel)
    {
        PlayerUpgrade.Show();
        PlayerUpgrade.Refresh(iOldLevel,iNewLevel);
    }

    public void HidePlayerLevelUp()
    {
        PlayerUpgrade.Hide();
    }

    public void SetWarningLine(string str, GUIHelper.WaringType eType)
    {
        Warning.SetWarningLine(str, eType);
        Warning.Show();
    }

    public void RegisterDialogOKCallback(EventDelegate vEvent)
    {
        // The delegate is appended to the OK list of the single cached dialog that every caller
        // shares; it does not replace what is already there.
        Dialog.onClickOK.Add(vEvent);
    }
    public void RegisterDialogCancelCallback(EventDelegate vEvent)
    {
        Dialog.onClickRefuse.Add(vEvent);
    }
    public void ShowGetChest(int iChestType)
    {
        GetChest.Show();
        GetChest.Refresh(iChestType);
    }

    public enum GUIType
    {
        ChestOpen = 0,
    }

    /// <summary>
    /// Icons from the previous call are deallocated before new ones spawn, so only one batch is
    /// alive at a time. The count is iAddCount / 4 with integer division, capped at 10: 25 gives 6
    /// icons and 3 gives none. A negative count gives a negative length, so the loop does not run.
    /// </summary>
    public void ShowFlyingIcons(string vIcon, int iAddCount)
    {
        for (int i = 0; i < mb_vFlyingIcons.Count; i++)
        {
            GUIFlyingIcon vFlyIcon = mb_vFlyingIcons[i];
            GUIFactory.Instance.DeallocGUI(ref vFlyIcon);
        }

        mb_vFlyingIcons.Clear();

        //最高10个
        int iLen = iAddCount / 4;
        if (iLen > 10) iLen = 10;

        for (int i = 0; i < iLen; i++)
        {
            GUIFlyingIcon vFlyingICon = null;
            GUIFactory.Instance.AllocGUI<GUIFlyingIcon>("GUIFlyingIcon", ref vFlyingICon);

            if (null != vFlyingICon)
            {
                // Each icon starts 0.05 seconds after the one before it, so six icons start at 0,
                // 0.05 and so on up to 0.25 seconds.
                float fShowTime = i * 0.05f;
                if (fShowTime > 1) fShowTime = 1;
                vFlyingICon.DelayShow(vIcon, fShowTime);

                // Only icons that allocated are tracked, so the next call deallocates exactly
                // these.
                mb_vFlyingIcons.Add(vFlyingICon);
            }
        }
    }

    private List<GUIFlyingIcon> mb_vFlyingIcons = new List<GUIFlyingIcon>();

    /// <summary>
    /// 确认是否购买金币
    /// </summary>
    public void ConfirmToBuyGold()
    {
        // The dialog is shown first and the OK delegate is registered after it; OnClickBuyGold
        // runs when the player confirms.
        Instance.ShowGameDialog(GUIHelper.GOLD_NOT_ENOUGH, GUIHelper.GameDialogType.GDT_CONFIRM);
        Instance.RegisterDialogOKCallback(new EventDelegate(OnClickBuyGold));
    }

    /// <summary>
    /// 确认是否购买钻石
    /// </summary>
    public void ConfirmToBuyDiamond()
    {
        Instance.ShowGameDialog(GUIHelper.DIAMOND_NOT_ENOUGH, GUIHelper.GameDialogType.GDT_CONFIRM);
        Instance.RegisterDialogOKCallback(new EventDelegate(OnClickBuyDiamond));
    }

    /// <summary>
    /// 去购买体力
    /// </summary>
    public void GoBuyEnergy()
    {
        // Three cases are checked in order. Energy at or above the maximum shows a warning line,
        // and no remaining purchase count shows a tip dialog. Otherwise a click sound plays and
        // the energy panel opens.
        if (ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iCurEnergy >= ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iMaxEnergy)//体力已满
        {
            Instance.SetWarningLine(GUIHelper.BUY_ENERGY_FAIL_MAXENERGY, GUIHelper.WaringType.WT_SUCCESS);
        }
        else
        {
            int iCount = ControlCenter.Instance.mb_vPlayer.mb_vBuyAsset.mb_iEnergyRemainCount;

            if (iCount <= 0)//打开弹窗
            {
                string sTempTxt = LangLocalize.Get("今天体力购买次数已用完\n明天再来吧!");
                Instance.ShowGameDialog(sTempTxt, GUIHelper.GameDialogType.GDT_TIP);
            }
            else//弹出购买体力的界面
            {
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1f, 1, null);
                Instance.ShowBuyEnnergy();
            }
        }
    }

    /// <summary>
    /// 点击购买金币
    /// </summary>
    public void OnClickBuyGold()
    {
        // Outside tutorial training, the tips are hidden and the shop opens through the bottom
        // bar's shop button, and only then does it scroll to gold. During training, an error sound
        // and a warning line are shown instead.
        if (!ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())    //教学模式期间不开启
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1f, 1, null);
            GUIShopManager.Instance.Shop.OnClickHideTips();
            GUITopBottomManager.Instance.MainBottom.OnClickShopBtn();
            GUIShopManager.Instance.Shop.ScrollToGold();
        }
        else
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1f, 1, null);
            Instance.SetWarningLine(GUIHelper.FUNC_OPEN_TIP, GUIHelper.WaringType.WT_WARN);
        }
    }

    /// <summary>
    /// 点击购买钻石
    /// </summary>
    public void OnClickBuyDiamond()
    {
        // This follows the same flow as OnClickBuyGold but ends with a scroll to the diamond
        // section.
        if (!ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())    //教学模式期间不开启
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1f, 1, null);
            GUIShopManager.Instance.Shop.OnClickHideTips();
            GUITopBottomManager.Instance.MainBottom.OnClickShopBtn();
            GUIShopManager.Instance.Shop.ScrollToDiamond();
        }
        else
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1f, 1, null);
            Instance.SetWarningLine(GUIHelper.FUNC_OPEN_TIP, GUIHelper.WaringType.WT_WARN);
        }
    }

    public void ShowReward(Protocol.ST_Vector3Int_PB vReward, Transform vTargetTransform = null)
    {
        // The tip goes to the target's world position when a target is given, otherwise to its
        // local origin. This positioning, and any allocation it triggers, happens even when no tip
        // is then shown.
        if(null != vTargetTransform)
        {
            StuffTip.transform.position = vTargetTransform.position;
        }
        else
        {
            StuffTip.transform.localPosition = Vector3.zero;
        }

        // A tip is shown only when the reward's X is 3. Its Z is passed through to ShowTip along
        // with a fixed title, description and purple rank.
        if (vReward.X == 3)
        {
            StuffTip.ShowTip("宝箱", "打开可获得各种卡牌", vReward.Z, GUIHelper.RANK_PURPLE);
        }
    }

    public void HideReward()
    {
        StuffTip.Hide();
    }

    public void UpdateLogic()
    {
        // Reading Lamp allocates the scroll text panel on the first update if nothing created it
        // before.
        Lamp.UpdateLogic();
    }
}
