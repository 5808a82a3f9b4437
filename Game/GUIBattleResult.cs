/*
 * Fills the end-of-battle result panel from BattleManager state, then plays a timed sequence of
 * tweens and sounds over it. Show runs Init, which sets names, result text, backgrounds, honor,
 * gold, chest and reward visibility and crown shading. It then runs PlayAnimation, which chains
 * the entry, crown-score, holder and result stages by passing each stage's returned duration into
 * the next stage's delay. OnClickBtn stops every coroutine started here (crown sounds, result
 * music, tournament auto-continue), then sends the player to the main city or back to the game
 * server session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using static AssetHelper;

public class GUIBattleResult : GUIBase
{
    public UILabel mb_vResult;
    public UILabel mb_vResultOrnament;

    public UILabel mb_vEnemyName;
    public UILabel mb_vEnemyAlliance;
    
    public UILabel mb_vMyName;
    public UILabel mb_vMyAlliance;

    public UILabel mb_vHonor;

    public UILabel mb_vGoldLabel;
    public UnityEngine.GameObject mb_vGold;

    public UISprite mb_vChest;
    public UILabel mb_vChestName;

    public UnityEngine.GameObject mb_vReward;
    public UnityEngine.GameObject mb_vTrophies;
    public UnityEngine.GameObject mb_vCopper;

    public List<UISprite> mb_vEnemyCrown;
    public List<UISprite> mb_vMineCrown;

    public UIWidget mb_vResultWidget;

    public TweenPosition mb_vRedTween;
    public TweenPosition mb_vBlueTween;

    public TweenScale mb_vVS;

    public List<TweenScale> mb_vEnemyScoreTween;
    public List<TweenColor> mb_vEnemyColorTween;

    public List<TweenScale> mb_vMineScoreTween;
    public List<TweenColor> mb_vMineColorTween;

    public TweenPosition mb_vHolderTween;

    public TweenScale mb_vResultTween;
    public TweenAlpha mb_vResultAlpha;

    public TweenScale mb_vChestTween;
    public TweenAlpha mb_vChestAlpha;

    public TweenScale mb_vRewardTween;
    public TweenScale mb_vButtonOKTween;
    public TweenAlpha mb_vBgGroupAlpha;

    public GameObject mb_vBgBlue;
    public GameObject mb_vBgRed;

	public override void Show ()
    {
        base.Show ();

        Init();
        PlayAnimation();

        // 清除比赛音乐
        ToolKitBaseAudioManager.Instance.CleanBGMSource();
	}

    public void Init()
    {
        // Start height for the result tween object; each result branch picks its own: 40 for a
        // win, 400 for a loss, 540 otherwise.
        Vector3 vResultOrnament = Vector3.zero;

        // 设置胜负信息
        Protocol.ST_BattelePlayerEntry_PB vEnemyPlayer = BattleManager.Instance.FindEnemyPlayer();
        mb_vEnemyName.text = vEnemyPlayer.PlayerName;
        mb_vEnemyAlliance.text = vEnemyPlayer.AllianceName;
        mb_vMyName.text = LangLocalize.Get(BattleManager.Instance.FindBattlePlayer(BattleManager.Instance.LogicBlueSide()).PlayerName);
        mb_vMyAlliance.text = BattleManager.Instance.FindBattlePlayer(BattleManager.Instance.LogicBlueSide()).AllianceName;

        bool bCanGetLoot = false;
        // Only normal (ladder) and fun results can award a chest or show the reward block.
        if (BattleManager.Instance.ResultMode == BattleManager.BattleResultMode.BRM_NORMAL
            || BattleManager.Instance.ResultMode == BattleManager.BattleResultMode.BRM_FUN)
        {
            bCanGetLoot = true;
        }

        // AutoClickBtn continues after six seconds unless a manual click comes first and stops it.
        if (BattleManager.Instance.ResultMode == BattleManager.BattleResultMode.BRM_TOURNAMENT) // 比赛，无点击
        {
            StartCoroutine(AutoClickBtn());
        }
        //是教学或练习，没有荣誉奖励
        if (BattleManager.Instance.Tutorial || BattleManager.Instance.Training)
        {
            mb_vReward.SetActive(false);
        }
        else
        {
            mb_vReward.SetActive(true);
        }

        if (BattleManager.Instance.BattleResult == BattleManager.BattleResultType.BRT_WIN)
        {
            vResultOrnament = new Vector3(0, 40, 0);
            mb_vResultTween.gameObject.transform.localPosition = vResultOrnament;

            mb_vResult.text = LangLocalize.Get("获胜者");
            mb_vResultOrnament.text = LangLocalize.Get("获胜者");

            // Honor is shown with an explicit plus sign; the loss branch prints LoseHonor
            // unchanged, so a negative value carries its own minus sign.
            mb_vHonor.text = GUIHelper.SYMBOL_PLUS + BattleManager.Instance.WinHonor;


            mb_vBgBlue.SetActive(true);
            mb_vBgRed.SetActive(false);

            // The gold row appears only when the win paid gold; zero or a negative amount hides
            // it.
            if (BattleManager.Instance.WinGold > 0)
            {
                mb_vGold.SetActive(true);
                mb_vGoldLabel.text = GUIHelper.SYMBOL_PLUS + BattleManager.Instance.WinGold;
            }
            else
            {
                mb_vGold.SetActive(false);
            }

            EnergyAsset vEnergyAsset =  ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset;

            // A chest is shown only when the player has energy above zero, the mode allows loot,
            // and the WinChest id resolves to a config entry; a missing entry hides the chest.
            if (vEnergyAsset.mb_iCurEnergy > 0 && bCanGetLoot)
            {
                ConfigChestInfo.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr(BattleManager.Instance.WinChest);
                if (vEntry != null)
                {
                    mb_vChest.spriteName = vEntry.mb_vIcon;
                    mb_vChestName.text = LangLocalize.Get(vEntry.mb_vName);
                    mb_vChest.gameObject.SetActive(true);
                }
                else
                {
                    mb_vChest.gameObject.SetActive(false);
                }
            }
            else
            {
                mb_vChest.gameObject.SetActive(false);
            }

            // The reward block appears when the win paid honor or gold in a loot mode; fun mode
            // keeps the block but hides the trophies row.
            if ((BattleManager.Instance.WinHonor > 0 || BattleManager.Instance.WinGold > 0) && bCanGetLoot)
            {
                mb_vReward.gameObject.SetActive(true);
                if (BattleManager.Instance.ResultMode == BattleManager.BattleResultMode.BRM_FUN)
                {
                    mb_vTrophies.SetActive(false);
                }
                else
                {
                    mb_vTrophies.SetActive(true);
                }
            }
            else
            {
                mb_vReward.gameObject.SetActive(false);
            }
        }
        else if(BattleManager.Instance.BattleResult == BattleManager.BattleResultType.BRT_LOSE)
        {
            vResultOrnament = new Vector3(0, 400, 0);
            mb_vResultTween.gameObject.transform.localPosition = vResultOrnament;

            mb_vResult.text = LangLocalize.Get("获胜者");
            mb_vResultOrnament.text = LangLocalize.Get("获胜者");

            mb_vHonor.text = BattleManager.Instance.LoseHonor.ToString();

            mb_vBgBlue.SetActive(false);
            mb_vBgRed.SetActive(true);

            // On a loss the reward block shows only when honor was actually lost (LoseHonor below
            // zero); chest and gold are hidden on every loss.
            if (BattleManager.Instance.LoseHonor < 0 && bCanGetLoot)
            {
                mb_vReward.gameObject.SetActive(true);
                if (BattleManager.Instance.ResultMode == BattleManager.BattleResultMode.BRM_FUN)
                {
                    mb_vTrophies.SetActive(false);
                }
                else
                {
                    mb_vTrophies.SetActive(true);
                }
            }
            else
            {
                mb_vReward.gameObject.SetActive(false);
            }
            mb_vChest.gameObject.SetActive(false);
            mb_vGold.SetActive(false);
        }
        else
        {
            // Any result other than win or lose shows the draw text with neither colored
            // background, no reward block and no chest.
            vResultOrnament = new Vector3(0, 540, 0);
            mb_vResultTween.gameObject.transform.localPosition = vResultOrnament;
            
            mb_vResult.text = LangLocalize.Get("平局");
            mb_vResultOrnament.text = LangLocalize.Get("平局");

            mb_vBgBlue.SetActive(false);
            mb_vBgRed.SetActive(false);

            mb_vReward.SetActive(false);

            mb_vChest.gameObject.SetActive(false);
        }

        //是回放，没有奖励
        if (BattleManager.Instance.Replay)
        {
            // Checked after all result branches, so it overrides whatever they chose for the
            // reward block.
            mb_vReward.SetActive(false);
        }

        InitCrown();
    }

    public void OnClickBtn()
    {
        // Cancels the pending auto-continue and any queued crown or result sounds, so a manual
        // click cannot be followed by a second OnClickBtn from AutoClickBtn.
        StopAllCoroutines();

        //是回放，或者是是教学或练习，则跳转回主城
        if (BattleManager.Instance.Replay || BattleManager.Instance.Training || BattleManager.Instance.Tutorial)
        {
            //是教学，则设置教学步骤值
            if(BattleManager.Instance.Training ||  BattleManager.Instance.Tutorial)
            {
                // Tutorial progress advances by one only for a win during tutorial training; the
                // local counter is incremented before the step request is sent.
                if(ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining()
                    && BattleManager.Instance.BattleResult == BattleManager.BattleResultType.BRT_WIN)
                {
                    ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.mb_iTrainingProgress += 1;

                    //发送教学完成步骤至服务器
                    ToolKitNWHelper.Instance.RequestTrainingStep();
                }
            }

            WorldManager.Instance.ChangeToMainCity();
        }
        else
        {
            //正常对战跳回游戏服务器
            NetworkManager.Instance.mb_vGameServerSession.ConnectToGameServer();
            NetworkManager.Instance.ChangeToGameSession();  
        }

        // Background music is cleared on both exit paths, then the click sound plays.
        ToolKitBaseAudioManager.Instance.CleanBGMSource();
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }

    /// <summary>
    /// Each side's crown icons are shaded by index: the first N stay normal and the rest are
    /// blackened, where N is that side's crown count; e.g. MineCrown 2 with three icons leaves
    /// icons 0 and 1 normal and blackens icon 2.
    /// </summary>
    private void InitCrown()
    {
        int iMyCrown = BattleManager.Instance.MineCrown;

        for (int i = 0; i < mb_vMineCrown.Count; i++)
        {
            if (i < iMyCrown)
            {
                GUIHelper.SetGameObjectBlack(mb_vMineCrown[i].gameObject, false);
            }
            else
            {
                GUIHelper.SetGameObjectBlack(mb_vMineCrown[i].gameObject, true);
            }
        }

        int iOpCrown = BattleManager.Instance.EnemyCrown;

        for (int i = 0; i < mb_vEnemyCrown.Count; i++)
        {
            if (i < iOpCrown)
            {
                GUIHelper.SetGameObjectBlack(mb_vEnemyCrown[i].gameObject, false);
            }
            else
            {
                GUIHelper.SetGameObjectBlack(mb_vEnemyCrown[i].gameObject, true);
            }
        }
    }

    /// <summary>
    /// Stages run back to back. With a VS duration of 0.5 s and three crowns of 0.3 s each, the
    /// scores take 0.9 s and the holder starts at 0.5 + 0.9 + 0.4 = 1.8 s. If the holder lasts 0.5
    /// s, the result stage gets 1.9 s, placing the result tween at 2.3 s, reward at 2.8 s, chest at
    /// 3.2 s and the OK button at 3.6 s.
    /// </summary>
    private void PlayAnimation()
    {
        float fStartDelay = PlayEnter();
        float fSecondStartDelay = PlayScore(fStartDelay);
        float fThirdStartDelay= PlayHolder(fSecondStartDelay + fStartDelay);
        PlayResult(fStartDelay + fSecondStartDelay + fThirdStartDelay);
    }

    /// <summary>
    /// The red, blue and VS tweens start together with no delay; only the VS duration is returned
    /// as the wait for the next stage.
    /// </summary>
    private float PlayEnter()
    {
        mb_vRedTween.ResetToBeginning();
        mb_vRedTween.PlayForward();

        mb_vBlueTween.ResetToBeginning();
        mb_vBlueTween.PlayForward();

        mb_vVS.ResetToBeginning();
        mb_vVS.PlayForward();

        return mb_vVS.duration;
    }

    /// <summary>
    /// Crowns pop one after another, all enemy crowns first: enemy crown i starts at fStartDelay +
    /// i·d and player crown i at fStartDelay + (EnemyCrown + i)·d, where d is that tween's
    /// duration. The return value is the sum of the scale durations, which is the span of the
    /// sequence when all durations match. Crown counts must not exceed the tween lists, and each
    /// score object needs a child named "light" with a TweenAlpha.
    /// </summary>
    private float PlayScore(float fStartDelay)
    {
        int iEnemyCrown = BattleManager.Instance.EnemyCrown;
        float fDurationTime = 0.0f;
        for (int i = 0; i < iEnemyCrown; i++)
        {
            TweenScale vScaleTween = mb_vEnemyScoreTween[i];
            vScaleTween.delay = fStartDelay + i * vScaleTween.duration;
            vScaleTween.ResetToBeginning();
            vScaleTween.PlayForward();

            fDurationTime += vScaleTween.duration;

            TweenColor vColorTween = mb_vEnemyColorTween[i];
            vColorTween.delay = fStartDelay + i * vColorTween.duration;
            vColorTween.ResetToBeginning();
            vColorTween.PlayForward();

            TweenAlpha vAlphaTween = mb_vEnemyScoreTween[i].gameObject.transform.FindChild("light").GetComponent<TweenAlpha>();
            vAlphaTween.delay = fStartDelay + i * vAlphaTween.duration;
            vAlphaTween.ResetToBeginning();
            vAlphaTween.PlayForward();

            // The sound index is 1-based and restarts at 1 for the player's crowns, so the nth
            // crown of either side uses the same sound key.
            StartCoroutine(PlayCrownGet(i + 1, fStartDelay + i * vScaleTween.duration));
        }

        int iMyCrown = BattleManager.Instance.MineCrown;

        for (int i = 0; i < iMyCrown; i++)
        {
            TweenScale vScaleTween = mb_vMineScoreTween[i];
            vScaleTween.delay = fStartDelay + iEnemyCrown * vScaleTween.duration + i * vScaleTween.duration;
            vScaleTween.ResetToBeginning();
            vScaleTween.PlayForward();

            fDurationTime += vScaleTween.duration;

            TweenColor vColorTween = mb_vMineColorTween[i];
            vColorTween.delay = fStartDelay + iEnemyCrown * vScaleTween.duration + i * vColorTween.duration;
            vColorTween.ResetToBeginning();
            vColorTween.PlayForward();

            TweenAlpha vAlphaTween = mb_vMineScoreTween[i].gameObject.transform.FindChild("light").GetComponent<TweenAlpha>();
            vAlphaTween.delay = fStartDelay + iEnemyCrown * vAlphaTween.duration + i * vAlphaTween.duration;
            vAlphaTween.ResetToBeginning();
            vAlphaTween.PlayForward();

            StartCoroutine(PlayCrownGet(i + 1, fStartDelay + iEnemyCrown * vScaleTween.duration + i * vScaleTween.duration));
        }

        return fDurationTime;
    }

    /// <summary>
    /// The sound key is AUDIO_CROWN_GET_LAST with the crown index appended as text; index 2 appends
    /// "2".
    /// </summary>
    private IEnumerator PlayCrownGet(int iCrownIndex, float fDelay)
    {
        yield return new WaitForSeconds(fDelay);

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, 
            GameControllerHelper.AUDIO_CROWN_GET_LAST + iCrownIndex.ToString());
    }

    /// <summary>
    /// The result widget starts at alpha zero and fades in with the holder and background tweens,
    /// all 0.4 s after fDelay; only the holder duration is returned.
    /// </summary>
    private float PlayHolder(float fDelay)
    {
        mb_vResultWidget.alpha = 0;
        mb_vResultAlpha.delay = fDelay + 0.4f;
        mb_vResultAlpha.ResetToBeginning();
        mb_vResultAlpha.PlayForward();

        mb_vHolderTween.delay = fDelay + 0.4f;
        mb_vHolderTween.ResetToBeginning();
        mb_vHolderTween.PlayForward();

        mb_vBgGroupAlpha.delay = fDelay + 0.4f;
        mb_vBgGroupAlpha.ResetToBeginning();
        mb_vBgGroupAlpha.PlayForward();

        return mb_vHolderTween.duration;
    }

    /// <summary>
    /// All five tweens are set up and started now, with delays that stage them at 0.4, 0.9, 1.3,
    /// 1.3 and 1.7 s after fDelay; the result music is queued for fDelay itself.
    /// </summary>
    private void PlayResult(float fDelay)
    {
        mb_vResultTween.delay = fDelay + 0.4f;
        mb_vRewardTween.delay = fDelay + 0.9f;
        mb_vChestTween.delay = fDelay + 1.3f;
        mb_vChestAlpha.delay = fDelay + 1.3f;
        mb_vButtonOKTween.delay = fDelay + 1.7f;

        mb_vResultTween.ResetToBeginning();
        mb_vRewardTween.ResetToBeginning();
        mb_vChestTween.ResetToBeginning();
        mb_vChestAlpha.ResetToBeginning();
        mb_vButtonOKTween.ResetToBeginning();

        mb_vResultTween.PlayForward();
        mb_vRewardTween.PlayForward();
        mb_vChestTween.PlayForward();
        mb_vChestAlpha.PlayForward();
        mb_vButtonOKTween.PlayForward();

        StartCoroutine(PlayResultMusic(fDelay));
    }

    /// <summary>
    /// Chooses the sound from BattleResult once the delay has passed; any result other than win or
    /// lose plays the draw sound.
    /// </summary>
    private IEnumerator PlayResultMusic(float fDelay) 
    {
        yield return new WaitForSeconds(fDelay);
        // 播放胜负音效
        if (BattleManager.Instance.BattleResult == BattleManager.BattleResultType.BRT_WIN)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_WIN);
        }
        else if (BattleManager.Instance.BattleResult == BattleManager.BattleResultType.BRT_LOSE)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_LOSE);
        }
        else
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_DRAW);
        }
    }

    private IEnumerator AutoClickBtn()
    {
        // 6s 自动跳转
        yield return new WaitForSeconds(6.0f);

        OnClickBtn();
    }
}
