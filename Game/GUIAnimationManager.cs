/*
 * Queues pending UI animation events by category and plays one event each time the caller asks.
 * Every parameter is stored as a string. The Create methods append entries, creating a category's
 * list on first use. NotifyProcessAniEvent sends the category to a handler that consumes exactly
 * one entry. Most categories are served from the front; the open-chest queue is reordered and
 * merged once per batch, then served from the back. mb_bChestOpenFirst marks whether the next
 * open-chest call starts a new batch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIAnimationManager
{
	private static readonly GUIAnimationManager instance = new GUIAnimationManager ();

	/// <summary>
	/// Key of the event queues; AT_NONE has no handler.
	/// </summary>
	public enum AniType
	{
		AT_NONE,
		AT_PLAYER_UPGRADE,
		AT_OPEN_CHEST,
		AT_ARENA_CHANGE,
		AT_GET_CHEST,
	}

	/// <summary>
	/// Numbering starts at 1. AE_ADD_EXP and AE_SHOW_PLAYER_UP share the AT_PLAYER_UPGRADE queue.
	/// </summary>
	public enum AniEventType
	{
		AE_ADD_EXP = 1,
		AE_SHOW_PLAYER_UP,
		AE_OPEN_CHEST,
		AE_ARENA_CHANGE,
		AE_GET_CHEST,
	}

	/// <summary>
	/// What each parameter holds depends on the event. Add-exp uses Para1 and Para2 for start and
	/// end exp. Open-chest uses Para1 to Para3 for the item's X, Y and Z, Para4 for the chest type
	/// and Para5 for Current.
	/// </summary>
	public class AniEventEntry
	{
		public AniEventType mb_eEventType;
		public string mb_vPara1;
		public string mb_vPara2;
		public string mb_vPara3;
		public string mb_vPara4;
		public string mb_vPara5;
	}

	/// <summary>
	/// A list emptied by processing stays in the dictionary; only its count falls to 0.
	/// </summary>
	public Dictionary<AniType, List<AniEventEntry>> mb_vAniEvents = new Dictionary<AniType, List<AniEventEntry>> ();

	/// <summary>
	/// True until the first entry of an open-chest batch is processed, and set back to true when
	/// that queue empties.
	/// </summary>
	private bool mb_bChestOpenFirst = true;

	public GUIAnimationManager ()
	{
	}

	public static GUIAnimationManager Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Shares a queue with level-up events, so exp gains and level-ups play in the order they were
	/// queued.
	/// </summary>
	public void CreateAddExpEvent (int iStartExp, int iEndExp)
	{
		AniEventEntry vAniEvent = new AniEventEntry ();
		vAniEvent.mb_eEventType = AniEventType.AE_ADD_EXP;
		vAniEvent.mb_vPara1 = iStartExp.ToString ();
		vAniEvent.mb_vPara2 = iEndExp.ToString ();

		if (mb_vAniEvents.ContainsKey (AniType.AT_PLAYER_UPGRADE)) {
			mb_vAniEvents [AniType.AT_PLAYER_UPGRADE].Add (vAniEvent);
		} else {
			List<AniEventEntry> vAni = new List<AniEventEntry> ();
			vAni.Add (vAniEvent);

			mb_vAniEvents [AniType.AT_PLAYER_UPGRADE] = vAni;
		}
	}

	public void CreatePlayerUpgradeEvent (int iOldLevel, int iNewLevel)
	{
		AniEventEntry vAniEvent = new AniEventEntry ();
		vAniEvent.mb_eEventType = AniEventType.AE_SHOW_PLAYER_UP;
		vAniEvent.mb_vPara1 = iOldLevel.ToString ();
		vAniEvent.mb_vPara2 = iNewLevel.ToString ();

		if (mb_vAniEvents.ContainsKey (AniType.AT_PLAYER_UPGRADE)) {
			mb_vAniEvents [AniType.AT_PLAYER_UPGRADE].Add (vAniEvent);
		} else {
			List<AniEventEntry> vAni = new List<AniEventEntry> ();
			vAni.Add (vAniEvent);
			
			mb_vAniEvents [AniType.AT_PLAYER_UPGRADE] = vAni;
		}
	}

	/// <summary>
	/// Adds one entry per item; a message with no items adds nothing and creates no list.
	/// </summary>
	public void CreateChestOpenEvent (Protocol.MSG_S2C_OpenChest_PB vOpenChest)
	{
		foreach (Protocol.ST_OpenChestEntry_PB vEntry in vOpenChest.Items) {
			AniEventEntry vAniEvent = new AniEventEntry ();
			vAniEvent.mb_eEventType = AniEventType.AE_OPEN_CHEST;
			vAniEvent.mb_vPara1 = vEntry.Items.X.ToString ();
			vAniEvent.mb_vPara2 = vEntry.Items.Y.ToString ();
			vAniEvent.mb_vPara3 = vEntry.Items.Z.ToString ();
			vAniEvent.mb_vPara4 = vOpenChest.ChestType.ToString ();
			vAniEvent.mb_vPara5 = vEntry.Current.ToString();
			
			if (mb_vAniEvents.ContainsKey (AniType.AT_OPEN_CHEST)) {
				mb_vAniEvents [AniType.AT_OPEN_CHEST].Add (vAniEvent);
			} else {
				List<AniEventEntry> vAni = new List<AniEventEntry> ();
				vAni.Add (vAniEvent);
				
				mb_vAniEvents [AniType.AT_OPEN_CHEST] = vAni;
			}
		}
	}

	public void CreateArenaChangeEvent (Protocol.MSG_S2C_ArenaChange_PB vArenaChange)
	{
		AniEventEntry vAniEvent = new AniEventEntry ();
		vAniEvent.mb_eEventType = AniEventType.AE_ARENA_CHANGE;
		vAniEvent.mb_vPara1 = vArenaChange.OldLevel.ToString ();
		vAniEvent.mb_vPara2 = vArenaChange.NewLevel.ToString ();
		
		if (mb_vAniEvents.ContainsKey (AniType.AT_ARENA_CHANGE)) {
			mb_vAniEvents [AniType.AT_ARENA_CHANGE].Add (vAniEvent);
		} else {
			List<AniEventEntry> vAni = new List<AniEventEntry> ();
			vAni.Add (vAniEvent);
			
			mb_vAniEvents [AniType.AT_ARENA_CHANGE] = vAni;
		}
	}

	public void CreateGetChestEvent (int iChestType)
	{
		AniEventEntry vAniEvent = new AniEventEntry ();
		vAniEvent.mb_eEventType = AniEventType.AE_GET_CHEST;
		vAniEvent.mb_vPara1 = iChestType.ToString ();
		
		if (mb_vAniEvents.ContainsKey (AniType.AT_GET_CHEST)) {
			mb_vAniEvents [AniType.AT_GET_CHEST].Add (vAniEvent);
		} else {
			List<AniEventEntry> vAni = new List<AniEventEntry> ();
			vAni.Add (vAniEvent);
			
			mb_vAniEvents [AniType.AT_GET_CHEST] = vAni;
		}
	}

	/// <summary>
	/// Handles at most one event per call; an empty or missing queue does nothing.
	/// </summary>
	public void NotifyProcessAniEvent (AniType eType)
	{
		switch (eType) {
		case AniType.AT_PLAYER_UPGRADE:
			_processPlayerUpEvent ();
			break;
		case AniType.AT_OPEN_CHEST:
			_processOpenChest ();
			break;
		case AniType.AT_ARENA_CHANGE:
			_processArenaChange();
			break;
		case AniType.AT_GET_CHEST:
			_processGetChest();
			break;
		default:
			break;
		}
	}

	private void _processPlayerUpEvent ()
	{
		if (!mb_vAniEvents.ContainsKey (AniType.AT_PLAYER_UPGRADE)) {
			return;
		}

		if (0 == mb_vAniEvents [AniType.AT_PLAYER_UPGRADE].Count) {
			return;
		}

		AniEventEntry vAniEntry = mb_vAniEvents [AniType.AT_PLAYER_UPGRADE][0];

		if (AniEventType.AE_ADD_EXP == vAniEntry.mb_eEventType) {
			// uint.Parse needs non-negative values here, or it throws.
			uint uiOldExp = uint.Parse(vAniEntry.mb_vPara1);
			uint uiNewExp = uint.Parse(vAniEntry.mb_vPara2);

			// When the top bar is inactive, the entry is still removed below without any
			// animation.
			if (GUITopBottomManager.Instance.MainTop.isActiveAndEnabled)
			{
				GUITopBottomManager.Instance.MainTop.PlayAddExpAnimation(uiOldExp, uiNewExp);
				// The icon count is the exp gained; for example 120 to 150 gives 30.
				GUICommonManager.Instance.ShowFlyingIcons(GUIHelper.UI_ICON_CASH_EXP, (int)(uiNewExp - uiOldExp));
			}
		}

		if (AniEventType.AE_SHOW_PLAYER_UP == vAniEntry.mb_eEventType) {
			GUICommonManager.Instance.ShowPlayerLevelUp(int.Parse(vAniEntry.mb_vPara1), int.Parse(vAniEntry.mb_vPara2));
		}

		mb_vAniEvents [AniType.AT_PLAYER_UPGRADE].RemoveAt (0);
	}

	private void _processOpenChest ()
	{
		if (!mb_vAniEvents.ContainsKey (AniType.AT_OPEN_CHEST)) {
			return;
		}

		if (0 == mb_vAniEvents [AniType.AT_OPEN_CHEST].Count) {
			return;
		}

		// Reads index 1 only when the first batch contains at least two entries.
		if (mb_bChestOpenFirst) {
			//the maximum must 2, order it
			if (mb_vAniEvents [AniType.AT_OPEN_CHEST].Count > 1 && (int.Parse (mb_vAniEvents [AniType.AT_OPEN_CHEST] [1].mb_vPara2)) == 2) {
				// Moves the second entry to the end when its Y is 2. The back is served first, so
				// the list [A,B,C,D] becomes [A,C,D,B] and then [C,D,B,A], which plays A, B, D, C.
				mb_vAniEvents [AniType.AT_OPEN_CHEST].Add (mb_vAniEvents [AniType.AT_OPEN_CHEST] [1]);
				mb_vAniEvents [AniType.AT_OPEN_CHEST].RemoveAt (1);
			}
			
			// Moves the first entry to the end so it is shown first. Without the move above,
			// [A,B,C,D] becomes [B,C,D,A] and plays A, D, C, B.
			mb_vAniEvents [AniType.AT_OPEN_CHEST].Add (mb_vAniEvents [AniType.AT_OPEN_CHEST] [0]);
			mb_vAniEvents [AniType.AT_OPEN_CHEST].RemoveAt (0);

			mb_bChestOpenFirst = false;
			
			//compose the card
			for (int i = 0; i < mb_vAniEvents[AniType.AT_OPEN_CHEST].Count; i++)
			{
				// Later entries with the same X and Y are folded into entry i when its X is 2.
				// Their Z values are added, the duplicate is removed, and j-- makes sure the entry
				// that slides into slot j is not skipped. Example: (2,7,1) and (2,7,3) merge into
				// (2,7,4).
				for (int j = i + 1; j < mb_vAniEvents[AniType.AT_OPEN_CHEST].Count; j++)
				{
					if ((int.Parse (mb_vAniEvents [AniType.AT_OPEN_CHEST] [i].mb_vPara1)) == 2
					    && (mb_vAniEvents [AniType.AT_OPEN_CHEST] [i].mb_vPara1 == mb_vAniEvents [AniType.AT_OPEN_CHEST] [j].mb_vPara1)
					    && (mb_vAniEvents [AniType.AT_OPEN_CHEST] [i].mb_vPara2 == mb_vAniEvents [AniType.AT_OPEN_CHEST] [j].mb_vPara2))
					{
						mb_vAniEvents [AniType.AT_OPEN_CHEST] [i].mb_vPara3 =
							(int.Parse (mb_vAniEvents [AniType.AT_OPEN_CHEST] [i].mb_vPara3) + int.Parse(mb_vAniEvents [AniType.AT_OPEN_CHEST] [j].mb_vPara3)).ToString();
						mb_vAniEvents[AniType.AT_OPEN_CHEST].RemoveAt(j);
						j--;
					}
				}
			}
		}

		// Served from the back of the list.
		int iSize = mb_vAniEvents [AniType.AT_OPEN_CHEST].Count;
		AniEventEntry vAniEntry = mb_vAniEvents [AniType.AT_OPEN_CHEST] [iSize - 1];

		Protocol.ST_Vector3Int_PB vConfigId = new Protocol.ST_Vector3Int_PB();
		vConfigId.X = int.Parse(vAniEntry.mb_vPara1);
		vConfigId.Y = int.Parse(vAniEntry.mb_vPara2);
		vConfigId.Z = int.Parse(vAniEntry.mb_vPara3);

		mb_vAniEvents [AniType.AT_OPEN_CHEST].RemoveAt (iSize - 1);

		// An empty queue ends the batch, so the next open-chest event reorders and merges again.
		if (0 == mb_vAniEvents [AniType.AT_OPEN_CHEST].Count) {
			mb_bChestOpenFirst = true;
		}

		GUICommonManager.Instance.ChestOpen.Show ();
		GUICommonManager.Instance.ChestOpen.SetChestType (int.Parse (vAniEntry.mb_vPara4));
		GUICommonManager.Instance.ChestOpen.SetRes (ulong.Parse (vAniEntry.mb_vPara5));
		// Shows how many entries are still queued after this one.
		GUICommonManager.Instance.ChestOpen.SetLeftCard (mb_vAniEvents [AniType.AT_OPEN_CHEST].Count);
		GUICommonManager.Instance.ChestOpen.Refesh (vConfigId);
	}
	
	/// <summary>
	/// Consumes the oldest arena change and writes the new level into the player's battle data
	/// before the arena view opens.
	/// </summary>
	private void _processArenaChange()
	{
		if (!mb_vAniEvents.ContainsKey(AniType.AT_ARENA_CHANGE))
		{
			return;
		}

		if (0 == mb_vAniEvents[AniType.AT_ARENA_CHANGE].Count)
		{
			return;
		}

		AniEventEntry vAniEntry = mb_vAniEvents[AniType.AT_ARENA_CHANGE][0];

		int iOldLevel = int.Parse(vAniEntry.mb_vPara1);
		int iNewLevel = int.Parse(vAniEntry.mb_vPara2);

		// Equal levels count as no upgrade.
		bool bUpgrade = iNewLevel > iOldLevel;

		ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iArenaLevel = iNewLevel;

		mb_vAniEvents[AniType.AT_ARENA_CHANGE].RemoveAt(0);

		// Captured before the main city view is hidden, so the later check refers to what was on
		// screen.
		bool bSignInShow = GUIMainCityManager.Instance.SignIn.IsVisibled;

		GUIMainCityManager.Instance.Hide();
		GUITopBottomManager.Instance.Hide();
		GUIMainCityManager.Instance.ShowArena(bUpgrade);

		// The sign-in panel is shown again only after an upgrade, and only if it was visible
		// before.
		if (bUpgrade && bSignInShow)
		{
			GUIMainCityManager.Instance.ShowSignIn();
		}
	}

	/// <summary>
	/// Consumes the oldest get-chest entry and shows it for that chest type.
	/// </summary>
	private void _processGetChest()
	{
		if (!mb_vAniEvents.ContainsKey(AniType.AT_GET_CHEST))
		{
			return;
		}
		
		if (0 == mb_vAniEvents[AniType.AT_GET_CHEST].Count)
		{
			return;
		}
		
		AniEventEntry vAniEntry = mb_vAniEvents[AniType.AT_GET_CHEST][0];
		int iChestType = int.Parse(vAniEntry.mb_vPara1);
		
		mb_vAniEvents[AniType.AT_GET_CHEST].RemoveAt(0);
		
		GUICommonManager.Instance.ShowGetChest(iChestType);
	}
}
