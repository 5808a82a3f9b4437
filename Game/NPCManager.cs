/*
 * Owns the battle's live NPCs. It creates them from the logic prefab pool with rising IDs, indexes
 * them by ID, keeps them in creation order and ticks them each frame. Update snapshots the list
 * and updates every NPC. Then, for each NPC that was flagged dead when its turn came, it applies
 * crown scoring and destroys the NPC. Destruction stops path finding, frees shading, physics and
 * building data, leaves the world and returns the object to the pool. Init must run before any
 * other method, because every collection starts null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NPCManager
{
    /// <summary>
    /// ID index used by FindGameNPC. Create and destroy keep it in step with mb_vNPCList.
    /// </summary>
    protected Dictionary<uint, ActiveObjectNPC> mb_vDataEntries = null;
    /// <summary>
    /// Creation-order list that every scan walks, so first-match lookups favour older NPCs.
    /// </summary>
    protected List<ActiveObjectNPC> mb_vNPCList = null;
    /// <summary>
    /// Per-frame copy taken in Update, so NPCs created or removed while others update don't shift
    /// the tick loop.
    /// </summary>
    protected List<ActiveObjectNPC> mb_vTempDataList = null;
    /// <summary>
    /// IDs of NPCs found dead during one Update. The list is drained and cleared at the end of that
    /// same Update.
    /// </summary>
    protected List<uint> mb_vRemoveNPCIDList = null;
    /// <summary>
    /// IDs already resolved by UpdateCollision. The list is cleared at the start of every Update.
    /// </summary>
    protected List<uint> mb_vCollisionList = null;
    /// <summary>
    /// Static and not reset by Init, so IDs keep rising across battles. If NPC_ID_BEGIN were N, the
    /// NPCs would get N, N+1, N+2 and so on.
    /// </summary>
    public static uint mb_uiGameNPCID = GameControllerHelper.NPC_ID_BEGIN;
    private Fix64 mb_fLastUpdateCollisionTime = Fix64.Zero;

    private static NPCManager instance = new NPCManager();

    public static NPCManager Instance { get { return instance; } }

    /// <summary>
    /// Allocates fresh, empty collections. NPCs held before the call are dropped from tracking
    /// without being returned to the pool.
    /// </summary>
    public void Init()
    {
        mb_vDataEntries = new Dictionary<uint, ActiveObjectNPC>();
        mb_vTempDataList = new List<ActiveObjectNPC>();
        mb_vRemoveNPCIDList = new List<uint>();
        mb_vNPCList = new List<ActiveObjectNPC>();
        mb_vCollisionList = new List<uint>();
        mb_fLastUpdateCollisionTime = Fix64.Zero;
    }

    /// <summary>
    /// Frees each NPC in creation order, then empties both collections. Unlike DestoryGameNPC, it
    /// neither unregisters GUI nor checks that IDs are registered.
    /// </summary>
    public void DestoryAllNPC()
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
        for (int i = 0; i < mb_vNPCList.Count; i++)
        {
            ActiveObjectNPC vGameNPC = mb_vNPCList[i];
            vWorldManager.RemoveLogicObjectFromWorld(vGameNPC);
            vGameNPC.mb_vTransControl.DisableAIPath();
            vGameNPC.DestoryShadingData();
            vGameNPC.DestoryPhysicsObject();
            vGameNPC.RefreshBuilding(false);
            vPrefabPoolManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vGameNPC.gameObject);
        }
        mb_vDataEntries.Clear();
        mb_vNPCList.Clear();
    }

    public ActiveObjectNPC CreateGameNPC(int iCharType, int iGroupID, int iLevel)
    {
        // The ID is taken before any failure check, so a failed creation leaves a gap in the
        // sequence.
        uint uiNewGameNPCID = mb_uiGameNPCID++;

        ToolKitBasePrefabPoolManager vPrefabPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabPoolManager)
        {
            return null;
        }

        GameObject vGameNPCObject = vPrefabPoolManager.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, "GameNPC") as GameObject;
        if (null == vGameNPCObject)
        {
            ToolKitBaseDebugManager.LogError("Can't Create GameNPC");
            return null;
        }

        ActiveObjectNPC vLogicNPCObject = vGameNPCObject.GetComponent<ActiveObjectNPC>();
        if (null == vLogicNPCObject)
        {
            ToolKitBaseDebugManager.LogError("GameNPC have error script");
            return null;
        }
        // 初始化GameNPC
        vLogicNPCObject.Init();
        // A pooled object is reset by Init and Reuse before the new ID, char type, group and level
        // are written. Only then does InitLogicData run.
        vLogicNPCObject.Reuse();
        vLogicNPCObject.mb_uiID = uiNewGameNPCID;
        vLogicNPCObject.mb_iCharType = iCharType;
        vLogicNPCObject.mb_lGroupID = iGroupID;
        vLogicNPCObject.mb_iLevel = iLevel;
		vLogicNPCObject.InitLogicData();
        vLogicNPCObject.CreateShadingData();   //这句必须要在InitLogicData下面调用
        // Uses indexer assignment rather than Add, so a repeated ID overwrites the entry instead
        // of throwing.
        mb_vDataEntries[uiNewGameNPCID] = vLogicNPCObject;
        mb_vNPCList.Add(vLogicNPCObject);
        // The NPC joins the world only after it is fully initialised and tracked.
        WorldManager.Instance.AddLogicObjectToWorld(vLogicNPCObject);
        return vLogicNPCObject;
    }

    public ActiveObjectNPC FindGameNPC(uint uiID)
    {
        if (mb_vDataEntries.ContainsKey(uiID))
        {
            return mb_vDataEntries[uiID];
        }
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first NPC, dead or alive, matching both char type and group. It
    /// returns null if none matches.
    /// </summary>
    public ActiveObjectNPC FindByCharType(int iCharType, int iGroupID)
    {
        for(int i = 0; i < mb_vNPCList.Count; i++)
        {
            ActiveObjectNPC vNPC = mb_vNPCList[i];
            if(vNPC.mb_iCharType == iCharType && iGroupID == vNPC.mb_lGroupID)
            {
                return vNPC;
            }
        }
        return null;
    }

    /// <summary>
    /// An unregistered ID is only logged, and teardown still proceeds. If the pool manager is
    /// missing, the NPC is already out of the world but stays in both collections.
    /// </summary>
    public void DestoryGameNPC(ActiveObjectNPC vGameNPCLogic)
    {
        uint uiGameNPCID = vGameNPCLogic.mb_uiID;
        if (!mb_vDataEntries.ContainsKey(uiGameNPCID))
        {
            ToolKitBaseDebugManager.LogError("Can't Manager GameNPC :" + uiGameNPCID);
        }

        GUIManager.Instance.UnregisterAOGUI(vGameNPCLogic);
        vGameNPCLogic.RefreshBuilding(false);
        vGameNPCLogic.mb_vTransControl.DisableAIPath();
        vGameNPCLogic.DestoryShadingData();
        vGameNPCLogic.DestoryPhysicsObject();
        WorldManager.Instance.RemoveLogicObjectFromWorld(vGameNPCLogic);

        ToolKitBasePrefabPoolManager vPrefabPoolManager = ToolKitBasePrefabPoolManager.Instance;
        if (null == vPrefabPoolManager)
        {
            return;
        }

        vPrefabPoolManager.Dealloc(ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC, vGameNPCLogic.gameObject);
        mb_vDataEntries.Remove(uiGameNPCID);
        mb_vNPCList.Remove(vGameNPCLogic);
    }

    /// <summary>
    /// Death is checked before each NPC's UpdateLogic, so an NPC is queued only if it is already
    /// flagged dead when its turn comes. Dead NPCs still receive one UpdateLogic call before
    /// removal.
    /// </summary>
    public void Update(Fix64 fCurrentTime)
    {
        mb_vTempDataList.Clear();
        mb_vCollisionList.Clear();
        for(int i = 0; i < mb_vNPCList.Count; i++)
        {
            mb_vTempDataList.Add(mb_vNPCList[i]);
        }

        for (int i = 0; i < mb_vTempDataList.Count; i++)
        {
            ActiveObjectNPC vGameNPC = mb_vTempDataList[i];
            if(vGameNPC.mb_bIsDead)
            {
                mb_vRemoveNPCIDList.Add(vGameNPC.mb_uiID);
            }
            vGameNPC.UpdateLogic(fCurrentTime);
        }

        for (int i = 0; i < mb_vRemoveNPCIDList.Count; i++)
        {
            uint iGameNPCID = mb_vRemoveNPCIDList[i];
            // The NPC is looked up again by ID, so one already destroyed earlier in this frame is
            // skipped instead of being torn down twice.
            ActiveObjectNPC vGameNPC = FindGameNPC(iGameNPCID);
            if (null != vGameNPC)
            {
                // Scoring runs before destruction because it reads the NPC's group and location.
                // It can also zero the HP of the NPC's whole group.
                UpdateBattleCrown(vGameNPC);
                DestoryGameNPC(vGameNPC);
            }
        }
        mb_vRemoveNPCIDList.Clear();
    }

    /// <summary>
    /// Appends to vList the IDs of living NPCs whose circle (position, current radius and height
    /// data) collides with vShape. vList is not cleared first. One pooled circle is reused for
    /// every NPC and returned at the end.
    /// </summary>
    public void LockInShape(ToolKitShapeBase vShape, List<uint> vList)
    {
        ToolKitShapeCircle vTempCircle = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_CIRCLE) as ToolKitShapeCircle;

        // Only the three listed shape types assign this value. For any other type, the previous
        // NPC's result (initially true) is kept.
        bool vCollison = true;
        int iCount = mb_vNPCList.Count;
        for(int i = 0; i < iCount; i++)
        {
            ActiveObjectNPC vNPC = mb_vNPCList[i];
            if (vNPC.mb_bIsDead)
            {
                continue;
            }
            vTempCircle.vCenter = vNPC.Position;
            vTempCircle.fRadius = vNPC.CurrentRadius;
            vTempCircle.vHeight = new Vector2d(vNPC.CurrentHeight, vNPC.mb_fCurrentHeightOffset + vNPC.Position.y);
            switch(vShape._eShapeType)
            {
                case ShapeType.ST_CIRCLE:
                    {
                        vCollison = ToolKitBaseMath.TestShapeCollision(vShape as ToolKitShapeCircle, vTempCircle);
                    }break;
                case ShapeType.ST_FAN:
                    {
                        vCollison = ToolKitBaseMath.TestShapeCollision(vShape as ToolKitShapeFan, vTempCircle);
                    }break;
                case ShapeType.ST_RECT:
                    {
                        vCollison = ToolKitBaseMath.TestShapeCollision(vShape as ToolKitShapeRect, vTempCircle);
                    }break;
            }

            if (vCollison)
            {
                vList.Add(vNPC.mb_uiID);
            }
        }
        ToolKitBaseCacheManager.Instance.DeallocShape(vTempCircle);
    }

    //碰撞检测
    private void UpdateCollision(ActiveObjectNPC vNPCLogic)
    {
        // Tests vNPCLogic against every other moving NPC not yet in mb_vCollisionList. It records
        // whichever side ActiveObjectCollision reports: CR_FIRST for self, CR_SECOND for the other
        // NPC, CR_BOTH for both. Self is added only after the loop, so it can be compared with
        // every candidate first.
        int iCount = 0;
        bool bAddSelf = false;
        for (int i = 0; i < mb_vNPCList.Count; i++)
        {
            ActiveObjectNPC vComparedNPCLogic = mb_vNPCList[i];
            // Skips the NPC itself and any NPC whose configured move speed is zero.
            if (vComparedNPCLogic.mb_uiID == vNPCLogic.mb_uiID || vComparedNPCLogic.mb_fConfig_MoveSpeed == Fix64.Zero)
            {
                continue;
            }
            if (mb_vCollisionList.Contains(vComparedNPCLogic.mb_uiID))
            {
                continue;
            }
            
            // A stationary NPC is tested only against NPCs for which NPCBornState is true.
            if (vNPCLogic.mb_fConfig_MoveSpeed == Fix64.Zero && !GameControllerHelper.NPCBornState(vComparedNPCLogic))
            {
                continue;
            }

            GameControllerHelper.CollisionResult eResult = GameControllerHelper.ActiveObjectCollision(vNPCLogic, vComparedNPCLogic);

            switch (eResult)
            {
                case GameControllerHelper.CollisionResult.CR_SECOND:
                    {
                        iCount++;
                        mb_vCollisionList.Add(vComparedNPCLogic.mb_uiID);
                    }
                    break;
                case GameControllerHelper.CollisionResult.CR_BOTH:
                    {
                        iCount++;
                        mb_vCollisionList.Add(vComparedNPCLogic.mb_uiID);
                        bAddSelf = true;
                    }
                    break;
                case GameControllerHelper.CollisionResult.CR_FIRST:
                    {
                        iCount++;
                        bAddSelf = true;
                    }
                    break;
            }

            // Every hit counts, whatever side it marks. With a limit of 3, the third hit ends the
            // scan.
            if (iCount >= GameControllerHelper.MAX_COLLISION_COUNT)
            {
                break;
            }
        }

        if (bAddSelf)
        {
            mb_vCollisionList.Add(vNPCLogic.mb_uiID);
        }
    }

    /// <summary>
    /// Returns true if any NPC with config object type 3 is closer to vPosition than its radius
    /// plus half of fSize. For example, radius 2 and size 2 give a threshold of 3: a distance of
    /// 2.9 collides and exactly 3 does not.
    /// </summary>
    public bool CheckBuildingCollision(Vector3 vPosition, Fix64 fSize)
    {
        for (int i = 0; i < mb_vNPCList.Count; i++)
        {
            ActiveObjectNPC vOtherNPC = mb_vNPCList[i];

            if (vOtherNPC.mb_iConfig_ActiveObjectType == 3)
            {
                Fix64 fDistance = new Vector3d(vPosition).Distance(vOtherNPC.Position);
                if (fDistance < vOtherNPC.CurrentRadius + fSize * Fix64.Half)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Changes crowns only for dead NPCs of char type 10003, 10004 or 10005; other types do
    /// nothing. An NPC in LogicSide's group raises EnemyCrown and is reported with the local
    /// player's UID. Any other NPC raises MineCrown and is reported with the enemy player's UID.
    /// </summary>
    private void UpdateBattleCrown(ActiveObjectNPC vDeadNPC)
    {
        //大本王死亡，比赛结束
        if(vDeadNPC.mb_iCharType == 10003)
        {
            if(vDeadNPC.mb_lGroupID == BattleManager.Instance.LogicSide)
            {
                // Set straight to FULLCROWN rather than incremented, and the NPC's whole group is
                // then killed.
                BattleManager.Instance.EnemyCrown = BattleManager.Instance.FULLCROWN;
                ToolKitNWHelper.Instance.RequestBattleTowerDown((int)ControlCenter.Instance.mb_vPlayer.UID, vDeadNPC.mb_iCharType);
                BattleManager.Instance.MineBattleTowerDown(vDeadNPC.mb_iCharType, vDeadNPC.mb_vTransControl.CurrentLocation.ToVector3());
                // Only sets HP here and removes nothing from the lists, so Update's removal loop
                // is unaffected.
                KillGroupNPC((int)vDeadNPC.mb_lGroupID);
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_KING_DOWN, 1, 1);
            }
            else
            {
                BattleManager.Instance.MineCrown = BattleManager.Instance.FULLCROWN;
                Protocol.ST_BattelePlayerEntry_PB vPlayer = BattleManager.Instance.FindEnemyPlayer();
                BattleManager.Instance.EnemyBattleTowerDown(vDeadNPC.mb_iCharType, vDeadNPC.mb_vTransControl.CurrentLocation.ToVector3());
                ToolKitNWHelper.Instance.RequestBattleTowerDown((int)vPlayer.UID, vDeadNPC.mb_iCharType);
                KillGroupNPC((int)vDeadNPC.mb_lGroupID);
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_KING_DOWN, 1, 1);
            }
            
            // Runs for either side once the crowns and tower-down calls are done.
            BattleManager.Instance.BattleCleanByKingTowerDown();
        }
        //王冠计数加一
        else if(vDeadNPC.mb_iCharType == 10004 || vDeadNPC.mb_iCharType == 10005)
        {
            if(vDeadNPC.mb_lGroupID == BattleManager.Instance.LogicSide)
            {
                // Each such tower adds one crown for the opposite side.
                BattleManager.Instance.EnemyCrown++;
                ToolKitNWHelper.Instance.RequestBattleTowerDown((int)ControlCenter.Instance.mb_vPlayer.UID, vDeadNPC.mb_iCharType);
                BattleManager.Instance.MineBattleTowerDown(vDeadNPC.mb_iCharType, vDeadNPC.mb_vTransControl.CurrentLocation.ToVector3());
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_MINE_ARENA_DOWN, 1, 1);
            }
            else
            {
                BattleManager.Instance.MineCrown++;
                Protocol.ST_BattelePlayerEntry_PB vPlayer = BattleManager.Instance.FindEnemyPlayer();
                ToolKitNWHelper.Instance.RequestBattleTowerDown((int)vPlayer.UID, vDeadNPC.mb_iCharType);
                BattleManager.Instance.EnemyBattleTowerDown(vDeadNPC.mb_iCharType, vDeadNPC.mb_vTransControl.CurrentLocation.ToVector3());
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_ENEMY_ARENA_DOWN, 1, 1);
            }
        }
    }

    /// <summary>
    /// Sets HP to 0 on every living NPC of the group. The NPC that triggered the call is already
    /// dead, so it is skipped.
    /// </summary>
    private void KillGroupNPC(int iGroupID)
    {
        for (int i = 0; i < mb_vNPCList.Count; i++)
        {
            ActiveObjectNPC vComparedNPCLogic = mb_vNPCList[i];
            if (vComparedNPCLogic != null && iGroupID == vComparedNPCLogic.mb_lGroupID && !vComparedNPCLogic.mb_bIsDead)
            {
                vComparedNPCLogic.HP = 0;
            }
        }
    }
}
