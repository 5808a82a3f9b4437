/*
 * Keeps the battle scene's floating widgets (health bars, battle clocks, cost popups, pre-spawn
 * previews and seal effects) in one table keyed by a rising integer tag, with each entry taken
 * from a memory pool. Each Register method gets a widget from GUIFactory, parents it under the
 * scene GUI node and files it through RegisterAttachGUI. Side maps from object ID or card type to
 * tag let the matching Unregister or Find call reach the widget again. UpdateShow drives every
 * live entry each frame and frees expired or flagged ones. Init must run first, since it builds
 * the maps and the pool; ClearBattle empties them all.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour
{
	/// <summary>
	/// One table entry: the widget, whether it expires, and the time after which
	/// _updateGUIAttachedDataList frees it.
	/// </summary>
	public class GUIAttachedData
	{
		public GUIBase			mb_vGUI;
		public bool				mb_bAutoDestory;
		public float			mb_fDestoryTime;
	};
	
	/// <summary>
	/// Per-object record of when each head slot was last used, one float per slot value below
	/// AHUS_MAX_COUNT (seven). All start at 0, so unused slots always look oldest.
	/// </summary>
	public class GUIActiveObjectHeadSlots
	{
		public float[] mb_fLastUseTime;
		
		public GUIActiveObjectHeadSlots ()
		{
			mb_fLastUseTime = new float[(int)ActiveObjectHeadGUISlotType.AHUS_MAX_COUNT];
		}
	};
	
	/// <summary>
	/// RegisterAOGUI casts an object's configured blood type integer to this enum, so the member
	/// order fixes the config values: 0 is no bar, 1 to 3 are normal bars, 4 is arena tower and 5
	/// is king tower.
	/// </summary>
	public enum HpBarType
	{
		NO_HPBAR,
		NORAML_SMALL,
		NORAML_MEDIUM,
		NORMAL_LARGE,
		ARENA_TOWER,
		KING_TOWER,
	};

    public enum AOHeadTagType
    { 
        HT_HOSTNAME,
     	HT_FRIEND_NETNAME,
		HT_ENEMY_NETNAME,
		HT_FRIEND_BLOOD,
		HT_ENEMY_BLOOD,
    }

	/// <summary>
	/// AHUS_MAX_COUNT is a count, not a usable slot; it sizes the last-use array and bounds the
	/// slot search loop.
	/// </summary>
	public enum ActiveObjectHeadGUISlotType
	{
		AHUS_MID_0,
		AHUS_MID_1,
		AHUS_MID_2,
		AHUS_LEFT_0,
		AHUS_LEFT_1,
		AHUS_RIGHT_0,
		AHUS_RIGHT_1,
		AHUS_MAX_COUNT,
	};

	/// <summary>
	/// Parent of every widget created here; the Scale setter resizes this node.
	/// </summary>
	public GameObject	mb_vSceneGUINode;
	
	/// <summary>
	/// Static, so tags keep rising across ClearBattle instead of restarting. RegisterAttachGUI
	/// pre-increments it, so the first tag handed out is 1.
	/// </summary>
	protected static int	mb_iGUIID = 0;
	
	/// <summary>
	/// Tag to GUIAttachedData for every live widget; boxed int keys.
	/// </summary>
	protected Hashtable mb_vGUIAttachedDataMap;
	/// <summary>
	/// Scratch map that _updateGUIAttachedDataList fills with survivors and copies back, so nothing
	/// is removed from the live Hashtable while it is being enumerated.
	/// </summary>
	protected Hashtable mb_vGUIAttachedDataTempMap;
	/// <summary>
	/// Object ID to head-slot usage record, read by _findCanUseActiveObjectHeadSlot.
	/// </summary>
	protected Dictionary<uint,GUIActiveObjectHeadSlots> mb_vActiveObjectHeadSlotsInfoMap;
	/// <summary>
	/// Object ID to the tag of its health bar, so each object has at most one bar.
	/// </summary>
	protected Dictionary<uint,int>	mb_vActiveObjectHeadTagMap;
	/// <summary>
	/// Card type to the tag of its pre-spawn preview, so each card type has at most one preview.
	/// </summary>
	protected Dictionary<int,int>	mb_vBattlePreBornMap;

	protected ToolKitBaseMemoryPool<GUIAttachedData> mb_vAttachDataPool;

	protected float		mb_fScale = 1.0f;
	
	protected float mb_fLastUpdateEventDataTime;

	private static GUIManager instance = null;

	public static GUIManager Instance
	{
		get
		{
			// Resolved lazily on first access by finding a scene object named "GUIManager" and
			// taking its component.
			if (instance == null) {
				GameObject go = GameObject.Find ("GUIManager");
				instance = go.GetComponent<GUIManager> ();
			}

			return instance;	
		}
		
	}

	/// <summary>
	/// Factory delegate the pool calls when it needs a new entry.
	/// </summary>
	public GUIAttachedData _allocAttachedData()
	{
		return new GUIAttachedData();
	}
	
    /// <summary>
    /// 初始化
    /// </summary>
	public void Init()
	{
		mb_vGUIAttachedDataMap	= new Hashtable();
		mb_vGUIAttachedDataTempMap = new Hashtable();
		mb_vAttachDataPool	= new ToolKitBaseMemoryPool<GUIAttachedData>();
		mb_vAttachDataPool.Init(_allocAttachedData, 50, 10);

		mb_vActiveObjectHeadSlotsInfoMap = new Dictionary<uint, GUIActiveObjectHeadSlots>();
		mb_vActiveObjectHeadTagMap = new Dictionary<uint,int>();
		mb_vBattlePreBornMap = new Dictionary<int, int>();

		// Scaling on the "UI Root" object is set up here, so Init must run after that object
		// exists in the scene.
		GameObject root  = GameObject.Find ("UI Root");
		GUIAutoScale autoScale = root.GetComponent<GUIAutoScale>();
		autoScale.Init();
	}

    /// <summary>
    /// 清理
    /// </summary>
	public void Clear()
	{
		ClearBattle();
    }

	public void Exit()
	{
		// Pending refresh requests and processing flags are reset before the screens are hidden.
		GUIRefreshManager.Instance.Exit();

		//移除GUI显示
		GUILoadingManager.Instance.Hide();
		GUIBattleManager.Instance.Hide();

		GUITournamentManager.Instance.Hide();
		GUIMainCityManager.Instance.Hide();
		GUICardManager.Instance.Hide();
		GUIShopManager.Instance.Hide();
		GUIExistingGameManager.Instance.Hide();
		GUITopBottomManager.Instance.Hide();
        GUIMainMatchManager.Instance.Hide();
        GUIProfileManager.Instance.Hide();
        GUIRankingManager.Instance.Hide();
        GUITutorialManager.Instance.Hide();
	    GUICommonManager.Instance.Hide();
		GUIClanManager.Instance.Hide();
    }

	public void ClearBattle()
	{
		//移除GUI延伸数据
		foreach (DictionaryEntry pair in mb_vGUIAttachedDataMap)
		{
			GUIAttachedData vAttachedData = (pair.Value as GUIAttachedData);
			
			// Each widget goes back to the factory by ref and its entry goes back to the pool. The
			// map is cleared once after the loop, because removing entries inside a foreach over a
			// Hashtable breaks the enumerator.
			GUIFactory.Instance.DeallocGUI(ref vAttachedData.mb_vGUI);
			
			mb_vAttachDataPool.Dealloc(vAttachedData);
		}
		mb_vGUIAttachedDataMap.Clear();
		
		//清空临时变量
		mb_vGUIAttachedDataTempMap.Clear();
		
		//清空角色血条头顶状态表
		mb_vActiveObjectHeadSlotsInfoMap.Clear();
		mb_vActiveObjectHeadTagMap.Clear ();

		mb_vBattlePreBornMap.Clear();
	}

    /// <summary>
    /// GUI状态更新
    /// </summary>
    /// <param name="fCurrentTime">系统时间</param>
	public void UpdateShow(float fCurrentTime)
	{
		//更新基本附属GUI
		_updateGUIAttachedDataList(fCurrentTime);

		//更新战场GUI
		GUIBattleManager.Instance.UpdateShow(fCurrentTime);
	}

    /// <summary>
    /// GUI逻辑状态更新
    /// </summary>
    /// <param name="fCurrentTime">逻辑帧时间</param>
	public void UpdateLogic(Fix64 fCurrentTime)
	{
		// Logic ticks use fixed-point time and only reach the battle manager; attached widgets
		// advance in UpdateShow.
		GUIBattleManager.Instance.UpdateLogic(fCurrentTime);
	}
	
	/// <summary>
	/// Does nothing if the object already has a bar. The bar prefab comes from the configured blood
	/// type: for example, type 4 maps to ARENA_TOWER and allocates "GUIHpBarArenaTowers". NO_HPBAR
	/// returns before anything is registered, so UnregisterAOGUI later finds no tag.
	/// </summary>
	public void RegisterAOGUI(ActiveObjectBase vActiveObject, AOHeadTagType eType)
	{
		if (!mb_vActiveObjectHeadTagMap.ContainsKey(vActiveObject.mb_uiID))
		{
			GUIHpBar vHpBar = null;
			
			HpBarType eHpBarType = (HpBarType)vActiveObject.mb_iConfig_BloodType;
			switch (eHpBarType)
			{
			case HpBarType.NO_HPBAR:
			{
					return;
			}
			case HpBarType.NORAML_SMALL:
			case HpBarType.NORAML_MEDIUM:
			case HpBarType.NORMAL_LARGE:
			{
					GUIFactory.Instance.AllocGUI("GUIHpBarNormal", ref vHpBar);
					break;
			}
			case HpBarType.ARENA_TOWER:
			{
					GUIFactory.Instance.AllocGUI("GUIHpBarArenaTowers", ref vHpBar);
					break;
			}
			case HpBarType.KING_TOWER:
			{
					GUIFactory.Instance.AllocGUI("GUIHpBarKingsTower", ref vHpBar);
					break;
			}
			default:
			{
					Debug.LogError("角色血条类型配置错误");
					break;
			}
			}
			
			vHpBar.transform.parent	= mb_vSceneGUINode.transform;
			
			vHpBar.Show();
			vHpBar.SetActiveObject(vActiveObject,eType);
			
			// Not auto-destroyed: the bar lives until UnregisterAOGUI or ClearBattle.
			int iTag = RegisterAttachGUI(vHpBar, false, 0);
			mb_vActiveObjectHeadTagMap[vActiveObject.mb_uiID] = iTag;
			// Setting transform.parent keeps world scale, so local scale is reset to 1 to match
			// the scene node.
			vHpBar.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Hides the bar at once and flags it for auto-destroy. Its stored destroy time is 0, so the
	/// next update whose time is above 0 frees it. The object's map entry is dropped immediately so
	/// that a new bar can be registered.
	/// </summary>
	public void UnregisterAOGUI(ActiveObjectBase vActiveObject)
	{
		if (mb_vActiveObjectHeadTagMap.ContainsKey(vActiveObject.mb_uiID))
		{
			int iTag = mb_vActiveObjectHeadTagMap[vActiveObject.mb_uiID];
			if (mb_vGUIAttachedDataMap.ContainsKey(iTag))
			{
				GUIAttachedData vAttachedData = mb_vGUIAttachedDataMap[iTag] as GUIAttachedData;
				vAttachedData.mb_vGUI.Hide();
				vAttachedData.mb_bAutoDestory = true;
			}
			mb_vActiveObjectHeadTagMap.Remove(vActiveObject.mb_uiID);
		}
	}
	
	public void RegisterBattleClock(float fDuration, Vector3 vLocation,bool bFriend)
	{
		GUIBattleClock vClock = null;
		GUIFactory.Instance.AllocGUI("GUIBattleClock", ref vClock);
		vClock.transform.parent	= mb_vSceneGUINode.transform;
		vClock.Init(fDuration,vLocation,bFriend);
		
		// Expires fDuration seconds after the current system time. For example, at time 100 with a
		// duration of 3 the destroy time is 103, and the clock is freed on the first UpdateShow
		// whose time exceeds 103.
		float fDestoryTime = ToolKitBaseTimeManager.Instance.GetSystemTime() + fDuration;
		int iTag = RegisterAttachGUI(vClock, true, fDestoryTime);
		vClock.transform.localScale = Vector3.one;
	}
	
	public void RegisterBattleCost(Vector3 vLocation,int iCost)
	{
		GUIBattleFoodCost vCost = null;
		GUIFactory.Instance.AllocGUI("GUIBattleFoodCost", ref vCost);
		vCost.transform.parent = mb_vSceneGUINode.transform;
		vCost.Init(vLocation,iCost);
		
		vCost.Show();
		
		// Cost popups get a fixed lifetime of 1.167 seconds.
		float fDestoryTime = ToolKitBaseTimeManager.Instance.GetSystemTime() + 1.167f;
		int iTag = RegisterAttachGUI(vCost, true, fDestoryTime);
		vCost.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Only one preview per card type; later calls for a card type that already has a preview are
	/// ignored until UnregisterBattlePreBorn.
	/// </summary>
	public void RegisterBattlePreBorn(int iCardType,string vBornResName,int vBornHeight,string vBornGfxName,Vector3 vLocation,string vCardName,Int32 iCardLevel,bool bSpellCard)
	{
		if (!mb_vBattlePreBornMap.ContainsKey(iCardType))
		{
			GUIBattlePreBorn vPreBorn = null;
			GUIFactory.Instance.AllocGUI("GUIBattlePreBorn", ref vPreBorn);
			vPreBorn.transform.parent = mb_vSceneGUINode.transform;
			
			vPreBorn.Init(vBornResName,vBornHeight, vBornGfxName,vLocation,vCardName,iCardLevel,bSpellCard);
			
			int iTag = RegisterAttachGUI(vPreBorn, false, 0);
			mb_vBattlePreBornMap[iCardType] = iTag;
			vPreBorn.transform.localScale = Vector3.one;
		}
	}
	
	public void UnregisterBattlePreBorn(int iCardType)
	{
		if (mb_vBattlePreBornMap.ContainsKey(iCardType))
		{
			int iTag = mb_vBattlePreBornMap[iCardType];
			if (mb_vGUIAttachedDataMap.ContainsKey(iTag))
			{
				GUIAttachedData vAttachedData = mb_vGUIAttachedDataMap[iTag] as GUIAttachedData;
				vAttachedData.mb_vGUI.Hide();
				vAttachedData.mb_bAutoDestory = true;
			}
			mb_vBattlePreBornMap.Remove(iCardType);
		}
	}
	
	/// <summary>
	/// If the stored tag no longer points at a live entry, the stale mapping is removed and null is
	/// returned, so the next RegisterBattlePreBorn for that card type can create a new preview.
	/// </summary>
	public GUIBattlePreBorn FindBattlePreBorn(int iCardType)
	{
		if (mb_vBattlePreBornMap.ContainsKey(iCardType))
		{
			int iTag = mb_vBattlePreBornMap[iCardType];
			if (mb_vGUIAttachedDataMap.ContainsKey(iTag))
			{
				GUIAttachedData vAttachedData = mb_vGUIAttachedDataMap[iTag] as GUIAttachedData;
				return 	vAttachedData.mb_vGUI as GUIBattlePreBorn;
			}
			else
			{
				mb_vBattlePreBornMap.Remove(iCardType);
			}
		}
		
		return null;
	}

	public void RegisterBattleSeal(Vector3 vLocationFrom, bool bMine)
	{
		GUIBattleSeal vSeal = null;
		GUIFactory.Instance.AllocGUI("GUIBattleSeal", ref vSeal);

		vSeal.transform.parent = mb_vSceneGUINode.transform;
		// Position and scale are reset under the scene node before Init.
		vSeal.transform.localPosition = Vector3.zero;
		vSeal.transform.localScale = Vector3.one;

		vSeal.Init(vLocationFrom, bMine);

		// The lifetime is BATTLE_SEAL_TIME, the same delay BattleEnd waits before computing the
		// result.
		float fDestoryTime = GUIHelper.BATTLE_SEAL_TIME;
		fDestoryTime += ToolKitBaseTimeManager.Instance.GetSystemTime();

		int iTag = RegisterAttachGUI(vSeal, true, fDestoryTime);

		ToolKitBaseAudioManager.Instance.Play(
			ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
			GameControllerHelper.AUDIO_CROWN_GET);
	}

    /// <summary>
    /// Returns the new tag. Callers that need the widget later keep the tag in a side map; the
    /// others discard it and rely on expiry.
    /// </summary>
    public int RegisterAttachGUI(GUIBase vGUI,
        bool bAutoDestory,
        float fDestoryTime)
    {
        GUIAttachedData vAttachData = mb_vAttachDataPool.Alloc();
        vAttachData.mb_vGUI = vGUI;
        vAttachData.mb_bAutoDestory = bAutoDestory;
        vAttachData.mb_fDestoryTime = fDestoryTime;

        ++mb_iGUIID;
        mb_vGUIAttachedDataMap[mb_iGUIID] = vAttachData;

        return mb_iGUIID;
    }
	
	public void RegisterBattleResult()
	{
		// Runs as a coroutine so the result waits for the seal effect without blocking the frame.
		StartCoroutine (BattleEnd());
	}
	
	public IEnumerator BattleEnd()
	{
		yield return new WaitForSeconds (GUIHelper.BATTLE_SEAL_TIME);
		
		// The result is computed before the stage switches to BST_END.
		BattleManager.Instance.ComputeBattleResult();
		BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_END;
	}

    /// <summary>
    /// Rebuilds the live table each frame: survivors are updated and copied into the temp map, the
    /// others are freed, and then the temp map replaces the live contents.
    /// </summary>
    private void _updateGUIAttachedDataList(float fCurrentTime)
    {
        mb_vGUIAttachedDataTempMap.Clear();

        foreach (DictionaryEntry pair in mb_vGUIAttachedDataMap)
        {
            bool bRemove = false;
            int iTag = (int)pair.Key;
            GUIAttachedData vAttachedData = (pair.Value as GUIAttachedData);
            if (!bRemove && null == vAttachedData)
            {
                bRemove = true;
            }

            // The comparison is strict, so a widget is still shown on a frame whose time equals
            // its destroy time.
            if (!bRemove
                && vAttachedData.mb_bAutoDestory
                && vAttachedData.mb_fDestoryTime < fCurrentTime)
            {
                bRemove = true;
            }

            if (!bRemove)
            {
                vAttachedData.mb_vGUI.UpdateShow(fCurrentTime);
                mb_vGUIAttachedDataTempMap.Add(pair.Key, pair.Value);
            }
            else
            {
                GUIFactory.Instance.DeallocGUI(ref vAttachedData.mb_vGUI);
                mb_vAttachDataPool.Dealloc(vAttachedData);
            }
        }

        // Survivors are copied back only after enumeration has finished.
        mb_vGUIAttachedDataMap.Clear();
        foreach (DictionaryEntry pair in mb_vGUIAttachedDataTempMap)
        {            
            mb_vGUIAttachedDataMap.Add(pair.Key, pair.Value);
        }
    }

    protected GUIManager.ActiveObjectHeadGUISlotType _findDefaultHeadSlot()
    {
        return GUIManager.ActiveObjectHeadGUISlotType.AHUS_MID_0;
    }
	
	/// <summary>
	/// Picks the least recently used head slot. An object with no record gets AHUS_MID_0. Otherwise
	/// the winner is the slot with the smallest last-use time strictly below fCurrentTime, and ties
	/// go to the lower index. For example, with times 5, 2, 2, 9 in the first four slots, 0 in none
	/// and a current time of 10, the result is AHUS_MID_1. If no slot is older than the current
	/// time, the result is AHUS_MID_0.
	/// </summary>
	protected GUIManager.ActiveObjectHeadGUISlotType _findCanUseActiveObjectHeadSlot(uint uiActiveObjectID, float fCurrentTime)
    {
		//没有找到
		if (!mb_vActiveObjectHeadSlotsInfoMap.ContainsKey(uiActiveObjectID))
		{
			return GUIManager.ActiveObjectHeadGUISlotType.AHUS_MID_0;
		}
		
		GUIActiveObjectHeadSlots vSlots = mb_vActiveObjectHeadSlotsInfoMap[uiActiveObjectID];
		
		//查找之前访问时间最短的一个
		GUIManager.ActiveObjectHeadGUISlotType eMinTimeHeadSlot = GUIManager.ActiveObjectHeadGUISlotType.AHUS_MID_0;
		float fMinTime = fCurrentTime;
		for (int i = 0; i < (int)ActiveObjectHeadGUISlotType.AHUS_MAX_COUNT; ++i)
		{
			if (vSlots.mb_fLastUseTime[i] < fMinTime)
			{
				fMinTime = vSlots.mb_fLastUseTime[i];
				eMinTimeHeadSlot = (GUIManager.ActiveObjectHeadGUISlotType)i;
			}
		}
		
        return eMinTimeHeadSlot;
    }

	/// <summary>
	/// Creates the object's record on first use; the other slots stay at 0 and therefore rank
	/// oldest.
	/// </summary>
	protected void _setUseActiveObjectHeadSlot(GUIManager.ActiveObjectHeadGUISlotType eSlotType, uint uiActiveObjectID, float fCurrentTime)
	{
		//没有找到 创建之
		if (!mb_vActiveObjectHeadSlotsInfoMap.ContainsKey(uiActiveObjectID))
		{
			mb_vActiveObjectHeadSlotsInfoMap.Add(uiActiveObjectID,new GUIActiveObjectHeadSlots());
		}

		//设置使用时间
		GUIActiveObjectHeadSlots vSlots = mb_vActiveObjectHeadSlotsInfoMap[uiActiveObjectID];
		vSlots.mb_fLastUseTime[(int)eSlotType] = fCurrentTime;
	}
	
	protected void _updateActiveObjectHeadSlotMap()
	{
		WorldManager vManager = WorldManager.Instance;
		
		//删除无用数据
		foreach (uint uiActiveObjectID in mb_vActiveObjectHeadSlotsInfoMap.Keys)
		{
			LogicUnitObjectBase vLogicObject = WorldManager.Instance.FindLogicObject(uiActiveObjectID);
			if (null == vLogicObject)
			{
				mb_vActiveObjectHeadSlotsInfoMap.Remove(uiActiveObjectID);
				break;
			}
		}
	}

    /// <summary>
    /// Returns an offset from the head anchor. Middle slots stack upward in steps of 30; left and
    /// right slots shift by 100 sideways, and the _0 variants also sit 30 lower. AHUS_MAX_COUNT
    /// matches no case and gives a zero offset.
    /// </summary>
    protected Vector3 _getActiveObjectHeadSlotScreenPos(ActiveObjectHeadGUISlotType eSlotType)
    {
		Vector3 vScreenPos = new Vector3(0, 0, 0);
		switch (eSlotType)
		{
			case ActiveObjectHeadGUISlotType.AHUS_MID_0:
			{
				break;
			}
			case ActiveObjectHeadGUISlotType.AHUS_MID_1:
			{
				vScreenPos.y += 30;
				break;
			}
			case ActiveObjectHeadGUISlotType.AHUS_MID_2:
			{
				vScreenPos.y += 60;
				break;
			}
			case ActiveObjectHeadGUISlotType.AHUS_LEFT_0:
			{
				vScreenPos.x -= 100;
				vScreenPos.y -= 30;
				break;
			}
			case ActiveObjectHeadGUISlotType.AHUS_LEFT_1:
			{
				vScreenPos.x -= 100;
				break;
			}
			case ActiveObjectHeadGUISlotType.AHUS_RIGHT_0:
			{
				vScreenPos.x += 100;
				vScreenPos.y -= 30;
				break;
			}
			case ActiveObjectHeadGUISlotType.AHUS_RIGHT_1:
			{
				vScreenPos.x += 100;
				break;
			}
		}
        return vScreenPos;
    }

	#region 属性
	
	public float Scale
	{
		get
		{
			return mb_fScale;
		}
		
		set
		{
			// Scales x and y only; z stays 1.
			mb_fScale = value;
			mb_vSceneGUINode.transform.localScale = new Vector3(mb_fScale, mb_fScale, 1);
		}
	}

	#endregion
}
