/*
 * Drives the main screen's top bar, which shows level, experience, honor, gold, diamonds, name,
 * alliance and energy, all read from ControlCenter.Instance.mb_vPlayer. Show rewinds the hint
 * tweens and calls Refresh. Refresh redraws every label unless mb_bAnimation is set; in that case
 * it updates only diamonds, so a running count-up is not overwritten. PlayAddExpAnimation and
 * PlayAddGoldAnimation start count-up coroutines that step the shown value every 0.01 s over about
 * 3 s, each paired with a sound loop that runs while a shared bool stays set. The experience
 * count-up writes the final level and experience back to the player and later raises the upgrade
 * animation event.
 */
using UnityEngine;
using System.Collections;

public class GUIMainTop : GUIBase
{
    public UILabel mb_vLevelLabel;
    public UILabel mb_vExpLabel;
    public UILabel mb_vHonorLabel;
    public UIProgressBar mb_vExpProgressBar;

    public UILabel mb_vGoldLabel;

    public UILabel mb_vDiamondLable;

    public UILabel mb_vCharName;

    public UILabel mb_vAllianceName;

    public UILabel mb_vEnergy;

    public UILabel mb_vEnergyTime;

    public UIProgressBar mb_vEnergyProgressBar;

    public UISprite mb_vGoldSpr;

    public UISprite mb_vExpSpr;

    public TweenAlpha mb_vHintTweenAlpha;

    public TweenScale mb_vHintTweenScale;

    public UILabel mb_vHintDesc;

    /// <summary>
    /// Experience earned within the current level as shown, not the player's total; AddExp advances
    /// it tick by tick.
    /// </summary>
    private uint mb_uiExp;

    /// <summary>
    /// Level as shown; AddExp raises it ahead of the player's own level, which it writes only when
    /// counting ends.
    /// </summary>
    private uint mb_uiCurLevel;

    /// <summary>
    /// Keeps AddExpMusic looping; AddExp sets it true before its first wait and false when done,
    /// and AddGold copies it into mb_bAnimation.
    /// </summary>
    private bool mb_bPlayAddExpMusic = false;
    /// <summary>
    /// Set by Refresh when the bar is full; AddExp then exits at once and changes nothing.
    /// </summary>
    private bool mb_bLevelMax = false;

    //gold相关
    private int mb_iGold;
    /// <summary>
    /// Keeps AddGoldMusic looping while AddGold runs; AddExp copies it into mb_bAnimation so the
    /// flag stays set while gold is still counting.
    /// </summary>
    private bool mb_bPlayAddGoldMusic = false;

    /// <summary>
    /// True while either count-up runs, and Refresh then updates only the diamond label. Each
    /// routine sets it to the other routine's music flag when it finishes, so it clears only after
    /// both are done.
    /// </summary>
    private bool mb_bAnimation = false;

    /// <summary>
    /// The running energy countdown; Refresh stops it before starting a new one.
    /// </summary>
    private IEnumerator mb_vLefTimeTickRoutine;

    public enum TipsType
    {
        Exp,
        Honor,
        Energy,
    }

    public override void Show()
    {
        base.Show();

        // Rewinds both hint tweens to their start state when the bar is shown.
        mb_vHintTweenAlpha.ResetToBeginning();
        mb_vHintTweenScale.ResetToBeginning();

        // Clears a flag that an interrupted count-up may have left set, so the Refresh below does
        // a full redraw.
        mb_bAnimation = false;
        Refresh();
    }

    /// <summary>
    /// Gold icon position for effects: the world offset from this panel is divided by lossyScale.x
    /// to undo the panel's scale (x only, so a uniform scale is assumed), then the top anchor
    /// position divided by GUIManager.Instance.Scale is added.
    /// </summary>
    public Vector3 FindGoldPosition()
    {
        float fScreenHeigth = Camera.main.pixelHeight;
        Vector3 vAnchorTopVector = GUIFactory.Instance.GetAnchorPosition(GUIFactory.AnchorType.AT_TOP);
        Vector3 vPosition = (mb_vGoldSpr.transform.position - this.transform.position) / this.transform.lossyScale.x
                                    + vAnchorTopVector / GUIManager.Instance.Scale;

        return vPosition;
    }

    /// <summary>
    /// Same computation as FindGoldPosition, using the experience icon.
    /// </summary>
    public Vector3 FindExpPosition()
    {
        float fScreenHeigth = Camera.main.pixelHeight;
        Vector3 vAnchorTopVector = GUIFactory.Instance.GetAnchorPosition(GUIFactory.AnchorType.AT_TOP);
        Vector3 vPosition = (mb_vExpSpr.transform.position - this.transform.position) / this.transform.lossyScale.x
                            + vAnchorTopVector / GUIManager.Instance.Scale;

        return vPosition;
    }

    public void Refresh()
    {
        // Diamonds update on every call, even during a count-up, since no animation drives that
        // label.
        mb_vDiamondLable.text = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.DIAMOND).ToString();

        if (!mb_bAnimation)
        {
            mb_uiCurLevel = ControlCenter.Instance.mb_vPlayer.Level;
            // Converts the player's total experience into progress within the current level.
            mb_uiExp = ConfigHelper.GetPlayerCurLevelExp(ControlCenter.Instance.mb_vPlayer.Exp, mb_uiCurLevel);

            mb_vLevelLabel.text = ControlCenter.Instance.mb_vPlayer.Level.ToString();
			mb_vHonorLabel.text = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iCurHonorCount.ToString();


            // Fill ratio: for example, 40 into a level needing 200 gives 0.2 and the label
            // "40/200".
            mb_vExpProgressBar.value = (float)mb_uiExp / ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);
            // A full bar shows the localized Max text and sets mb_bLevelMax, which makes later
            // AddExp calls do nothing.
            if (mb_vExpProgressBar.value >= 1.0f)
            {
                mb_vExpLabel.text = LangLocalize.Get("Max");
                mb_bLevelMax = true;
            }
            else
            {
                mb_vExpLabel.text = mb_uiExp.ToString() + "/" + ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel).ToString();
                mb_bLevelMax = false;
            }

            // Kept as the start value for the next gold count-up, cast to int.
            mb_iGold = (int)ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY);
            mb_vGoldLabel.text = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.GetCash(AssetHelper.CurrencyEnum.MONEY).ToString();

            mb_vCharName.text = LangLocalize.Get(ControlCenter.Instance.mb_vPlayer.CharName);

            // An empty alliance name shows a localized placeholder instead of blank text.
            if (ControlCenter.Instance.mb_vPlayer.mb_vAllianceAsset.mb_vAllianceName == string.Empty)
            {
                mb_vAllianceName.text = LangLocalize.Get("无");
            }
            else
            {
                mb_vAllianceName.text = ControlCenter.Instance.mb_vPlayer.mb_vAllianceAsset.mb_vAllianceName;
            }

            RefreshEnergy();

            // Stops the previous energy countdown before starting a new one, so two timers never
            // write the same label; running count-up coroutines are left alone.
            if (mb_vLefTimeTickRoutine != null)
            {
                StopCoroutine(mb_vLefTimeTickRoutine);
            }

            // Below maximum, the countdown runs for the end time minus the current second, and the
            // energy text shifts left to make room for the timer. At maximum, the timer is hidden
            // and the text moves back.
            if (ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iCurEnergy < ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iMaxEnergy)
            {
                mb_vLefTimeTickRoutine = LefTimeTick(ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iEndTime - ToolKitBaseTimeManager.Instance.GetCurrentSec());
                StartCoroutine(mb_vLefTimeTickRoutine);
                mb_vEnergyTime.gameObject.SetActive(true);
                mb_vEnergy.gameObject.transform.localPosition = new Vector3(-52, 0, 0);
            }
            else
            {
                mb_vEnergyTime.gameObject.SetActive(false);
                mb_vEnergy.gameObject.transform.localPosition = new Vector3(-21, 0, 0);
            }
        }
    }

    /// <summary>
    /// Only the difference uiEndExp - uiStartExp is used; counting starts from the shown mb_uiExp.
    /// Unlike the side panels, this does not stop running coroutines first. AddExp must start
    /// first, because StartCoroutine runs it to its first wait, so the music flag is already set
    /// when AddExpMusic checks it.
    /// </summary>
    public void PlayAddExpAnimation(uint uiStartExp, uint uiEndExp)
    {
        StartCoroutine(AddExp(uiStartExp, uiEndExp, 3f));
        StartCoroutine(AddExpMusic());
    }

    /// <summary>
    /// Counts from the shown gold to shown gold plus iAddCount; only the label changes, and the
    /// cash asset is not written here.
    /// </summary>
    public void PlayAddGoldAnimation(int iAddCount)
    {
        StartCoroutine(AddGold(mb_iGold, mb_iGold + iAddCount, 3f));
        StartCoroutine(AddGoldMusic());
    }

    /// <summary>
    /// The label shows current/max and the bar shows current divided by max as a float, e.g. 3 of 5
    /// gives "3/5" and 0.6. A max of 0 gives infinity or NaN rather than an exception.
    /// </summary>
    public void RefreshEnergy()
    {
        mb_vEnergy.text = ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iCurEnergy.ToString() + "/"
                            + ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iMaxEnergy.ToString();
        mb_vEnergyProgressBar.value = (float)ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iCurEnergy
                                        / ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset.mb_iMaxEnergy;
    }

    /// <summary>
    /// A gain of 1 finishes before the first wait, so the music flag is already false when
    /// AddExpMusic starts and no sound plays.
    /// </summary>
    IEnumerator AddExp(uint uiStartCount, uint uiEndCount, float fTime)
    {
        if (mb_bLevelMax)
        {
            yield break;
        }

        mb_bAnimation = true;

        float fInt = 0.01f;
        uint uiTotolCount = uiEndCount - uiStartCount;
        uint uiAddCount = uiTotolCount;
        uint uiAddStep = 1;
        uint uiCurLevelEndExp = ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);

        // The step size targets fTime / fInt = 300 ticks. A gain of 1000 exceeds 300, so the step
        // is ceil(1000 / 300) = 4 and counting takes 250 ticks; a gain of 100 keeps step 1.
        if (uiEndCount - uiStartCount > Mathf.FloorToInt(fTime / fInt))
        {
            uiAddStep = (uint)(Mathf.FloorToInt(Mathf.Ceil((float)(uiEndCount - uiStartCount) / (float)(fTime / fInt))));
        }

        mb_bPlayAddExpMusic = true;
        while (true)
        {
            // The last step is trimmed to what remains, so the total added equals the gain
            // exactly.
            if (uiTotolCount <= uiAddStep)
            {
                uiAddStep = uiTotolCount;
            }

            uiTotolCount -= uiAddStep;
            mb_uiExp += uiAddStep;

            mb_vExpLabel.text = mb_uiExp.ToString() + "/" + ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel).ToString();
            mb_vExpProgressBar.value = (float)mb_uiExp / ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);
            
            // Crossing the requirement carries the remainder into the next level. For example, 90
            // of 100 plus a step of 30 gives 120, so the display becomes 20 at the next level with
            // that level's requirement.
            if (mb_uiExp >= uiCurLevelEndExp)
            {
                mb_uiExp = mb_uiExp - uiCurLevelEndExp;
                mb_uiCurLevel++;
                uiCurLevelEndExp = ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);

                mb_vLevelLabel.text = mb_uiCurLevel.ToString();
                mb_vExpLabel.text = mb_uiExp.ToString() + "/" + ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel).ToString();
                mb_vExpProgressBar.value = (float)mb_uiExp / ConfigHelper.GetPlayerLevelUpNeedExp(mb_uiCurLevel);
            }

            if (uiTotolCount == 0u)
            {
                break;
            }

            yield return new WaitForSeconds(fInt);
        }

        // Writes the whole gain and the reached level back to the player only after counting
        // finishes; a stopped routine leaves the player unchanged.
        mb_bPlayAddExpMusic = false;
        ControlCenter.Instance.mb_vPlayer.Exp += uiAddCount;
        ControlCenter.Instance.mb_vPlayer.Level = mb_uiCurLevel;
        // Stays true if the gold count-up is still running, so Refresh keeps skipping until both
        // finish.
        mb_bAnimation = mb_bPlayAddGoldMusic;

        // Fires the upgrade animation event 3 seconds later, whether or not the level rose.
        StartCoroutine(NotifyPlayerUpgrade(3.0f));
    }

    IEnumerator NotifyPlayerUpgrade(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);

        GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_PLAYER_UPGRADE);
    }

    /// <summary>
    /// Plays the add sound every 0.2 s until AddExp clears the flag; it exits at once if the flag
    /// is already false.
    /// </summary>
    IEnumerator AddExpMusic()
    {
        while(mb_bPlayAddExpMusic)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                    GameControllerHelper.AUDIO_ADD_GOLD,
                                                    1f,
                                                    1,
                                                    null);
            yield return new WaitForSeconds(0.2f);
        }
    }


    IEnumerator AddGold(int iStartCount, int iEndCount, float fTime)
    {
        mb_bAnimation = true;

        float fInt = 0.01f;
        int iAddStep = 1;
        // Same step rule as AddExp: a gain of 900 gives a step of ceil(900 / 300) = 3.
        if (iEndCount - iStartCount > Mathf.FloorToInt(fTime / fInt))
        {
            iAddStep = Mathf.FloorToInt(Mathf.Ceil((float)(iEndCount - iStartCount) / (float)(fTime / fInt)));
        }

        mb_bPlayAddGoldMusic = true;
        while(true)
        {
            mb_iGold += iAddStep;

            mb_vGoldLabel.text = mb_iGold.ToString();

            // Overshoot is clamped to the target. A gain of 0 or less reaches this on the first
            // tick and snaps the label to the end value without any wait.
            if (mb_iGold >= iEndCount)
            {
                mb_iGold = iEndCount;
                mb_vGoldLabel.text = mb_iGold.ToString();
                mb_bPlayAddGoldMusic = false;
                break;
            }

            yield return new WaitForSeconds(fInt);
        }

        // Mirrors AddExp: the flag stays set while the experience count-up still runs.
        mb_bAnimation = mb_bPlayAddExpMusic;
    }

    IEnumerator AddGoldMusic()
    {
        while (mb_bPlayAddGoldMusic)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                    GameControllerHelper.AUDIO_ADD_GOLD,
                                                    1f,
                                                    1,
                                                    null);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Counts down once per second and shows each value including 0, so a start of 3 shows 3, 2, 1,
    /// 0 and ends. A negative start leaves the label unchanged.
    /// </summary>
    IEnumerator LefTimeTick(int iLeftTime)
    {
        while (iLeftTime >= 0)
        {
            mb_vEnergyTime.text = ToolKitBaseHelper.GetTime(iLeftTime);

            yield return new WaitForSeconds(1.0f);

            iLeftTime--;
        }
    }

    public void OnClickBuyEnergy()
    {
		GUICommonManager.Instance.GoBuyEnergy();
    }

    public void OnClickBuyGold()
    {
		GUICommonManager.Instance.OnClickBuyGold();
    }

    public void OnClickBuyDiamond()
    {
		GUICommonManager.Instance.OnClickBuyDiamond();
    }

    public void OnClickShowTipsExp()
    {
        ShowTips(TipsType.Exp);
    }

    public void OnClickShowTipsHonor()
    {
        ShowTips(TipsType.Honor);
    }

    public void OnClickShowTipsEnergy()
    {
        ShowTips(TipsType.Energy);
    }

    /// <summary>
    /// Hides the hint panel by deactivating the object that carries the alpha tween.
    /// </summary>
    public void OnClickHideTips()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                GameControllerHelper.AUDIO_CLICK1,
                                                1f,
                                                1,
                                                null);

        mb_vHintTweenAlpha.gameObject.SetActive(false);
    }

    /// <summary>
    /// Places the hint panel near the clicked stat and fills it with that stat's localized text.
    /// Reactivating the panel and rewinding both tweens before PlayForward makes each click replay
    /// the fade and scale from the start.
    /// </summary>
    private void ShowTips(TipsType vType)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                                GameControllerHelper.AUDIO_CLICK2,
                                                1f,
                                                1,
                                                null);
        switch(vType)
        {
            case TipsType.Exp:
                mb_vHintTweenAlpha.gameObject.transform.localPosition = new Vector3(-200, -165, 0);
                mb_vHintDesc.text = LangLocalize.Get("升级卡牌和在联盟中捐献卡牌可以获得经验。");
                break;
            case TipsType.Honor:
                mb_vHintTweenAlpha.gameObject.transform.localPosition = new Vector3(0, -170, 0);
                mb_vHintDesc.text = LangLocalize.Get("竞技模式中可以获得声望；声望提高可以进入更高阶的战场。");
                break;
            case TipsType.Energy:
                mb_vHintTweenAlpha.gameObject.transform.localPosition = new Vector3(0, -115, 0);
                mb_vHintDesc.text = LangLocalize.Get("有体力时，竞技模式获胜可获得锦囊；体力每小时回复一点。");
                break;
            default:
                break;
        }

        mb_vHintTweenAlpha.gameObject.SetActive(true);
        mb_vHintTweenAlpha.ResetToBeginning();
        mb_vHintTweenScale.ResetToBeginning();
        mb_vHintTweenAlpha.PlayForward();
        mb_vHintTweenScale.PlayForward();
    }
}
