/*
 * Plays the reward-by-reward reveal after a chest is opened. A caller sets the chest type, the
 * cards left and the amount the player held before this reward (SetChestType, SetLeftCard,
 * SetRes), then calls Refesh for each reward. Refesh fills the card face, starts coroutines that
 * count the number up and fill the progress bar, credits coins or diamonds to the player's cash,
 * and plays either the first-reveal or the next-card animation. Animation events read the chest
 * rarity and the per-reward audio category that Refesh stored to choose sounds and effects.
 * Clicking the card either hands the next step to the animation manager or, with no cards left,
 * refreshes the shop and hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIChestOpen : GUIBase
{
    [SerializeField]
    public UISprite mb_vChestSprite;

    [SerializeField]
    public UISprite mb_vHeadIcon;

    [SerializeField]
    public UILabel mb_vCardName;

    [SerializeField]
    public UILabel mb_vCardType;

    [SerializeField]
    public UILabel mb_vLevel;

    [SerializeField]
    public UILabel mb_vProgress;

    [SerializeField]
    public UIProgressBar mb_vProgressBar;

    [SerializeField]
    public GameObject mb_vUp;

    [SerializeField]
    public UISprite mb_vResIcon;

    [SerializeField]
    public UILabel mb_vLeftCard;

    [SerializeField]
    public UILabel mb_vCount;

    [SerializeField]
    public UISprite mb_vBgRarity;

    [SerializeField]
    public GameObject mb_vNewCard;

    [SerializeField]
    public GameObject mb_vCanLevelUp;

    [SerializeField]
    public GameObject mb_vLevelUpArrow;

    [SerializeField]
    public GameObject mb_vArrow;

    [SerializeField]
    public GUICardCountProcess mb_vCardCountProcess;

    [SerializeField]
    public Animation mb_vAnimationComponent;

    [SerializeField]
    public GameObject mb_vGfxChestNormal;

    [SerializeField]
    public GameObject mb_vGfxChestRare;

    [SerializeField]
    public GameObject mb_vGfxChestEpic;

    [SerializeField]
    public GameObject mb_vGfxCardRare;

    [SerializeField]
    public GameObject mb_vGfxCardEpic;

    [SerializeField]
    public GameObject mb_vGfxFlyRare;

    [SerializeField]
    public GameObject mb_vGfxFlyEpic;

    /// <summary>
    /// Set by SetChestType; chooses the chest-open sound.
    /// </summary>
    private GUIHelper.Rarity mb_eChestRarity;

    /// <summary>
    /// Cards still to reveal as set by the caller; shown on the card and checked by
    /// OnClickCardNormal, where 0 closes the dialog.
    /// </summary>
    private int mb_iLeftCard;

    // 是否需要播报货币增加
    private bool mb_bPlayAddResMusic = false;

    // 卡牌当前数量，不包括增加的量
    private ulong mb_ulRes;
    /// <summary>
    /// True until the first Refesh after opening; that reveal gets the init animation and, for
    /// coins, one extra second of delay. OnClickCardNormal sets it back when the dialog closes.
    /// </summary>
    private bool mb_bFirstClick = true;
    /// <summary>
    /// Category of the current reward, set by Refesh and read by the animation events for sound and
    /// effect choices.
    /// </summary>
    private CardAudioType mb_vCardAudioType;

    /// <summary>
    /// Audio and effect category of a revealed reward: one for resources and one for each card
    /// rarity.
    /// </summary>
    enum CardAudioType
    {
        AUDIO_RESOURE,
        AUDIO_CARD_NORMAL,
        AUDIO_CARD_RARE,
        AUDIO_CARD_EPIC,
        AUDIO_CARD_LEGENDARY
    }

    public void SetLeftCard(int iLeftCard) { mb_iLeftCard = iLeftCard; }
    public void SetRes(ulong ulRes) { mb_ulRes = ulRes; }
    /// <summary>
    /// The chest type must exist in the config, since the looked-up entry is used directly for the
    /// sprite and rarity.
    /// </summary>
    public void SetChestType(int iChestType)
    {
        ConfigChestInfo.DataEntry vConfigInfo = ToolKitBaseDBManager.Instance.ConfigInfoChestInfo.GetEntryPtr(iChestType);

        mb_vChestSprite.spriteName = vConfigInfo.mb_vIcon;

        mb_eChestRarity = (GUIHelper.Rarity)vConfigInfo.mb_iRarity;
    }

    /// <summary>
    /// Stops coroutines left from the previous reward and hides all effects before drawing this
    /// one. The reward vector picks the branch: X 1 with Y 1 is coins, X 1 with Y 2 is diamonds, X
    /// 2 is a card whose id is Y, and Z is the amount. Any other X/Y pair skips to the animation; a
    /// card id missing from the config returns before it.
    /// </summary>
    public void Refesh(Protocol.ST_Vector3Int_PB vReward)
    {
        StopAllCoroutines();

        // 隐藏 Gfx 表现
        HideGfx();

        float fDuration, fDelay, fResDesc;
        int iCardType, iCardID;

        ConfigCardType.DataEntry vConfigData;
        Protocol.ST_CardAssetEntry_PB vCardEntry;

        // 铜板
        if (vReward.X == 1 && vReward.Y == 1)
        {
            mb_vHeadIcon.spriteName = GUIHelper.UI_ICON_STORE_MONEY;

            mb_vCardName.text = LangLocalize.Get("铜板");
            mb_vCardType.text = LangLocalize.Get("资源卡");
            mb_vCardType.color = Color.white;
            mb_vLevel.text = LangLocalize.Get("您的铜板");

            mb_vBgRarity.spriteName = GUIHelper.UI_ICON_RARITY_NORMAL;

            mb_vCardAudioType = CardAudioType.AUDIO_RESOURE;

            mb_vUp.SetActive(false);

            mb_vResIcon.gameObject.SetActive(true);
            mb_vResIcon.spriteName = GUIHelper.UI_ICON_CASH_MONEY;

            mb_vLeftCard.text = mb_iLeftCard.ToString();
            mb_vCount.text = "+" + vReward.Z.ToString();

            mb_vNewCard.SetActive(false);
            mb_vCanLevelUp.SetActive(false);

            // Count-up takes 0.04 s per coin, capped at 1.2 s: 20 coins take 0.8 s, while 50 coins
            // would take 2 s and are cut to 1.2.
            fDuration = vReward.Z * 0.04f;
            if(fDuration > 1.2f)
            {
                fDuration = 1.2f;
            }

            // The first reveal starts its count-up one second later than the following ones, 1.667
            // s against 0.667 s.
            if (mb_bFirstClick)
            {
                fDelay = 0.667f + 1f;
            }
            else
            {
                fDelay = 0.667f;
            }

            // 更新显示铜钱
            mb_vProgress.text = mb_ulRes.ToString();

            // 播放音效
            StartCoroutine(GUIHelper.DigitalGradientAudio(
                              fDuration,
                              fDelay,
                              (vReward.Z / 5),
                              GameControllerHelper.AUDIO_ADD_GOLD));

            // 数字渐变
            StartCoroutine(GUIHelper.DigitalGradient(
                              mb_ulRes,
                              (ulong)((long)mb_ulRes + vReward.Z),
                              fDuration,
                              fDelay,
                              mb_vProgress,
                              string.Empty));

            // Resource rewards show an empty bar.
            mb_vProgressBar.value = 0f;

            //更新货币
            ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.mb_vCash[AssetHelper.CurrencyEnum.AHC_GOLD] += (uint)vReward.Z;
            // The coins were added to the local cash under AHC_GOLD just above; the top bar shows
            // the new total at once while the card number is still counting up.
            GUITopBottomManager.Instance.RefreshCash();
        }
        // 元宝
        else if (vReward.X == 1 && vReward.Y == 2)
        {
            mb_vHeadIcon.spriteName = GUIHelper.UI_ICON_STORE_DIAMOND;

            mb_vCardName.text = LangLocalize.Get("元宝");
            mb_vCardType.text = LangLocalize.Get("资源卡");
            mb_vCardType.color = Color.white;
            mb_vLevel.text = LangLocalize.Get("您的元宝");

            mb_vBgRarity.spriteName = GUIHelper.UI_ICON_RARITY_NORMAL;

            mb_vCardAudioType = CardAudioType.AUDIO_RESOURE;

            mb_vUp.SetActive(false);

            mb_vResIcon.gameObject.SetActive(true);
            mb_vResIcon.spriteName = GUIHelper.UI_ICON_CASH_DIAMOND;

            mb_vLeftCard.text = mb_iLeftCard.ToString();
            mb_vCount.text = "+" + vReward.Z.ToString();

            mb_vNewCard.SetActive(false);
            mb_vCanLevelUp.SetActive(false);

            // Diamonds count up at 0.2 s each, capped at 1.2 s: 3 take 0.6 s, 6 or more take 1.2
            // s. The delay stays 0.667 s even on the first reveal.
            fResDesc = vReward.Z * 0.2f;
            if(fResDesc > 1.2f)
            {
                fResDesc = 1.2f;
            }
            // 更新显示元宝
            mb_vProgress.text = mb_ulRes.ToString();

            // 播放音效
            StartCoroutine(GUIHelper.DigitalGradientAudio(
                              fResDesc,
                              0.667f,
                              vReward.Z,
                              GameControllerHelper.AUDIO_ADD_GOLD));

            // 数字渐变
            StartCoroutine(GUIHelper.DigitalGradient(
                              mb_ulRes,
                              (ulong)((long)mb_ulRes + vReward.Z),
                              fResDesc,
                              0.667f,
                              mb_vProgress,
                              string.Empty));

            mb_vProgressBar.value = 0f;

            //更新货币
            ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.mb_vCash[AssetHelper.CurrencyEnum.AHC_IRON] += (uint)vReward.Z;
            // The diamonds were credited under AHC_IRON just above; the top bar is refreshed to
            // match.
            GUITopBottomManager.Instance.RefreshCash();
        }
        // 卡牌
        else if (vReward.X == 2)
        {
            // iCardType starts at 1 and becomes the owned card's level; it is passed as the level
            // to the fragment requirement.
            iCardType = 1;
            iCardID = vReward.Y;

            vConfigData = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(iCardID);
            if (vConfigData == null) return;

            mb_vHeadIcon.spriteName = vConfigData.mb_vIcon;
            mb_vCardName.text = LangLocalize.Get(vConfigData.mb_vName);
            mb_vCardType.text = LangLocalize.Get(GUIHelper.GetRarity(vConfigData.mb_iRarity, "卡"));

            vCardEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(iCardID);

            // A card not yet owned, or flagged new, is shown at level 1 with the new badge.
            if (vCardEntry == null || vCardEntry.NewCard)
            {
                mb_vNewCard.SetActive(true);
                mb_vLevel.text = LangLocalize.Get("等级") + "1";
            }
            else
            {
                mb_vNewCard.SetActive(false);
                mb_vLevel.text = LangLocalize.Get("等级") + vCardEntry.CardLevel;

                iCardType = vCardEntry.CardLevel;
            }

            // Marks whether fragments after this reward reach the requirement: 8 held, 5 gained,
            // 10 needed gives 13 >= 10, true. ProgressBarGradient re-evaluates the mark as the bar
            // fills.
            mb_vCardCountProcess.Refresh(((ulong)GameControllerHelper.CardLevelUpNeedFragment(iCardID, iCardType) <= (ulong)((long)mb_ulRes + vReward.Z)));

            int iCount = vReward.Z;
            int m_iMaxExp = GameControllerHelper.CardLevelUpNeedFragment(iCardID, iCardType);
            ulong m_iCurExp = mb_ulRes;
            ulong ulNowCount = mb_ulRes + (ulong)iCount;
            // Bar fractions before and after the reward: 8 held, 5 gained, 10 needed gives 0.8
            // rising to 1.3.
            float fExpPer = m_iCurExp * 1.0f / m_iMaxExp;
            float fNowCountTargetToPer = ulNowCount * 1.0f / m_iMaxExp;
            // Same timing as diamonds: 0.2 s per fragment, capped at 1.2 s.
            fResDesc = iCount * 0.2f;
            if(fResDesc > 1.2f)
            {
                fResDesc = 1.2f;
            }
            // Label and bar start at the pre-reward value; the three coroutines below move them to
            // the new total after the shared 0.667 s delay, the label keeping its "/max" suffix.
            mb_vProgress.text = m_iCurExp.ToString() + "/" + m_iMaxExp.ToString();
            mb_vProgressBar.value = fExpPer;

            StartCoroutine(GUIHelper.DigitalGradientAudio(fResDesc, 0.667f, iCount, GameControllerHelper.AUDIO_DIGITAL_GRADIENT));
            StartCoroutine(GUIHelper.DigitalGradient(m_iCurExp, ulNowCount, fResDesc, 0.667f, mb_vProgress, "/" + m_iMaxExp.ToString()));
            StartCoroutine(ProgressBarGradient(fExpPer, fNowCountTargetToPer, fResDesc, 0.667f));

            mb_vUp.SetActive(true);

            mb_vResIcon.gameObject.SetActive(false);

            mb_vLeftCard.text = mb_iLeftCard.ToString();
            mb_vCount.text = "X" + vReward.Z.ToString();

            mb_vBgRarity.spriteName = GUIHelper.GetRaritySpriteName(vConfigData.mb_iRarity);

            mb_vCardType.color = GUIHelper.GetRarityColor(vConfigData.mb_iRarity);

            // Rarity also sets the audio category; anything not rare, epic or legendary counts as
            // normal.
            switch((GUIHelper.Rarity)vConfigData.mb_iRarity)
            {
                case GUIHelper.Rarity.R_RARE:
                    mb_vCardAudioType = CardAudioType.AUDIO_CARD_RARE;
                    break;
                case GUIHelper.Rarity.R_EPIC:
                    mb_vCardAudioType = CardAudioType.AUDIO_CARD_EPIC;
                    break;
                case GUIHelper.Rarity.R_LEGENDARY:
                    mb_vCardAudioType = CardAudioType.AUDIO_CARD_LEGENDARY;
                    break;
                default:
                    mb_vCardAudioType = CardAudioType.AUDIO_CARD_NORMAL;
                    break;
            }
        }

        // Init animation on the first reveal, the get-card animation on each later one.
        if (mb_bFirstClick)
        {
            mb_bFirstClick = false;
            mb_vAnimationComponent.Play("GUIChestOpenInit");
        }
        else
        {
            mb_vAnimationComponent.Play("GUIChestOpenGetCard");
        }
    }

    /// <summary>
    /// Waits fDelay, then every 0.05 s adds an equal step so the bar goes from fStart to fEnd in
    /// about fTime: 0.8 to 1.3 over 0.6 s makes 12 steps of about 0.0417. Each step also sets the
    /// level-up indicator by whether the value has reached 1. Once fEnd is reached the value snaps
    /// to it and the loop ends; with no gain the step is zero and the first pass ends it.
    /// </summary>
    private IEnumerator ProgressBarGradient(float fStart, float fEnd, float fTime, float fDelay)
    {
        yield return new WaitForSeconds(fDelay);

        float fInteval = 0.05f;
        float fStep = (fEnd - fStart) / (fTime / fInteval);

        mb_vProgressBar.value = fStart;
        mb_vCardCountProcess.Refresh(fStart >= 1.0f == true);

        while (true)
        {
            fStart += fStep;
            mb_vProgressBar.value = fStart;
            mb_vCardCountProcess.Refresh(fStart >= 1.0f == true);
            
            if (fStart >= fEnd)
            {
                fStart = fEnd;
                mb_vProgressBar.value = fStart;
                mb_vCardCountProcess.Refresh(fStart >= 1.0f == true);
                break;
            }

            yield return new WaitForSeconds(fInteval);
        }
    }

    /// <summary>
    /// With no cards left it refreshes the shop, resets mb_bFirstClick so the next chest starts
    /// with the init animation, and hides; otherwise it passes the open-chest step to the animation
    /// manager.
    /// </summary>
    public void OnClickCardNormal()
    {
        if (mb_iLeftCard == 0)
        {
            GUIShopManager.Instance.Refresh();

            mb_bFirstClick = true;
            
            Hide();
        }
        else
        {
            GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_OPEN_CHEST);
        }
    }

    /// <summary>
    /// Animation event for the jump sound.
    /// </summary>
    public void AnimEventPlayJumpAudio()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_DIALOG_JUMP);
    }

    /// <summary>
    /// Animation event: plays the open sound for the chest rarity from SetChestType; any other
    /// value plays nothing.
    /// </summary>
    public void AnimEventPlayChestOpenAudio()
    {
        switch(mb_eChestRarity)
        {
            case GUIHelper.Rarity.R_NORMAL:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CHEST_NORMAL);
                break;
            case GUIHelper.Rarity.R_RARE:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CHEST_RARE);
                break;
            case GUIHelper.Rarity.R_EPIC:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CHEST_EPIC);
                break;
            case GUIHelper.Rarity.R_LEGENDARY:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CHEST_LEGENDARY);
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Animation event: plays the reward sound for the stored category; rare, epic and legendary
    /// cards also turn on a card effect, legendary reusing the epic one.
    /// </summary>
    public void AnimEventPlayGetCardAudio()
    {
        switch (mb_vCardAudioType)
        {
            case CardAudioType.AUDIO_RESOURE:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CARD_RESOURCE);
                break;
            case CardAudioType.AUDIO_CARD_NORMAL:
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CARD_NORMAL);
                break;
            case CardAudioType.AUDIO_CARD_RARE:
            {
                mb_vGfxCardRare.SetActive(true);
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CARD_RARE);
            }
            break;
            case CardAudioType.AUDIO_CARD_EPIC:
            {
                mb_vGfxCardEpic.SetActive(true);
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CARD_EPIC);
            }
            break;
            case CardAudioType.AUDIO_CARD_LEGENDARY:
            {
                mb_vGfxCardEpic.SetActive(true);
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_OPEN_CARD_LEGENDARY);
            }
            break;
            default:
                break;
        }
    }

    /// <summary>
    /// Animation event: plays the jump sound and shows a chest effect for card rewards by rarity,
    /// legendary reusing the epic effect; resource rewards get no effect.
    /// </summary>
    public void AnimEventShowGfx()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHEST_DIALOG_JUMP);

        switch(mb_vCardAudioType)
        {
            case CardAudioType.AUDIO_CARD_NORMAL:
                mb_vGfxChestNormal.SetActive(true);
                break;
            case CardAudioType.AUDIO_CARD_RARE:
                mb_vGfxChestRare.SetActive(true);
                break;
            case CardAudioType.AUDIO_CARD_EPIC:
                mb_vGfxChestEpic.SetActive(true);
                break;
            case CardAudioType.AUDIO_CARD_LEGENDARY:
                mb_vGfxChestEpic.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Animation event: fly effect only for rare and higher cards, legendary again using the epic
    /// one.
    /// </summary>
    public void AnimEventShowFlyGfx()
    {
        switch (mb_vCardAudioType)
        {
            case CardAudioType.AUDIO_CARD_RARE:
                mb_vGfxFlyRare.SetActive(true);
                break;
            case CardAudioType.AUDIO_CARD_EPIC:
                mb_vGfxFlyEpic.SetActive(true);
                break;
            case CardAudioType.AUDIO_CARD_LEGENDARY:
                mb_vGfxFlyEpic.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns off every effect the animation events can enable, so one reward's effects do not carry
    /// into the next.
    /// </summary>
    private void HideGfx()
    {
        mb_vGfxChestNormal.SetActive(false);
        mb_vGfxChestRare.SetActive(false);
        mb_vGfxChestEpic.SetActive(false);

        mb_vGfxCardRare.SetActive(false);
        mb_vGfxCardEpic.SetActive(false);

        mb_vGfxFlyRare.SetActive(false);
        mb_vGfxFlyEpic.SetActive(false);
    }
}
