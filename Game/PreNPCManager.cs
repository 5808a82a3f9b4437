/*
 * Manages a second set of NPCs that is kept apart from NPCManager's list and tick. It uses the
 * same GameNPC prefab and creation order, but its own ID counter and a single dictionary. It has
 * no update loop, crown scoring, physics teardown or building teardown. Destroying an NPC here
 * frees its shading, removes it from the world and returns it to the pool. Init must be called
 * before any other method.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreNPCManager
{
    protected Dictionary<uint, ActiveObjectNPC> mb_vDataEntries = null;

    /// <summary>
    /// Static and not reset by Init, so IDs keep rising from PRE_NPC_ID_BEGIN across battles.
    /// </summary>
    public static uint mb_uiPreNPCID = GameControllerHelper.PRE_NPC_ID_BEGIN;

    private static PreNPCManager instance = new PreNPCManager();

    public static PreNPCManager Instance { get { return instance; } }

    public void Init()
    {
        mb_vDataEntries = new Dictionary<uint, ActiveObjectNPC>();
    }

    /// <summary>
    /// Walks the dictionary values and clears the dictionary only after the loop, so no entry is
    /// removed during enumeration. Each NPC also has path finding switched off before it is pooled.
    /// </summary>
    public void DestoryAllPreNPC()
    {
        WorldManager vWorldManager = WorldManager.Instance;
        if (vWorldManager == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Find WorldManager");
            return;
        }

        ToolKitBasePrefabPoolManager vPrefabPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (vWorldManager == null)
        {
            ToolKitBaseDebugManager.LogError("Can't Find PrefabPoolManager");
            return;
        }
        foreach(ActiveObjectNPC vGameNPC in mb_vDataEntries.Values)
        {
            vWorldManager.RemoveLogicObjectFromWorld(vGameNPC);

            vGameNPC.mb_vTransControl.EnablePathFinding(false);
            vGameNPC.DestoryShadingData();
            vPrefabPoolManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vGameNPC.gameObject);
        }
        mb_vDataEntries.Clear();
    }

    public ActiveObjectNPC CreatePreNPC(int iCharType, int iGroupID, int iLevel)
    {
        // The ID is taken before any failure check, so a failed creation leaves a gap in the
        // sequence.
        uint uiNewPreNPCID = mb_uiPreNPCID++;

        ToolKitBasePrefabPoolManager vPrefabPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabPoolManager)
        {
            return null;
        }

        GameObject vPreNPCObject = vPrefabPoolManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "GameNPC") as GameObject;
        if (null == vPreNPCObject)
        {
            ToolKitBaseDebugManager.LogError("Can't Create PRENPC");
            return null;
        }

        ActiveObjectNPC vLogicNPCObject = vPreNPCObject.GetComponent<ActiveObjectNPC>();
        if (null == vLogicNPCObject)
        {
            ToolKitBaseDebugManager.LogError("GameNPC have error script");
            return null;
        }
        // 初始化GameNPC
        vLogicNPCObject.Init();
        vLogicNPCObject.Reuse();
        vLogicNPCObject.mb_uiID = uiNewPreNPCID;
        vLogicNPCObject.mb_iCharType = iCharType;
        vLogicNPCObject.mb_lGroupID = iGroupID;
        vLogicNPCObject.mb_iLevel = iLevel;
        vLogicNPCObject.InitLogicData();
        vLogicNPCObject.CreateShadingData();   //这句必须要在InitLogicData下面调用
        // Only this dictionary tracks the NPC, so NPCManager.Update never ticks it or checks it
        // for death.
        mb_vDataEntries[uiNewPreNPCID] = vLogicNPCObject;
        WorldManager.Instance.AddLogicObjectToWorld(vLogicNPCObject);
        return vLogicNPCObject;
    }

    public ActiveObjectNPC FindPreNPC(uint uiID)
    {
        if (mb_vDataEntries.ContainsKey(uiID))
        {
            return mb_vDataEntries[uiID];
        }
        return null;
    }

    /// <summary>
    /// Destroys only the first match in dictionary order. The immediate break also matters, because
    /// DestoryPreNPC removes from the dictionary being enumerated and continuing would make the
    /// enumerator throw.
    /// </summary>
    public void DestoryPreNPCByCharType(int iCharType)
    {
        foreach (ActiveObjectNPC vAONPC in mb_vDataEntries.Values)
        {
            if(vAONPC.mb_iCharType == iCharType)
            {
                DestoryPreNPC(vAONPC);
                break;
            }
        }
    }

    /// <summary>
    /// An unregistered ID is only logged, and teardown continues. If the pool manager is missing,
    /// the entry stays in the dictionary.
    /// </summary>
    public void DestoryPreNPC(ActiveObjectNPC vGameNPCLogic)
    {
        uint uiGameNPCID = vGameNPCLogic.mb_uiID;
        if (!mb_vDataEntries.ContainsKey(uiGameNPCID))
        {
            ToolKitBaseDebugManager.LogError("Can't Manager PreNPC :" + uiGameNPCID);
        }

        vGameNPCLogic.DestoryShadingData();
        WorldManager.Instance.RemoveLogicObjectFromWorld(vGameNPCLogic);

        ToolKitBasePrefabPoolManager vPrefabPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabPoolManager)
        {
            return;
        }

        vPrefabPoolManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vGameNPCLogic.gameObject);
        mb_vDataEntries.Remove(uiGameNPCID);
    }
}
