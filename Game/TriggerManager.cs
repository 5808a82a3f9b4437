/*
 * Creates, tracks, updates and removes trigger objects taken from the prefab pool. CreateTrigger
 * looks the type up in the trigger config and accepts only the TriggerNormal proto type. It then
 * assigns an ID from a static counter, registers the trigger and adds it to the world. Update
 * advances every trigger and, after the loop, removes those that set mb_bFinish. RemoveTrigger and
 * DestroyAllTrigger both destroy the display data first, then take the trigger out of the world
 * and return its GameObject to the pool. Init must run first to create the dictionary and the
 * removal list.
 */
using System.Collections.Generic;

/************************************************************************/
/* 地形体管理器                                                         */
/************************************************************************/
public class TriggerManager
{
    /// <summary>
    /// The only registry of live triggers, keyed by ID; Update visits them in the dictionary's
    /// enumeration order.
    /// </summary>
    protected Dictionary<uint, TriggerBase> mb_vDataEntries;
    // 记录将要移除的ID列表
    protected List<uint> mb_vRemoveTriggerIDList;

    public TriggerManager()
    {

    }
    // 用于分发到各个地方的UID计数器
    public static uint mb_uiTriggerID = GameControllerHelper.TRIGGER_ID_BEGIN;

    private static TriggerManager instance = new TriggerManager();
    public static TriggerManager Instance
    {
        get { return instance; }
    }

    // 初始化
    public void Init()
    {
        mb_vDataEntries = new Dictionary<uint, TriggerBase>();
        mb_vRemoveTriggerIDList = new List<uint>();
    }

    public TriggerBase CreateTrigger(uint uiTriggerTypeID)
    {
        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return null;
        }

        // 生成逻辑体
        UnityEngine.GameObject vGameObject;

        // 通过类型ID找出Trigger类Proto类型
        ConfigTriggerList.DataEntry pkData = ToolKitBaseDBManager.Instance.ConfigInfoTriggerList.GetEntryPtr((int)uiTriggerTypeID);
        // An unknown type ID returns null without a log.
        if (null == pkData)
            return null;

        // 创建指定的Proto类型
        if (pkData.mb_vProtoType == "TriggerNormal")
        {
            // Only the TriggerNormal proto type has a prefab here; any other value is logged and
            // rejected below.
            vGameObject = vPrefabManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "TriggerNormal", null) as UnityEngine.GameObject;
        }
        else
        {
            ToolKitBaseDebugManager.LogError("Trigger ProtoType Error : " + pkData.mb_vProtoType);
            return null;
        }

        if (null == vGameObject)
        {
            ToolKitBaseDebugManager.LogError("Can't Create Trigger");
            return null;
        }

        TriggerBase vTriggerLogic = vGameObject.GetComponent<TriggerBase>();
        if (null == vTriggerLogic)
        {
            ToolKitBaseDebugManager.LogError("Trigger have error script");
            return null;
        }

        vTriggerLogic.Init();
        // The static counter starts at TRIGGER_ID_BEGIN and is advanced only here, after the
        // prefab and component checks pass, so failed creations use up no ID.
        vTriggerLogic.mb_uiID = mb_uiTriggerID++;
        vTriggerLogic.mb_uiTriggerTypeID = uiTriggerTypeID;

        vTriggerLogic.InitLogicData();

        // Indexer assignment replaces any entry that already has this ID instead of throwing.
        mb_vDataEntries[vTriggerLogic.mb_uiID] = vTriggerLogic;

        // 添加到世界
        WorldManager.Instance.AddLogicObjectToWorld(vTriggerLogic);

        return vTriggerLogic;
    }

    public TriggerBase FindTrigger(uint uiID)
    {
        if (mb_vDataEntries.ContainsKey(uiID))
        {
            return mb_vDataEntries[uiID];
        }

        return null;
    }

    public void RemoveTrigger(TriggerBase vTriggerLogic)
    {
        // An ID that is not managed is only logged, and removal still goes ahead. If the pool
        // manager is missing, the trigger is already out of the world but stays in the dictionary.
        uint uiID = vTriggerLogic.mb_uiID;

        if (!mb_vDataEntries.ContainsKey(uiID))
        {
            ToolKitBaseDebugManager.LogError("Can't Find Trigger :" + uiID);
        }

        // 先销毁自己的显示数据，避免在卸载Navmesh之后，这个对象才销毁
        vTriggerLogic.DestoryShadingData();

        // 移除逻辑层
        WorldManager.Instance.RemoveLogicObjectFromWorld(vTriggerLogic);

        // 放入池
        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return;
        }
        vPrefabManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vTriggerLogic.gameObject);

        mb_vDataEntries.Remove(uiID);
    }

    // 更新逻辑
    public void Update(Fix64 fCurrentTime)
    {
        // Finished triggers are only recorded during enumeration and removed in the second loop,
        // so the dictionary is not changed while foreach walks it.
        foreach (var it in mb_vDataEntries)
        {
            TriggerBase vTriggerLogic = it.Value;

            vTriggerLogic.UpdateLogic(fCurrentTime);
            // A trigger that finishes during this tick's UpdateLogic is removed in the same call.
            if (vTriggerLogic.mb_bFinish)
            {
                mb_vRemoveTriggerIDList.Add(vTriggerLogic.mb_uiID);
            }
        }

        foreach (var it in mb_vRemoveTriggerIDList)
        {
            TriggerBase vTriggerLogic = FindTrigger(it);
            if (null != vTriggerLogic)
            {
                RemoveTrigger(vTriggerLogic);
            }
        }

        // Cleared at the end, so the list is empty between calls.
        mb_vRemoveTriggerIDList.Clear();
    }

    // 删除所有trigger
    public void DestroyAllTrigger()
    {
        // If the pool manager is missing, it returns with nothing removed. Otherwise it removes
        // each trigger while enumerating but changes the dictionary only once, by clearing it
        // after the loop.
        ToolKitBasePrefabPoolManager vPrefabManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabManager)
        {
            return;
        }

        foreach (var it in mb_vDataEntries)
        {
            TriggerBase vTriggerLogic = it.Value;

            // 先销毁自己的显示数据，避免在卸载Navmesh之后，这个对象才销毁
            vTriggerLogic.DestoryShadingData();

            // 移除逻辑层
            WorldManager.Instance.RemoveLogicObjectFromWorld(vTriggerLogic);

            // 放入池
            vPrefabManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vTriggerLogic.gameObject);
        }
        mb_vDataEntries.Clear();
    }
};
