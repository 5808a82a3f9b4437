/*
 * Queues delayed unit spawns and releases them over later updates. RegisterSpawnEvent resolves the
 * acting player's side and facing, turns the character function's configured points into grid
 * positions around the clicked point, and appends a pooled SpawnEvent. Update spawns from the
 * first remaining point of an event and drops that point. When an event has no points left, Update
 * may show a countdown clock for the last unit and then returns the event to the pool. Init must
 * run before the other methods because it creates both lists.
 */
using System.Collections.Generic;
using Protocol;

public class SpawnManager
{
    /// <summary>
    /// One pending spawn: what to create, for which side and facing, and the grid points still to
    /// use, consumed from the front.
    /// </summary>
    public class SpawnEvent
    {
        public int mb_iCharType;
        public int mb_iLevel;
        public int mb_iGroup;
        public int mb_iForwardDir;
        /// <summary>
        /// Total delay requested; Update subtracts the time passed since mb_fRegisterTime to get
        /// the delay still left.
        /// </summary>
        public Fix64 mb_fDeployTime;
        public Fix64 mb_fRegisterTime;
        public List<ST_Vector3Int_PB> mb_vSpawnPointList;
    };

    protected List<SpawnEvent> mb_vSpawnList;
    /// <summary>
    /// Recycled events; an event taken from here keeps its old field values until
    /// RegisterSpawnEvent overwrites them.
    /// </summary>
    protected List<SpawnEvent> mb_vSpawnPool;

    public SpawnManager()
    {
    }

    // 单例逻辑
    private static SpawnManager instance = new SpawnManager();
    public static SpawnManager Instance
    {
        get { return instance; }
    }

    // 初始化
    public void Init()
    {
        mb_vSpawnList = new List<SpawnEvent>();
        mb_vSpawnPool = new List<SpawnEvent>();
    }

    // 管理内存池
    public SpawnEvent AllocEvent()
    {
        // Reuses the oldest pooled event if there is one, otherwise allocates a new one.
        if (mb_vSpawnPool.Count > 0)
        {
            SpawnEvent stRet = mb_vSpawnPool[0];
            mb_vSpawnPool.RemoveAt(0);
            return stRet;
        }
        return new SpawnEvent();
    }
    /// <summary>
    /// No check for duplicates; the caller must not return the same event twice.
    /// </summary>
    public void DeallocEvent(SpawnEvent vEvent)
    {
        mb_vSpawnPool.Add(vEvent);
    }

    // 注册孵化事件
    public void RegisterSpawnEvent(int iFunc, Fix64 fDeployTime, int iUID, ST_Vector3Int_PB vClickPosition, int iCardLevel)
    {
        // Side comes from the acting UID, and the default facing comes from that side.
        int iGroup = (int)GameControllerHelper.FindLogicSideByUID(iUID);
        int iForwardDir = GameControllerHelper.FindDefaultDirByGroup(iGroup);

        ConfigCharFunc.DataEntry vCharFunc = ToolKitBaseDBManager.Instance.ConfigInfoCharFunc.GetEntryPtr(iFunc);
        if (null == vCharFunc)
        {
            ToolKitBaseDebugManager.LogError("can not find iFunc " + iFunc);
            return;
        }
        // With no configured points, the unit spawns exactly at the click.
        List<ST_Vector3Int_PB> vCharSpawn = GameControllerHelper.GetVector3IntList(vCharFunc.mb_vPointList);
        if (vCharSpawn.Count == 0)
        {
            vCharSpawn.Add(vClickPosition);
        }
        else
        {
            // The first mb_iTargetCount points are offsets from the click, added for the blue side
            // and subtracted otherwise. An offset of (1,0,2) clicked at (10,0,10) gives (11,0,12)
            // for blue and (9,0,8) for the other side. Indexes past the list length are skipped.
            for (int i = 0; i < vCharFunc.mb_iTargetCount; ++i)
            {
                if (vCharSpawn.Count > i)
                {
                    ST_Vector3Int_PB pkPos = vCharSpawn[i];
                    if (GameControllerHelper.BlueSideGroup(iGroup))
                    {
                        pkPos.X = vClickPosition.X + pkPos.X;
                        pkPos.Y = vClickPosition.Y + pkPos.Y;
                        pkPos.Z = vClickPosition.Z + pkPos.Z;
                    }
                    else
                    {
                        pkPos.X = vClickPosition.X - pkPos.X;
                        pkPos.Y = vClickPosition.Y - pkPos.Y;
                        pkPos.Z = vClickPosition.Z - pkPos.Z;
                    }
                }
            }
        }

        SpawnEvent vEvent = AllocEvent();
        vEvent.mb_iCharType = vCharFunc.mb_iTargetType;
        vEvent.mb_iLevel = iCardLevel;
        vEvent.mb_iGroup = iGroup;
        vEvent.mb_iForwardDir = iForwardDir;
        vEvent.mb_fDeployTime = fDeployTime;
        // Registration time on the process clock, the base for the elapsed time that Update
        // computes.
        vEvent.mb_fRegisterTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        vEvent.mb_vSpawnPointList = vCharSpawn;
        mb_vSpawnList.Add(vEvent);
    }

    // 更新
    public void Update()
    {
        // Each pass spawns from one point of an event and then removes that point, so an event
        // with three points needs at least three calls to finish.
        for (int i = 0; i < mb_vSpawnList.Count; ++i)
        {
            SpawnEvent vEvent = mb_vSpawnList[i];
            ST_Vector3Int_PB pkTmpPos = vEvent.mb_vSpawnPointList[0];
            Fix64 fPassTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64() - vEvent.mb_fRegisterTime;
            // Remaining delay: with a deploy time of 2.0 and 0.5 already passed, the unit is
            // activated with 1.5 left. The value turns negative once more time has passed than the
            // delay.
            Fix64 fLastTime = vEvent.mb_fDeployTime - fPassTime;

            Vector3d vSpawnPos = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(pkTmpPos);
            uint uiUnitID = ToolKitBaseSpawnHelper.ActiveSpawn(vEvent.mb_iCharType, vEvent.mb_iLevel, vEvent.mb_iGroup, vSpawnPos, vEvent.mb_iForwardDir, fLastTime, true);

            vEvent.mb_vSpawnPointList.RemoveAt(0);
            if (vEvent.mb_vSpawnPointList.Count == 0)
            {
                // Only the unit from the final point gets a countdown clock, and only when that
                // NPC exists and is visible. The clock length is the remaining delay multiplied by
                // BattleScale.
                bool iIsBlueSide = vEvent.mb_iGroup == BattleManager.Instance.LogicSide;
                ActiveObjectNPC vNPC = NPCManager.Instance.FindGameNPC(uiUnitID);
                if (null != vNPC && vNPC.mb_bVisible)
                {
                    GUIManager.Instance.RegisterBattleClock((float)fLastTime * (float)BattleManager.Instance.BattleScale, vSpawnPos.ToVector3(), iIsBlueSide);
                }
                // A finished event leaves the active list and goes back to the pool for AllocEvent
                // to reuse.
                mb_vSpawnList.Remove(vEvent);
                DeallocEvent(vEvent);
            }
        }
    }
};
