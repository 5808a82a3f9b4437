/*
 * Fills one entry of the arena list from the ConfigArenaList row at the given index: icon, names,
 * starting honor, and a row of card items that the arena unlocks. The look depends on the player's
 * arena level from the battle asset. The current arena gets a hint and a shifted top section, and
 * arenas above the player's level use the other background and grayed cards. Refresh allocates
 * card items from GUIFactory, and they must be returned with DeleteCardItems before the next
 * Refresh, which GUIArenaList does every time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIArenaInfo : GUIBase
{
    public UISprite mb_vArenaIcon;
    public UILabel mb_vArenaName;
    public UILabel mb_vArenaNickName;
    public GameObject mb_vUnlockHint;
    public UIGrid mb_vCardGrid;
    public GameObject mb_vCurrentHint;
    public GameObject mb_vTop;
    public UILabel mb_vHonor;
    public UISprite mb_vUnlockedFg;
    public UISprite mb_vLockedBg;
    public GameObject mb_vGfx;

    /// <summary>
    /// Holds every card item that Refresh allocates, so DeleteCardItems can return them to
    /// GUIFactory. Refresh only ever appends to this list.
    /// </summary>
    private List<GUICardItemSimple> mb_vCardList = new List<GUICardItemSimple>();

    public void PlayGfx()
    {
        this.mb_vGfx.SetActive(true);
    }

    /// <summary>
    /// Hands each item back to GUIFactory, then empties the list. Skipping this before Refresh
    /// would add a second set of cards to the grid.
    /// </summary>
    public void DeleteCardItems()
    {
        for (int i = 0; i < this.mb_vCardList.Count; i++)
        {
            GUICardItemSimple gO = this.mb_vCardList[i];
            GUIFactory.Instance.DeallocGUI<GUICardItemSimple>(ref gO);
        }
        this.mb_vCardList.Clear();
    }

    /// <summary>
    /// Opens the card details for the clicked card's type, always at level 1.
    /// </summary>
    public void OnClickCard(GUICardItemSimple vCardItem)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK_CARD1, 1f, 1, null);
        GUICardManager.Instance.CardInfo.SetCardType(vCardItem.GetCardType());
        GUICardManager.Instance.CardInfo.SetCardLevel(1);
        GUICardManager.Instance.CardInfo.ShowDefault();
    }

    /// <summary>
    /// Receives the arena index bound in Refresh and shows a warning that names it.
    /// </summary>
    public void OnClickCardLocked(int iArenaLevel)
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1f, 1, null);
        GUICommonManager.Instance.SetWarningLine(LangLocalize.Get("需要在竞技场") + iArenaLevel.ToString() + LangLocalize.Get("才能查看"), GUIHelper.WaringType.WT_SERVER);
    }

    public void Refresh(int iIndex)
    {
        // A missing config row hides the whole entry, so only entries that have a row are shown.
        ConfigArenaList.DataEntry entryPtr = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(iIndex);
        if (entryPtr == null)
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            base.gameObject.SetActive(true);
            this.mb_vArenaIcon.spriteName = entryPtr.mb_vIcon;
            this.mb_vArenaName.text = LangLocalize.Get(entryPtr.mb_vName);
            this.mb_vArenaNickName.text = LangLocalize.Get(entryPtr.mb_vNickName);
            // Example: a starting honor of 400 is shown as 400+.
            this.mb_vHonor.text = entryPtr.mb_iStartHonor.ToString() + "+";
            this.mb_vGfx.SetActive(false);
            if (ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel == iIndex)
            {
                this.mb_vCurrentHint.SetActive(true);
                this.mb_vTop.transform.localPosition = new Vector3(0f, -50f, 0f);
            }
            else
            {
                this.mb_vCurrentHint.SetActive(false);
                this.mb_vTop.transform.localPosition = Vector3.zero;
            }
            // Arenas the player has reached, meaning an index at or below the player's level, show
            // mb_vLockedBg and hide mb_vUnlockedFg. Higher arenas do the reverse.
            if (iIndex <= ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel)
            {
                this.mb_vUnlockedFg.gameObject.SetActive(false);
                this.mb_vLockedBg.gameObject.SetActive(true);
            }
            else
            {
                this.mb_vUnlockedFg.gameObject.SetActive(true);
                this.mb_vLockedBg.gameObject.SetActive(false);
            }
            // The literal "xx" means there is no card row. Otherwise the field lists card type
            // numbers separated by '|', and each one is parsed with int.Parse.
            if (entryPtr.mb_vOpenCard == "xx")
            {
                this.mb_vUnlockHint.SetActive(false);
            }
            else
            {
                this.mb_vUnlockHint.SetActive(true);
                string[] array = entryPtr.mb_vOpenCard.Split(new char[]
                {
                    '|'
                });
                string[] array2 = array;
                for (int i = 0; i < array2.Length; i++)
                {
                    string value = array2[i];
                    int cardtype = int.Parse(value);
                    GUICardItemSimple gUICardItemSimple = null;
                    GUIFactory.Instance.AllocGUI<GUICardItemSimple>("GUICardItemSimple", ref gUICardItemSimple);
                    GUIHelper.SetGameObjectGray(gUICardItemSimple.gameObject, false);
                    // The item's local position is read before AddChild and written back after it,
                    // and its scale and rotation are reset, so reparenting keeps the position it
                    // had when allocated.
                    Vector3 localPosition = gUICardItemSimple.transform.localPosition;
                    this.mb_vCardGrid.AddChild(gUICardItemSimple.gameObject.transform);
                    gUICardItemSimple.transform.localPosition = localPosition;
                    gUICardItemSimple.transform.localScale = Vector3.one;
                    gUICardItemSimple.transform.localRotation = Quaternion.identity;
                    gUICardItemSimple.mb_vBtn.mb_bTween = false;
                    gUICardItemSimple.Show();
                    gUICardItemSimple.Refresh(cardtype);
                    // onClick is cleared before each Add, so the button keeps exactly one handler.
                    // Cards from arenas not yet reached get OnClickCardLocked with the arena
                    // index; the others get OnClickCard with the item itself. NGUI's EventDelegate
                    // looks these methods up by name, so renaming either method breaks the
                    // binding.
                    if (ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel < iIndex)
                    {
                        GUIHelper.SetGameObjectGray(gUICardItemSimple.gameObject, true);
                        gUICardItemSimple.mb_vBtn.onClick.Clear();
                        EventDelegate item = new EventDelegate(this, "OnClickCardLocked");
                        item.parameters[0] = new EventDelegate.Parameter(iIndex);
                        gUICardItemSimple.mb_vBtn.onClick.Add(item);
                    }
                    else
                    {
                        gUICardItemSimple.mb_vBtn.onClick.Clear();
                        EventDelegate item2 = new EventDelegate(this, "OnClickCard");
                        item2.parameters[0] = new EventDelegate.Parameter(gUICardItemSimple);
                        gUICardItemSimple.mb_vBtn.onClick.Add(item2);
                    }
                    this.mb_vCardList.Add(gUICardItemSimple);
                }
                this.mb_vCardGrid.Reposition();
            }
        }
    }
}
