/*
 * Owns every live spell object. It takes spells from the prefab pool, indexes them by a running
 * ID, updates them each tick and hands finished ones back to the pool. Each spell is held twice:
 * in an ID dictionary for FindSpell and in a list that fixes update order. CreateSpell,
 * DestorySpell and DestoryAllSpell keep the two in step. Update first collects the IDs of spells
 * whose stage is SS_FINISH and destroys them after the loop, so the list is not changed while it
 * is indexed. Init must run first to create the collections.
 */
using System.Collections.Generic;

/************************************************************************/
/* 法术管理器                                                           */
/************************************************************************/
public class SpellManager
{
    /// <summary>
    /// Lookup by spell ID; it holds the same objects as mb_vSpellList.
    /// </summary>
    protected Dictionary<uint, SpellObjectBase> mb_vDataEntries;

    /// <summary>
    /// Update order is creation order, because CreateSpell appends.
    /// </summary>
    protected List<SpellObjectBase> mb_vSpellList;

    // 记录将要移除的ID列表
    protected List<uint> mb_vRemoveSpellIDList;

    public SpellManager()
    {

    }

    // 用于分发到各个地方的UID计数器
    public static uint mb_uiSpellObjectID = GameControllerHelper.SPELL_ID_BEGIN;

    private static SpellManager instance = new SpellManager();
    public static SpellManager Instance
    {
        get { return instance; }
    }

    // 初始化
    public void Init()
    {
        mb_vDataEntries = new Dictionary<uint, SpellObjectBase>();
        mb_vRemoveSpellIDList = new List<uint>();
        mb_vSpellList = new List<SpellObjectBase>();
    }

    /// <summary>
    /// Takes every spell out of the world and returns its GameObject to the pool, then empties both
    /// collections. Unlike Update, it does not call each spell's own DestorySpell. If either
    /// manager is missing, it logs and returns with the collections unchanged.
    /// </summary>
    public void DestoryAllSpell()
    {
        WorldManager vWorld = WorldManager.Instance;
        if (null == vWorld)
        {
            ToolKitBaseDebugManager.LogError("Can't Find WorldManager");
            return;
        }

        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            ToolKitBaseDebugManager.LogError("Can't Find PrefabPoolManager");
            return;
        }

        for (int i = 0; i < mb_vSpellList.Count; ++i)
        {
            SpellObjectBase vSpell = mb_vSpellList[i];

            // 移除逻辑层
            vWorld.RemoveLogicObjectFromWorld(vSpell);

            // 放入池
            vPrefabManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vSpell.gameObject);
        }

        // 列表清理
        mb_vDataEntries.Clear();
        mb_vSpellList.Clear();
    }

    public SpellObjectBase CreateSpell(int iSpellTypeID, int iGroupID, int iLevel)
    {
        // The static counter starts at SPELL_ID_BEGIN, and nothing in this class resets it.
        // Because the ID is taken before any check, a failed creation still uses up an ID.
        uint uiID = mb_uiSpellObjectID++;

        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return null;
        }

        // 生成逻辑体
        UnityEngine.GameObject vGameObject = vPrefabManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "GameSpell", null) as UnityEngine.GameObject;
        if (null == vGameObject)
        {
            ToolKitBaseDebugManager.LogError("Can't Create GameSpell");
            return null;
        }

        SpellObjectBase vSpellLogic = vGameObject.GetComponent<SpellObjectBase>();
        if (null == vSpellLogic)
        {
            ToolKitBaseDebugManager.LogError("GameSpell have error script");
            return null;
        }

        // Init and Reuse run before the identity fields are set; InitLogicData runs only after
        // type, group and level are in place.
        vSpellLogic.Init();
        vSpellLogic.Reuse();
        vSpellLogic.mb_uiID = uiID;
        vSpellLogic.mb_iSpellTypeID = iSpellTypeID;
        vSpellLogic.mb_lGroupID = iGroupID;
        vSpellLogic.mb_iLevel = iLevel;

        vSpellLogic.InitLogicData();

        // Registered in both collections before attributes load and before the spell enters the
        // world, so FindSpell already returns it during those steps.
        mb_vDataEntries[uiID] = vSpellLogic;
        mb_vSpellList.Add(vSpellLogic);

        // 加载属性
        GameControllerHelper.LoadSpellAttributeBase(vSpellLogic);
        // Derived attribute values are rebuilt once the base values from LoadSpellAttributeBase
        // are set.
        vSpellLogic.mb_vAttributeMap.RecomputeAll();

        // 添加到世界
        WorldManager.Instance.AddLogicObjectToWorld(vSpellLogic);

        return vSpellLogic;
    }

    public SpellObjectBase FindSpell(uint uiID)
    {
        if (mb_vDataEntries.ContainsKey(uiID))
        {
            return mb_vDataEntries[uiID];
        }

        return null;
    }

    /// <summary>
    /// An ID that is not managed is only logged, and removal still goes ahead. If the pool manager
    /// is missing, the spell has already left the world but stays in both collections.
    /// </summary>
    public void DestorySpell(SpellObjectBase vSpellLogic)
    {
        uint uiID = vSpellLogic.mb_uiID;

        if (!mb_vDataEntries.ContainsKey(uiID))
        {
            ToolKitBaseDebugManager.LogError("Can't Manager GameSpell :" + uiID);
        }

        // 移除逻辑层
        WorldManager.Instance.RemoveLogicObjectFromWorld(vSpellLogic);

        // 放入池
        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return;
        }
        vPrefabManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vSpellLogic.gameObject);

        mb_vDataEntries.Remove(uiID);

        mb_vSpellList.Remove(vSpellLogic);
    }

    // 更新逻辑
    public void Update(Fix64 fCurrentTime)
    {
        // The removal list is reused and emptied at the start of each tick.
        mb_vRemoveSpellIDList.Clear();

        for (int i = 0; i < mb_vSpellList.Count; ++i)
        {
            SpellObjectBase vSpell = mb_vSpellList[i];

            // A finished spell is not updated again; it is queued and destroyed after the loop.
            if (vSpell.Stage == SpellObjectBase.SpellStage.SS_FINISH)
            {
                mb_vRemoveSpellIDList.Add(vSpell.mb_uiID);
            }
            else
            {
                vSpell.UpdateLogic(fCurrentTime);
            }
        }

        foreach (var it in mb_vRemoveSpellIDList)
        {
            // IDs are looked up again, so a spell that has already been removed is skipped. The
            // spell's own DestorySpell runs before the manager removes it.
            SpellObjectBase vSpellLogic = FindSpell(it);
            if (null != vSpellLogic)
            {
                vSpellLogic.DestorySpell();

                DestorySpell(vSpellLogic);
            }
        }
    }
}
