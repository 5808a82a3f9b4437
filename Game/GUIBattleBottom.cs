/*
 * Runs the card hand at the bottom of the battle screen. A queue of card types feeds a fixed set
 * of hand slots plus one waiting next card, and a played card's type goes back to the end of the
 * queue when its request is released. Selecting a card by click or drag, then pressing or dragging
 * onto the field, hit-tests a spawn point and shows a preview; releasing spends food, reports the
 * play and leaves the slot hidden until it is refilled. UpdateShow moves the preview during a
 * drag. UpdateLogic runs only between Show and Hide; it advances the next card, rolls back
 * unanswered requests and refills empty slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIBattleBottom : GUIBase
{
    public List<GUIBattleCard> mb_vCardList;
    public GUIWaitCard mb_vNextCard;
    public GUIBattleProcessBar mb_vProcessBar;
    public GUIBattleBottomChat mb_vBattleChat;

    public GameObject mb_vChat;
    public GameObject mb_vQuit;
    public GameObject mb_vFight;

    public TweenPosition mb_vFightBornPosition;

    private List<int> mb_vBattleCardList = new List<int>();         // 可选出的牌
    private GUIBattleCard mb_vSelectCard = null;                    // 当前选择中的牌
    /// <summary>
    /// A type sits in mb_vCardPlace from PreCard until ActionCard or HoldBackCard, and in
    /// mb_vCardRequest from ActionCard until ReleaseCard. A hidden slot whose type is in either
    /// dictionary is never refilled.
    /// </summary>
    private Dictionary<int, float> mb_vCardPlace;                   // Key为卡牌类型 Value为时间
    private Dictionary<int, float> mb_vCardRequest;                 // Key为卡牌类型 Value为时间
    /// <summary>
    /// Measured in the same seconds as GetProcessTimeFloat. A request stamped at 10.0 is rolled
    /// back on the first logic tick after 12.0.
    /// </summary>
    private readonly float REQUEST_CARD_TIMEOUT = 2;

    /// <summary>
    /// mb_bInit gates UpdateLogic. mb_bDraging and mb_bPressing tell TryActionCard which gesture
    /// may release a card. mb_bDragOverFromCard is set by DragOver and blocks DragCard until a
    /// successful play or ResetDragOverFalg clears it.
    /// </summary>
    private bool mb_bInit = false;
    private bool mb_bDraging = false;
    private bool mb_bPressing = false;
    private bool mb_bDragOverFromCard = false;

    public override void Show()
    {
        base.Show();

        // Every Show rebuilds the hand from the queue, and only after that does UpdateLogic start
        // working.
        Init();
        mb_bInit = true;
    }

    public override void Hide()
    {
        base.Hide();

        // Clearing the flag stops UpdateLogic, so no slots are refilled and no requests time out
        // while the panel is hidden.
        mb_bInit = false;
    }

    /// <summary>
    /// 进入战斗初始化
    /// </summary>
    public void Init()
    {
        // New dictionaries drop any previews or pending requests left over from a previous battle.
        mb_vCardRequest = new Dictionary<int, float>();
        mb_vCardPlace = new Dictionary<int, float>();
        mb_vSelectCard = null;
        mb_bDraging = false;
        mb_bPressing = false;
        mb_vProcessBar.Init();
        mb_vProcessBar.Show();

		mb_vFightBornPosition.ResetToBeginning();
		mb_vFightBornPosition.PlayForward();

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT
                                                , GameControllerHelper.AUDIO_PREPARE_CARD
                                                , 1
                                                , 1
                                                , null);

        // BornCard and the next card both take from the front of the queue, so InitBattleCard must
        // have supplied at least one more type than there are slots. With four slots, the fifth
        // type becomes the next card and starts in the ready state.
        BornCard();

        mb_vNextCard.Init(mb_vBattleCardList[0], GUIWaitCard.WaitState.WS_READY);
        mb_vNextCard.Show();
        mb_vBattleCardList.RemoveAt(0);

        mb_vBattleChat.Hide();

        // Training shows quit and fight, tutorial shows only fight, and normal battles show chat
        // and fight and load the chat entries.
        if (BattleManager.Instance.Training)
        {
            mb_vQuit.SetActive(true);
            mb_vChat.SetActive(false);
            mb_vFight.SetActive(true);
        }
        else if (BattleManager.Instance.Tutorial)
        {
            mb_vQuit.SetActive(false);
            mb_vChat.SetActive(false);
            mb_vFight.SetActive(true);
        }
        else
        {
            mb_vQuit.SetActive(false);
            mb_vChat.SetActive(true);
            mb_vFight.SetActive(true);
            mb_vBattleChat.Init();
        }
    }

    /// <summary>
    /// Replaces the whole queue; it must be filled before Show, because Init deals from it.
    /// </summary>
    public void InitBattleCard(List<int> vCardList)
    {
        mb_vBattleCardList.Clear();
        mb_vBattleCardList.AddRange(vCardList);
    }

    public void OnClickBtnQuit()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT
                                              , GameControllerHelper.AUDIO_CLICK2
                                              , 1
                                              , 1
                                              , null);
        
        GUICommonManager.Instance.ShowGameDialog(GUIHelper.RETURN_MAIN_CITY_TIP,
                                                 GUIHelper.GameDialogType.GDT_CONFIRM);
        // Nothing leaves the battle here; ConfirmQuit runs only as the dialog's OK callback.
        EventDelegate vEvent = new EventDelegate(ConfirmQuit);
        GUICommonManager.Instance.RegisterDialogOKCallback(vEvent);
    }

    public void ConfirmQuit()
    {
        GUIBattleManager.Instance.BattleMyScore.Hide();
        GUIBattleManager.Instance.BattleEnemyScore.Hide();

        // 离开战斗场景进入大本营
        WorldManager.Instance.ChangeToMainCity();
    }

    public void OnClickChat()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT
                                              , GameControllerHelper.AUDIO_CLICK2
                                              , 1
                                              , 1
                                              , null);
        
        ShowChat();
    }

    public void ShowChat()
    {
        // The chat panel and the fight object are shown alternately; HideChat reverses this.
        mb_vBattleChat.Show();
        mb_vFight.gameObject.SetActive(false);
    }

    public void HideChat()
    {
        mb_vBattleChat.Hide();
        mb_vFight.gameObject.SetActive(true);
    }

    private void BornCard()
    {
        // Slot i receives the type at the front of the queue, which is then removed. Birth
        // animations and sounds are staggered 0.35 s apart from 0.5 s, so slots 0, 1 and 2 appear
        // at 0.5, 0.85 and 1.2 s.
        for (int i = 0; i < mb_vCardList.Count; i++)
        {
            mb_vCardList[i].Init(mb_vBattleCardList[0], mb_vProcessBar.LeftFood);
            mb_vCardList[i].Show();
            mb_vBattleCardList.RemoveAt(0);
            mb_vCardList[i].PlayBorn(i * 0.35f + 0.5f);

            StartCoroutine(CardBorn(i * 0.35f + 0.5f));
        }
    }

    private IEnumerator CardBorn(float fDelay)
    {
        // Delays only the sound, so it matches the PlayBorn started with the same delay.
        yield return new WaitForSeconds(fDelay);
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT
                                              , GameControllerHelper.AUDIO_CARD_BORN
                                              , 1
                                              , 1
                                              , null);
    }

    /// <summary>
    /// 卡牌选择处理
    /// </summary>
    /// <param name="iIndex"></param>
    private void SelectCard(int iIndex)
    {
        // Relies on the caller having set mb_vSelectCard. Type 3 cards turn the deploy area effect
        // off; other cards turn it on only when no effect is currently shown.
        ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(mb_vSelectCard.CardType);
        if (vEntry.mb_iType == 3)
        {
            BattleManager.Instance.RefreshBattleCardAreaGfx(false);
        }
        else if (BattleManager.Instance.CurrentGFXID == GameControllerHelper.INVALID_GFX_ID)
        {
            BattleManager.Instance.RefreshBattleCardAreaGfx(true);
        }

        // Shows the selected card's cost on the food bar before it is spent.
        mb_vProcessBar.ShowCardCost(vEntry.mb_iCost);

        // Tutorial
        if (BattleManager.Instance.Tutorial)
        {
            TutorialManager.Instance.UpdateTutorial();
        }
    }

    /// <summary>
    /// 拖动卡牌操作
    /// </summary>
    /// <param name="iIndex"></param>
    public void DragCard(int iIndex)
    {
        // While a drag from a card over the field is in progress, further card drag events are
        // ignored, so the selection cannot switch mid-drag.
        if (mb_bDragOverFromCard == true)
        {
            return;
        }

        CheckLastSelect(iIndex);
        mb_vSelectCard = mb_vCardList[iIndex];
        SelectCard(iIndex);
    }

    /// <summary>
    /// 选择并点击卡牌操作
    /// </summary>
    /// <param name="iIndex"></param>
    public void ClickCard(int iIndex)
    {
        // Unlike DragCard, a click is not blocked by the drag-over flag, and it also plays the
        // card's animation.
        CheckLastSelect(iIndex);
        mb_vSelectCard = mb_vCardList[iIndex];
        mb_vSelectCard.PlayAnimation();
        SelectCard(iIndex);
    }

    /// <summary>
    /// 判断选择的其他卡牌
    /// </summary>
    /// <param name="iIndex"></param>
    public void CheckLastSelect(int iIndex)
    {
        // Picking the already-selected slot keeps its state. Picking a different slot resets the
        // previous card before the caller replaces mb_vSelectCard.
        if (mb_vSelectCard != null && mb_vSelectCard.mb_iIndex == iIndex)
        {
            return;
        }
        if (mb_vSelectCard != null)
        {
            mb_vSelectCard.ResetSelect();
        }
    }

    /// <summary>
    /// 卡牌高亮预览
    /// </summary>
    /// <param name="vPosition"></param>
    private void PreCard(Vector3 vPosition)
    {
        if (mb_vSelectCard != null)
        {
            ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(mb_vSelectCard.CardType);
            // The food check comes first, so an unaffordable card stays in the hand and no preview
            // is created.
            if (vEntry.mb_iCost > mb_vProcessBar.LeftFood)
            {
                GUICommonManager.Instance.SetWarningLine(GUIHelper.NOT_ENOUGH_FOOD, GUIHelper.WaringType.WT_WARN);
                return;
            }

            // Hiding the slot and recording its type marks the card as lifted; ActionCard requires
            // this entry and HoldBackCard undoes it. A repeated call only refreshes the timestamp.
            mb_vSelectCard.Hide();

            float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
            if (mb_vCardPlace.ContainsKey(mb_vSelectCard.CardType))
            {
                mb_vCardPlace[mb_vSelectCard.CardType] = fCurrentTime;
            }
            else
            {
                mb_vCardPlace.Add(mb_vSelectCard.CardType, fCurrentTime);
            }

            bool bIsChange = false;

            if (vEntry.mb_iType == 3)
            {
                bIsChange = true;
            }

            // The player's level for this card is looked up by config ID from the card asset and
            // shown on the preview, which is raised by the deploy height.
            Protocol.ST_CardAssetEntry_PB vEntryPB = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(vEntry.mb_iID);
            vPosition.y += (float)vEntry.mb_fDeployHeight;
            GUIManager.Instance.RegisterBattlePreBorn(vEntry.mb_iID,
                                                      vEntry.mb_vDeployPic,
                                                      vEntry.mb_iDeployHeight,
                                                      vEntry.mb_vDeployGfx,
                                                      vPosition,
                                                      vEntry.mb_vName,
                                                      vEntryPB.CardLevel,
                                                      bIsChange);
        }
    }

    /// <summary>
    /// 卡牌还原
    /// </summary>
    private void HoldBackCard()
    {
        // Acts only when the selected card has a preview. It restores the slot and removes the
        // preview but keeps the selection.
        if (mb_vSelectCard != null && mb_vCardPlace.ContainsKey(mb_vSelectCard.CardType))
        {
            mb_vSelectCard.Show();
            mb_vCardPlace.Remove(mb_vSelectCard.CardType);
            GUIManager.Instance.UnregisterBattlePreBorn(mb_vSelectCard.CardType);
        }
    }

    private void MoveCard(GUIBattlePreBorn vPreBorn, Vector3 vPosition)
    {
        vPreBorn.SetLocation(vPosition);
    }

    /// <summary>
    /// 恢复卡牌
    /// </summary>
    /// <param name="iCardType"></param>
    public void RecoverOfflineActionCard(int iCardType)
    {
        // Spends the card's cost, queues its type at the back and hides every slot showing that
        // type. UpdatePickNextCard then fills the first free hidden slot if the next card is
        // ready.
        ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(iCardType);
        mb_vProcessBar.CostLeft(vEntry.mb_iCost);
        mb_vBattleCardList.Add(iCardType);

        for (int i = 0; i < mb_vCardList.Count; i++)
        {
            GUIBattleCard vCard = mb_vCardList[i];
            if (vCard.CardType == iCardType)
            {
                vCard.Hide();   //必有Hide的卡牌可替换
            }
        }

        UpdatePickNextCard();
    }
    
    /// <summary>
    /// 卡牌释放
    /// </summary>
    /// <param name="vPosition"></param>
    private void ActionCard(Vector3 vPosition)
    {
        // Requires a preview from PreCard; without one, a release does nothing.
        if (mb_vSelectCard != null && mb_vCardPlace.ContainsKey(mb_vSelectCard.CardType))
        {
            ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(mb_vSelectCard.CardType);
            // If food ran short after the preview appeared, this returns with the preview and the
            // selection untouched.
            if (vEntry.mb_iCost > mb_vProcessBar.LeftFood)
            {
                GUICommonManager.Instance.SetWarningLine(GUIHelper.NOT_ENOUGH_FOOD, GUIHelper.WaringType.WT_WARN);
                return;
            }

            float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
            // If a request for this type is already pending, the error is logged and the timestamp
            // overwritten, so at most one request per type is tracked.
            if (mb_vCardRequest.ContainsKey(mb_vSelectCard.CardType))
            {
                mb_vCardRequest[mb_vSelectCard.CardType] = fCurrentTime;
                ToolKitBaseDebugManager.LogError(" Same Key " + mb_vSelectCard.CardType);
            }
            else
            {
                mb_vCardRequest.Add(mb_vSelectCard.CardType, fCurrentTime);
            }

            // Moving the type from the placed set to the request set keeps its slot hidden and out
            // of refill until ReleaseCard or the timeout.
            mb_vCardPlace.Remove(mb_vSelectCard.CardType);

            // The world position is sent as an integer protocol vector, converted through a
            // double-precision vector.
            Protocol.ST_Vector3Int_PB vPosPB = ToolKitBaseHelper.ConvertCoordinateFromVector3(new Vector3d(vPosition));
            ReportActionCard(mb_vSelectCard.CardType, vPosPB);

            // After reporting, the selection is cleared and the cost deducted, with the cost
            // display reset to 0. A cost popup is registered at the play position, the area effect
            // is turned off, and every card fill is refreshed at once.
            mb_vSelectCard = null;
            mb_vProcessBar.CostLeft(vEntry.mb_iCost);
            mb_vProcessBar.ShowCardCost(0);
            GUIManager.Instance.RegisterBattleCost(vPosition, vEntry.mb_iCost);
            BattleManager.Instance.RefreshBattleCardAreaGfx(false);
            UpdateCardFill(true);

            // Tutorial
            if (BattleManager.Instance.Tutorial)
            {
                TutorialManager.Instance.UpdateTutorial();
            }
        }        
    }

    /// <summary>
    /// 上报卡牌释放（包括处理战斗回放）
    /// </summary>
    /// <param name="iCardType"></param>
    /// <param name="vLocation"></param>
    private void ReportActionCard(int iCardType, Protocol.ST_Vector3Int_PB vLocation)
    {
        // Training and tutorial battles store the play locally with the player's UID. Other
        // battles send it over the network as player action 0.
        if (BattleManager.Instance.Training || BattleManager.Instance.Tutorial)
        {
            TrainingManager.Instance.StoreAction(GameControllerHelper.PlayerActionType.PAT_CARD,
                                                 iCardType,
                                                 vLocation,
                                                 (int)ControlCenter.Instance.mb_vPlayer.UID);
        }
        else
        {
            // 玩家释放卡牌
            ToolKitNWHelper.Instance.RequestPlayerAction(0, iCardType, vLocation);
        }
    }

    /// <summary>
    /// Ends a pending request: the type is appended to the queue, the request entry and its preview
    /// are removed, and true is returned. Returns false when no request for the type is pending,
    /// including before Init has created the dictionary.
    /// </summary>
    public bool ReleaseCard(int iCardType)
    {
        if (mb_vCardRequest != null &&
            mb_vCardRequest.ContainsKey(iCardType))
        {
            mb_vBattleCardList.Add(iCardType);
            mb_vCardRequest.Remove(iCardType);
            GUIManager.Instance.UnregisterBattlePreBorn(iCardType);
            return true;
        }

        return false;
    }

    public void Press()
    {
        // Marks a press gesture, so a later TryActionCard(false) may release, and tries to show
        // the preview immediately.
        mb_bPressing = true;
        TryPreCard();
    }

    /// <summary>
    /// 尝试卡牌高亮预览
    /// </summary>
    private void TryPreCard()
    {
        // 处理建筑类型，要预显示在具体的位置上
        if (mb_vSelectCard != null)
        {
            ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(mb_vSelectCard.CardType);
            // The hit radius is built from the deploy size and 100. Type 4 cards search with
            // bridge points excluded from the battle mask.
            Fix64 fRadius = Fix64.Create(vEntry.mb_iDeploySize, 100);
            Vector3 vPosition = Vector3.zero;

            int iMask = BattleManager.Instance.BattleMask;
            // 可以查找连接桥的点
            if (vEntry.mb_iType == 4)
            {
                iMask = GameControllerHelper.ExcludeBridgeMask(iMask);
            }

            GameControllerHelper.HitPointState eState = GameControllerHelper.FindHitPoint(ref vPosition,
                                                                                           iMask,
                                                                                           fRadius);
            // A valid hit previews at once. On an invalid-mask hit, type 3 cards preview at the
            // hit position anyway, while other types preview only if FindValidPoint moves the
            // position onto a valid point. Any other state shows nothing.
            if (eState == GameControllerHelper.HitPointState.HPS_VALID)
            {
                // 这里会自动返回上抬一定的高度
                PreCard(vPosition);
            }
            else if (eState == GameControllerHelper.HitPointState.HPS_INVALID_MASK)
            {
                if (vEntry.mb_iType == 3)
                {
                    PreCard(vPosition);
                }
                else
                {
                    bool bValid = BattleManager.Instance.FindValidPoint(ref vPosition,
                                                                        fRadius,
                                                                        iMask);
                    if (bValid)
                    {
                        PreCard(vPosition);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 卡牌伴随移动
    /// </summary>
    /// <param name="vPreBorn"></param>
    private void TryMoveCard(GUIBattlePreBorn vPreBorn)
    {
        // Uses the same hit test as TryPreCard, but moves the existing preview. The deploy height
        // is added here because MoveCard does not go through PreCard.
        if (mb_vSelectCard != null)
        {
            ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(mb_vSelectCard.CardType);
            Fix64 fRadius = Fix64.Create(vEntry.mb_iDeploySize, 100);
            Vector3 vPosition = Vector3.zero;

            int iMask = BattleManager.Instance.BattleMask;
            // 可以查找连接桥的点
            if (vEntry.mb_iType == 4)
            {
                iMask = GameControllerHelper.ExcludeBridgeMask(iMask);
            }

            GameControllerHelper.HitPointState eState = GameControllerHelper.FindHitPoint(ref vPosition,
                                                                                           iMask,
                                                                                           fRadius);
            if (eState == GameControllerHelper.HitPointState.HPS_VALID)
            {
                vPosition.y += (float)vEntry.mb_fDeployHeight;
                MoveCard(vPreBorn, vPosition);
            }
            else if (eState == GameControllerHelper.HitPointState.HPS_INVALID_MASK)
            {
                if (vEntry.mb_iType == 3)
                {
                    vPosition.y += (float)vEntry.mb_fDeployHeight;
                    MoveCard(vPreBorn, vPosition);
                }
                else
                {
                    // 处理可出现的区域,当有可用区域的时候才出发替换
                    bool bValid = BattleManager.Instance.FindValidPoint(ref vPosition,
                                                                        fRadius,
                                                                        iMask);
                    if (bValid)
                    {
                        vPosition.y += (float)vEntry.mb_fDeployHeight;
                        MoveCard(vPreBorn, vPosition);
                    }
                }
            }
            else
            {
                // With no usable hit at all, the drag ends and the card returns to the hand.
                mb_bDraging = false;
                HoldBackCard();
            }
        }
    }

    /// <summary>
    /// 释放卡牌
    /// </summary>
    public void TryActionCard(bool bDrag = false)
    {
        // 允许拖动或者按下事件成立则继续，否则则中止
        if (!((mb_bDraging && bDrag) || (mb_bPressing && !bDrag)))
        {
            return;
        }

        mb_bPressing = false;
        mb_bDraging = false;

        if (mb_vSelectCard != null)
        {
            ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(mb_vSelectCard.CardType);
            Fix64 fRadius = Fix64.Create(vEntry.mb_iDeploySize, 100);
            Vector3 vPosition = Vector3.zero;

            int iMask = BattleManager.Instance.BattleMask;
            // 可以查找连接桥的点
            if (vEntry.mb_iType == 4)
            {
                iMask = GameControllerHelper.ExcludeBridgeMask(iMask);
            }

            GameControllerHelper.HitPointState eState = GameControllerHelper.FindHitPoint(ref vPosition,
                                                                                           iMask,
                                                                                           fRadius);
            if (eState == GameControllerHelper.HitPointState.HPS_VALID)
            {
                ActionCard(vPosition);
                // A successful release also clears the drag-over flag, so DragCard responds again.
                mb_bDragOverFromCard = false;
            }
            else if (eState == GameControllerHelper.HitPointState.HPS_INVALID_MASK &&
                     mb_vSelectCard != null)
            {
                if (vEntry.mb_iType == 3)
                {
                    ActionCard(vPosition);
                    // This HoldBackCard matters only when ActionCard stopped on food. After a
                    // successful play the selection is null and HoldBackCard does nothing.
                    HoldBackCard();
                }
                else
                {
                    // 处理可出现的区域,当有可用区域的时候才出发替换
                    bool bValid = BattleManager.Instance.FindValidPoint(ref vPosition,
                                                                        fRadius,
                                                                        iMask);
                    if (bValid)
                    {
                        ActionCard(vPosition);
                        mb_bDragOverFromCard = false;
                    }
                    else
                    {
                        HoldBackCard();
                    }
                }
            }
            else
            {
                // On any failed hit the card returns to the hand, and the drag-over flag stays
                // set.
                HoldBackCard();
            }
        }
        else
        {
            // Releasing with nothing selected shows a warning and plays the error sound.
            GUICommonManager.Instance.SetWarningLine(GUIHelper.NOT_SELECT_CARD, GUIHelper.WaringType.WT_WARN);
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT
                                                  , GameControllerHelper.AUDIO_ERROR
                                                  , 1
                                                  , 1
                                                  , null);
        }
    }

    public void ResetDragOverFalg()
    {
        mb_bDragOverFromCard = false;
    }

    public void DragOver()
    {
        // Entering the field from a card starts a drag gesture and locks the selection until the
        // flag is cleared.
        mb_bDragOverFromCard = true;
        mb_bDraging = true;
    }

    public void DragOut()
    {
        // Leaving ends the drag through the drag branch of TryActionCard.
        TryActionCard(true);
    }

    public override void UpdateShow(float fCurrentTime)
    {
        mb_vProcessBar.UpdateShow(fCurrentTime);

        // During a drag, the preview is created on the first usable hit and then follows the
        // pointer each frame.
        if (mb_bDraging && mb_vSelectCard != null)
        {
            GUIBattlePreBorn vPreBorn = GUIManager.Instance.FindBattlePreBorn(mb_vSelectCard.CardType);
            if (vPreBorn == null)
            {
                TryPreCard();
            }
            else
            {
                TryMoveCard(vPreBorn);
            }
        }
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        // Per tick, in order: the food bar, the next card, request timeouts on process time rather
        // than the logic time passed in, refill of one slot, then an unforced fill refresh.
        if (mb_bInit)
        {
            mb_vProcessBar.UpdateLogic(fCurrentTime);

            UpdateNextCard(fCurrentTime);
            UpdateRequestCard(ToolKitBaseTimeManager.Instance.GetProcessTimeFloat());
            UpdatePickNextCard();
            UpdateCardFill(false);
        }
    }

    private void NextCard()
    {
        if (mb_vBattleCardList.Count > 0)
        {
            // Cards pulled later start in the pending state, unlike the ready state at Init. With
            // an empty queue the next-card widget is hidden, and UpdateNextCard retries every
            // tick.
            mb_vNextCard.Init(mb_vBattleCardList[0], GUIWaitCard.WaitState.WS_PENDING);
            mb_vNextCard.Show();
            mb_vBattleCardList.RemoveAt(0);
        }
        else
        {
            mb_vNextCard.Hide();
        }
    }

    /// <summary>
    /// 通过卡牌类型来查找现有卡组
    /// </summary>
    /// <param name="iCardType"></param>
    /// <returns></returns>
    private GUIBattleCard FindCardByType(int iCardType)
    {
        // Returns the first slot holding the type, or null when none does.
        for (int i = 0; i < mb_vCardList.Count; i++)
        {
            GUIBattleCard vCard = mb_vCardList[i];
            if (vCard.CardType == iCardType)
            {
                return vCard;
            }
        }

        return null;
    }

    /// <summary>
    /// 更新下一个卡牌
    /// </summary>
    /// <param name="fCurrentTime"></param>
    private void UpdateNextCard(Fix64 fCurrentTime)
    {
        if (mb_vNextCard.IsVisibled)
        {
            mb_vNextCard.UpdateLogic(fCurrentTime);
        }
        else
        {
            NextCard();
        }
    }

    /// <summary>
    /// 从下一个卡牌中拿牌
    /// </summary>
    private void UpdatePickNextCard()
    {
        for (int i = 0; i < mb_vCardList.Count; i++)
        {
            GUIBattleCard vCard = mb_vCardList[i];
            // Only the first hidden slot that is neither lifted nor pending is considered, and the
            // loop stops there even if the next card is not ready, so at most one slot is filled
            // per call.
            if (!vCard.IsVisibled
                && !mb_vCardPlace.ContainsKey(vCard.CardType)
                && !mb_vCardRequest.ContainsKey(vCard.CardType))
            {
                if (mb_vNextCard.IsVisibled && mb_vNextCard.CardReady())
                {
                    vCard.Init(mb_vNextCard.CardType, mb_vProcessBar.LeftFood);
                    vCard.ResetSelect();
                    vCard.Show();
                    vCard.PlayBorn(0);
                    NextCard();
                }

                break;
            }
        }
    }

    /// <summary>
    /// 检查卡牌发送情况，请求超时则可以还原
    /// </summary>
    /// <param name="fCurrentTime"></param>
    private void UpdateRequestCard(float fCurrentTime)
    {
        // Expired types are collected first and released after the enumeration, because
        // ReleaseCard removes entries from mb_vCardRequest and changing a Dictionary while
        // enumerating it throws.
        List<int> vSendCardList = new List<int>();
        using(Dictionary<int,float>.Enumerator iter = mb_vCardRequest.GetEnumerator())
        {
            while(iter.MoveNext())
            {
                KeyValuePair<int,float> vPair = iter.Current;
                float fValue = vPair.Value;
                // Expiry requires strictly more than REQUEST_CARD_TIMEOUT seconds since the
                // request.
                if (fCurrentTime > (fValue + REQUEST_CARD_TIMEOUT))
                {
                    GUIBattleCard vCard = FindCardByType(vPair.Key);
                    // On timeout the slot is shown again and its cost refunded. A type with no
                    // matching slot is not collected, so it stays pending.
                    if (vCard != null)
                    {
                        vCard.ResetSelect();
                        vCard.Show();
                        vSendCardList.Add(vPair.Key);
                        ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(vCard.CardType);
                        mb_vProcessBar.AddLeft(vEntry.mb_iCost);
                        UpdateCardFill(true);
                    }
                }
            }
        }

        for (int i = 0; i < vSendCardList.Count; i++)
        {
            ReleaseCard(vSendCardList[i]);
        }
    }

    public void UpdateCardFill(bool bForce)
    {
        for (int i = 0; i < mb_vCardList.Count; i++)
        {
            GUIBattleCard vCard = mb_vCardList[i];
            // Each card redraws its fill from the current food; bForce is passed through
            // unchanged.
            vCard.RefreshFill(mb_vProcessBar.LeftFood, bForce);
        }
    }

    /// <summary>
    /// 获取卡牌现有位置
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public Vector3 FindCardPosition(int iIndex)
    {
        // Returns the slot's local position, so callers must work in the slot parent's space.
        return mb_vCardList[iIndex].transform.localPosition;
    }
}
