// GUICard.cs
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds and runs the card collection screen. Each Refresh releases every card item it holds and
/// rebuilds three groups from the player's card asset: cards in the selected battle deck, owned
/// cards outside that deck, and cards not owned. It then lays out the grids and updates the
/// collection count and average cost labels. ShowUsingCard switches to a mode where the deck cards
/// animate and a click asks the server to swap one of them for the waiting card; HideUsingCard then
/// swaps the two types in place and restores normal clicks. BattleDeckIndex is the state shared by
/// Refresh, deck switching and card-use requests.
/// </summary>
public class GUICard : GUIBase
{
    public UIScrollView mb_vScrollView;

    public UIGrid mb_vBattleDeckGrid;
    public UIGrid mb_vOwnCardGrid;
    public UIGrid mb_vNotOwnCardGrid;
    public UITable mb_vCardTab;
    public UILabel mb_vCollect;
    public UILabel mb_vAvgCost;
    public GameObject mb_vOwnCardGO;
    public GameObject mb_vNotOwnCardGO;

    public GameObject mb_vUseCardGO;

    /// <summary>
    /// Deck tab buttons. Awake binds button i to OnClickBattleDeck(i), so the order of this list
    /// decides which deck each tab selects.
    /// </summary>
    public List<UIButton> mb_vBattleDeck;
    /// <summary>
    /// Highlight sprites for the deck tabs. Refresh and OnClickBattleDeck index this list 0 to 2,
    /// so it must hold at least three entries.
    /// </summary>
    public List<UISprite> mb_vBattleDeckChoose;
    /// <summary>
    /// Items currently parented under the battle deck grid. Refresh fills this list and
    /// DelCardItems hands the items back to GUIFactory.
    /// </summary>
    private List<GUICardItem> mb_vBattleDeckCardList = new List<GUICardItem>();
    private List<GUICardItem> mb_vOwnCardList = new List<GUICardItem>();
    private List<GUICardItem> mb_vNotOwnCardList = new List<GUICardItem>();

    /// <summary>
    /// Item that shows the card waiting to enter the deck in using mode. OnClickBattle sends its
    /// card type as the first argument of RequestCardUse.
    /// </summary>
    public GUICardItem mb_vToBeUsedCardItem;
    /// <summary>
    /// Last owned card clicked. OnClickCard hides this card's highlight when a different card is
    /// chosen, so a new choice replaces the old one.
    /// </summary>
    private GUICardItem vBeChosedCardItem;

    /// <summary>
    /// Index of the deck being shown, 0 to 2 by the loops in Refresh. Show loads it from the
    /// player's mb_iCurBattleDeck.
    /// </summary>
    private int mb_iBattleDeckIndex;
    public int BattleDeckIndex
    {
        get { return mb_iBattleDeckIndex; }
        set { mb_iBattleDeckIndex = value; }
    }

    public void Awake()
    {
        int i = 0;
        foreach(UIButton vBattleDeck in mb_vBattleDeck)
        {
            // The index is stored as a fixed parameter value when the delegate is built, so each
            // button keeps its own number. For example, the third button's delegate holds 2.
            EventDelegate vEventOnClickBattleDeck = new EventDelegate(this, "OnClickBattleDeck");
            vEventOnClickBattleDeck.parameters[0] = new EventDelegate.Parameter(i++);
            vBattleDeck.onClick.Add(vEventOnClickBattleDeck);
        }
    }

    public override void Show()
    {
        // Resets the screen to browsing mode: the own and not-own sections are shown, the use-card
        // section is hidden and scrolling is on. It then reloads the deck index and rebuilds.
        // ShowUsingCard and OnClickHideUsingCard also go through here.
        base.Show();

        mb_vOwnCardGO.SetActive(true);
        mb_vNotOwnCardGO.SetActive(true);
        mb_vUseCardGO.SetActive(false);
        mb_vScrollView.enabled = true;
        mb_vScrollView.ResetPosition();
        BattleDeckIndex = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_iCurBattleDeck;

        Refresh();
    }

    public override void Hide()
    {
        base.Hide();

        // Releasing all items here lets the next Show start from three empty lists.
        DelCardItems();
    }

    public GUICardItem TutorialCard()
    {
        // Requires Refresh to have built at least one battle deck item; with an empty list the
        // indexer throws.
        return mb_vBattleDeckCardList[0];
    }

    public Vector3 FindTutorialCardOffset()
    {
        // Gives the world-space gap between the first deck card and this panel, divided by the
        // panel's x lossy scale to turn it back into unscaled panel units. For example, a gap of
        // 0.5 at scale 0.0025 gives 200.
        return (mb_vBattleDeckCardList[0].transform.position - this.transform.position) / this.transform.lossyScale.x;
    }

    public void DelCardItems()
    {
        for(int i=0; i<mb_vBattleDeckCardList.Count; i++)
        {
            // The element is copied to a local because DeallocGUI takes a ref argument, and a list
            // element cannot be passed by ref.
            GUICardItem vCardItem = mb_vBattleDeckCardList[i];
            GUIFactory.Instance.DeallocGUI(ref vCardItem);
        }

        for (int i=0; i<mb_vOwnCardList.Count; i++)
        {
            GUICardItem vCardItem = mb_vOwnCardList[i];
            GUIFactory.Instance.DeallocGUI(ref vCardItem);
        }

        for (int i=0; i<mb_vNotOwnCardList.Count; i++)
        {
            GUICardItem vCardItem = mb_vNotOwnCardList[i];
            GUIFactory.Instance.DeallocGUI(ref vCardItem);
        }

        // The lists are cleared only after all three loops, so every item is deallocated before
        // its reference is dropped.
        mb_vBattleDeckCardList.Clear();
        mb_vOwnCardList.Clear();
        mb_vNotOwnCardList.Clear();
    }

    public void Refresh()
    {
        // Without this call, items from the previous build would remain in the grids beside the
        // new ones.
        DelCardItems();

        // Only the tab of the current deck keeps its highlight.
        for (int i = 0; i < 3; i++)
        {
            if (i == BattleDeckIndex)
            {
                mb_vBattleDeckChoose[i].gameObject.SetActive(true);
            }
            else
            {
                mb_vBattleDeckChoose[i].gameObject.SetActive(false);
            }
        }

        // Deck entries are card types. Types with no asset entry are skipped and get no item.
        foreach(int iCardType in ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_vBattleDeck[BattleDeckIndex])
        {
            Protocol.ST_CardAssetEntry_PB vCardAssetEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(iCardType);
            if(vCardAssetEntry == null)
            {
                continue;
            }

            GUICardItem vCardItem = null;
            // AllocGUI fills vCardItem through the ref. Reparenting in AddChild keeps the world
            // transform, so the saved local position is written back and the scale and rotation
            // are reset.
            GUIFactory.Instance.AllocGUI("GUICardItem", ref vCardItem);
            Vector3 vLocalPosition = vCardItem.transform.localPosition;
            mb_vBattleDeckGrid.AddChild(vCardItem.gameObject.transform);
            vCardItem.transform.localPosition = vLocalPosition;
            vCardItem.transform.localScale = Vector3.one;
            vCardItem.transform.localRotation = Quaternion.identity;
            mb_vBattleDeckCardList.Add(vCardItem);
            // Battle deck cards are always shown in colour.
            vCardItem.SetGray(false);
            
            if (null != vCardItem)
            {
                vCardItem.Show();
                vCardItem.Refresh(vCardAssetEntry.CardType);
                vCardItem.HideBG();
                
                // Clearing first drops any handler the item already has, such as an OnClickBattle
                // binding set by ShowUsingCard, so a click calls only OnClickCard with this item.
                vCardItem.mb_vCardBtn.onClick.Clear();
                EventDelegate vEventOnClickCard = new EventDelegate(this, "OnClickCard");
                vEventOnClickCard.parameters[0] = new EventDelegate.Parameter(vCardItem);
                vCardItem.mb_vCardBtn.onClick.Add(vEventOnClickCard);

                // The tween is switched off and the rotation reset so the card stands still and
                // upright. ShowUsingCard turns the tween back on for deck cards.
                vCardItem.mb_vTween.enabled = false;
                vCardItem.transform.rotation = Quaternion.identity;
            }
        }
        // First pass over all assets. Normal cards that are not in the shown deck go to the own
        // grid in colour, and invisible-state cards go to the not-own grid in gray. Any other
        // state leaves vCardItem null, so the setup block below is skipped.
        foreach (Protocol.ST_CardAssetEntry_PB vCardAssetEntry in ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_vCard.Values)
        {
            GUICardItem vCardItem = null;

            if (vCardAssetEntry.CardState == (int)Protocol.ST_CardAssetEntry_PB.ECardState.ECARDSTATE_NORMAL &&  // 拥有且在牢笼中
                !ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.IsOnBattleDeck(vCardAssetEntry.CardType, BattleDeckIndex))
            {
                GUIFactory.Instance.AllocGUI("GUICardItem", ref vCardItem);
                Vector3 vLocalPosition = vCardItem.transform.localPosition;
                mb_vOwnCardGrid.AddChild(vCardItem.gameObject.transform);
                vCardItem.transform.localPosition = vLocalPosition;
                vCardItem.transform.localScale = Vector3.one;
                vCardItem.transform.localRotation = Quaternion.identity;
                mb_vOwnCardList.Add(vCardItem);
                vCardItem.SetGray(false);
            }
            else if (vCardAssetEntry.CardState == (int)Protocol.ST_CardAssetEntry_PB.ECardState.ECARDSTATE_INVISIBLE)  // 看见但没有
            {
                GUIFactory.Instance.AllocGUI("GUICardItem", ref vCardItem);
                Vector3 vLocalPosition = vCardItem.transform.localPosition;
                mb_vNotOwnCardGrid.AddChild(vCardItem.gameObject.transform);
                vCardItem.transform.localPosition = vLocalPosition;
                vCardItem.transform.localScale = Vector3.one;
                vCardItem.transform.localRotation = Quaternion.identity;
                mb_vNotOwnCardList.Add(vCardItem);
                vCardItem.SetGray(true);
            }
            
            if (null != vCardItem)
            {
                vCardItem.Show();
                vCardItem.Refresh(vCardAssetEntry.CardType);
                vCardItem.HideBG();

                vCardItem.mb_vCardBtn.onClick.Clear();
                EventDelegate vEventOnClickCard = new EventDelegate(this, "OnClickCard");
                vEventOnClickCard.parameters[0] = new EventDelegate.Parameter(vCardItem);
                vCardItem.mb_vCardBtn.onClick.Add(vEventOnClickCard);

                vCardItem.mb_vTween.enabled = false;
                vCardItem.transform.rotation = Quaternion.identity;
            }
        }
        // Second pass: unactivated cards are added to the not-own list and grid after all
        // invisible-state ones.
        foreach (Protocol.ST_CardAssetEntry_PB vCardAssetEntry in ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_vCard.Values)
        {
            GUICardItem vCardItem = null;

            if(vCardAssetEntry.CardState == (int)Protocol.ST_CardAssetEntry_PB.ECardState.ECARDSTATE_UNACTIVATED) // 不可见
            {
                GUIFactory.Instance.AllocGUI("GUICardItem", ref vCardItem);
                Vector3 vLocalPosition = vCardItem.transform.localPosition;
                mb_vNotOwnCardGrid.AddChild(vCardItem.gameObject.transform);
                vCardItem.transform.localPosition = vLocalPosition;
                vCardItem.transform.localScale = Vector3.one;
                vCardItem.transform.localRotation = Quaternion.identity;
                mb_vNotOwnCardList.Add(vCardItem);
                vCardItem.SetGray(true);
            }
            
            if (null != vCardItem)
            {
                vCardItem.Show();
                vCardItem.Refresh(vCardAssetEntry.CardType);
                vCardItem.HideBG();

                vCardItem.mb_vCardBtn.onClick.Clear();
                EventDelegate vEventOnClickCard = new EventDelegate(this, "OnClickCard");
                vEventOnClickCard.parameters[0] = new EventDelegate.Parameter(vCardItem);
                vCardItem.mb_vCardBtn.onClick.Add(vEventOnClickCard);

                vCardItem.mb_vTween.enabled = false;
                vCardItem.transform.rotation = Quaternion.identity;
            }
        }

        // The own section is hidden when every owned card is already in the shown deck.
        if (mb_vOwnCardList.Count == 0)
        {
            mb_vOwnCardGO.SetActive(false);
        }
        else
        {
            mb_vOwnCardGO.SetActive(true);
        }

        // The grids are repositioned before the table so the table arranges the sections with
        // their new contents.
        mb_vOwnCardGrid.Reposition();
        mb_vBattleDeckGrid.Reposition();
        mb_vNotOwnCardGrid.Reposition();

        mb_vCardTab.repositionNow = true;
        mb_vCardTab.Reposition();

        // Shows the owned count over the total count, for example "12/40".
        mb_vCollect.text = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetOwnCount().ToString() + "/" + ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetAllCardCount().ToString();

        // The average counts only deck cards that have both an asset entry and a card type config
        // entry. For example, costs 3, 4 and 5 give 12/3 = 4, which the "#.0" format shows as
        // "4.0".
        int iCost = 0;
        int iValidCount = 0;
        foreach(int iCardType in ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.mb_vBattleDeck[BattleDeckIndex])
        {
            Protocol.ST_CardAssetEntry_PB vCardAssetEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(iCardType);
            if(vCardAssetEntry == null)
            {
                continue;
            }

            ConfigCardType.DataEntry vCardType = ConfigHelper.FindCardTypeEntry(vCardAssetEntry.CardType);
            if(vCardType == null)
            {
                continue;
            }

            iCost += vCardType.mb_iCost;
            iValidCount++;
        }

        mb_vAvgCost.text = ((float)iCost/(float)iValidCount).ToString("#.0");
    }

    public void OnCloseCardInfo()
    {
        GUICardManager.Instance.CardInfo.Hide();
    }

    public void OnClickCard(GUICardItem vCardItem)
    {
        // Clicks on cards that have no asset entry are ignored.
        Protocol.ST_CardAssetEntry_PB vCardAssetEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(vCardItem.GetCardType());
        if (vCardAssetEntry == null)
        {
            return;
        }

        // For a normal card, a click toggles the highlight background. Choosing a new card also
        // hides the highlight of the previously chosen one, and each action plays its own sound.
        if (vCardAssetEntry.CardState == (int)Protocol.ST_CardAssetEntry_PB.ECardState.ECARDSTATE_NORMAL)
        {
            if (vCardItem.IsCardChose())
            {
                vCardItem.HideBG();
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK_CARD2, 1.0f, 1);
            }
            else
            {
                vCardItem.ShowBG();

                if (vBeChosedCardItem != null && vBeChosedCardItem != vCardItem)
                {
                    vBeChosedCardItem.HideBG();
                }
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK_CARD1, 1.0f, 1);
            }
            vBeChosedCardItem = vCardItem;
        }
        else if (vCardAssetEntry.CardState != (int)Protocol.ST_CardAssetEntry_PB.ECardState.ECARDSTATE_UNACTIVATED)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1);
            GUICardManager.Instance.CardInfo.SetCardType(vCardItem.GetCardType());
            GUICardManager.Instance.CardInfo.Show();
        }
    }

    public void OnClickBattle(GUICardItem vCardItem)
    {
        // Bound only to battle deck items while in using mode. It asks the server to put the
        // waiting card into the current deck in place of the clicked card.
        ToolKitNWHelper.Instance.RequestCardUse(mb_vToBeUsedCardItem.GetCardType(), vCardItem.GetCardType(), BattleDeckIndex);
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHANGE_CARD, 1.0f, 1);
    }

    public void ShowUsingCard(int iCardType)
    {
        // Show rebuilds in browsing mode first. The lines after it switch to using mode: the own
        // and not-own sections are hidden, the use-card section is shown and the scroll view is
        // frozen.
        Show();

        mb_vOwnCardGO.SetActive(false);
        mb_vNotOwnCardGO.SetActive(false);
        mb_vUseCardGO.SetActive(true);
        mb_vScrollView.enabled = false;

        mb_vToBeUsedCardItem.Refresh(iCardType);

        for (int i = 0; i < mb_vBattleDeckCardList.Count; i++)
        {
            GUICardItem vCardItem = mb_vBattleDeckCardList[i];

            // Passing true also finds inactive children, so no drag-scroll component on a deck
            // card stays enabled while the scroll view is off.
            UIDragScrollView[] vUIDragScrollViews = vCardItem.gameObject.GetComponentsInChildren<UIDragScrollView>(true);
            for (int j = 0; j < vUIDragScrollViews.Length; j++)
            {
                vUIDragScrollViews[j].enabled = false;
            }

            // The tween is reset before playing so each entry into using mode plays the animation
            // from its start.
            vCardItem.mb_vTween.enabled = true;
            vCardItem.mb_vTween.ResetToBeginning();
            vCardItem.mb_vTween.PlayForward();

            // In this mode a deck card click calls OnClickBattle instead of OnClickCard.
            vCardItem.mb_vCardBtn.onClick.Clear();
            EventDelegate vEventOnClickCard = new EventDelegate(this, "OnClickBattle");
            vEventOnClickCard.parameters[0] = new EventDelegate.Parameter(vCardItem);
            vCardItem.mb_vCardBtn.onClick.Add(vEventOnClickCard);
        }

        mb_vScrollView.ResetPosition();

        mb_vCardTab.repositionNow = true;
        mb_vCardTab.Reposition();
    }

    public void HideUsingCard(int iBattleCardType, int iOwnCardType)
    {

        // Leaves using mode without a rebuild: the sections and scrolling are restored, and deck
        // items get their drag-scroll and OnClickCard bindings back.
        mb_vOwnCardGO.SetActive(true);
        mb_vNotOwnCardGO.SetActive(true);
        mb_vUseCardGO.SetActive(false);
        mb_vScrollView.enabled = true;

        // restore
        for (int i = 0; i < mb_vBattleDeckCardList.Count; i++)
        {
            GUICardItem vCardItem = mb_vBattleDeckCardList[i];

            UIDragScrollView[] vUIDragScrollViews = vCardItem.gameObject.GetComponentsInChildren<UIDragScrollView>(true);
            for (int j = 0; j < vUIDragScrollViews.Length; j++)
            {
                vUIDragScrollViews[j].enabled = true;
            }

            if (null != vCardItem)
            {
                vCardItem.mb_vCardBtn.onClick.Clear();
                EventDelegate vEventOnClickCard = new EventDelegate(this, "OnClickCard");
                vEventOnClickCard.parameters[0] = new EventDelegate.Parameter(vCardItem);
                vCardItem.mb_vCardBtn.onClick.Add(vEventOnClickCard);

                vCardItem.mb_vTween.enabled = false;
                vCardItem.transform.rotation = Quaternion.identity;
            }
        }

        // battle deck
        for (int i = 0; i < mb_vBattleDeckCardList.Count; i++)
        {
            // Swaps types in place: deck items showing iBattleCardType switch to iOwnCardType, and
            // own items showing iOwnCardType switch to iBattleCardType. For example, swapping deck
            // card 7 with owned card 12 leaves 12 in the deck grid and 7 in the own grid.
            GUICardItem vCardItem = mb_vBattleDeckCardList[i];
            if (vCardItem.GetCardType() == iBattleCardType)
            {
                vCardItem.Refresh(iOwnCardType);
            }
        }

        for (int i = 0; i < mb_vOwnCardList.Count; i++)
        {
            GUICardItem vCardItem = mb_vOwnCardList[i];
            if (vCardItem.GetCardType() == iOwnCardType)
            {
                vCardItem.Refresh(iBattleCardType);
                // The highlight is cleared on the own item that now holds the card leaving the
                // deck.
                vCardItem.HideBG();
            }
        }

        mb_vCardTab.repositionNow = true;
        mb_vCardTab.Reposition();

        mb_vScrollView.ResetPosition();
    }

    public void OnClickHideUsingCard()
    {
        // Leaves using mode through a full Show, which rebuilds from player data instead of
        // swapping in place.
        Show();
    }

    public void OnClickBattleDeck(int iBattleDeckIndex)
    {
        // In using mode the tabs do not switch decks. Clicking the tab of the current deck exits
        // the mode; any other tab does nothing.
        if (mb_vUseCardGO.activeInHierarchy)
        {
            if (BattleDeckIndex == iBattleDeckIndex)
            {
                OnClickHideUsingCard();
            }
            return;
        }

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1);

        // The index is set before Refresh so the rebuild uses the new deck. The server is then
        // told about the change.
        BattleDeckIndex = iBattleDeckIndex;
        Refresh();
        ToolKitNWHelper.Instance.RequestChangeBattleDeck(iBattleDeckIndex);
        for (int i = 0; i < 3; i++)
        {
            if (i == iBattleDeckIndex)
            {
                mb_vBattleDeckChoose[i].gameObject.SetActive(true);
            }
            else
            {
                mb_vBattleDeckChoose[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnDrag(Vector2 delta)
    {
        // A horizontal drag of more than 10 in x switches screens: a negative x opens the shop and
        // a positive x opens the battle screen.
        if(Mathf.Abs(delta.x) > 10.0f)
        {
            if(delta.x < 0)
            {
                GUITopBottomManager.Instance.MainBottom.OnClickShopBtn();
            }
            else
            {
                GUITopBottomManager.Instance.MainBottom.OnClickBattleBtn();
            }
        }
    }
}
