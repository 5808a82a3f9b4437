/// <summary>
/// Picks targets and chooses skills for one NPC unit, using a table entry that is read once.
/// InitFromLogicData turns that entry into a bitmask of target types and a list of AI segments.
/// Each segment holds groups of skills, and each group shares one cooldown. ActiveAI finds the
/// nearest enemy inside the search radius and stamps "AI-ActiveTime" so later calls keep that
/// enemy. FindCanCastSkillIndex reads "AI-Segment" and the "AI-SkillExecuteTime_&lt;index&gt;"
/// values to decide which skill is ready. ChangeAISegement writes those same run-time parameters,
/// so all per-unit state lives in the unit's state controller, not in this shared controller.
/// </summary>
public class AIControllerAONormal : AIControllerBase
{
    /// <summary>
    /// A group of skills that share one cooldown: once any member is cast, the whole group waits
    /// for mb_fCDTime before one member is picked at random again.
    /// </summary>
    protected class SkillCDInfo
    {
        //从CD中选取一个技能
        public System.Collections.Generic.List<int> mb_iSkillIdxList;
        /// <summary>
        /// Used only while no member of the group has a recorded cast time, and only when it is
        /// greater than zero; FindCanCastSkillIndex then backdates the last cast so the first cast
        /// becomes ready after this delay instead of after a full cooldown.
        /// </summary>
        public Fix64 mb_fFirstExecuteDelayTime;
        /// <summary>
        /// Cooldown before state speed is applied; FindCanCastSkillIndex divides it by
        /// GetStateUpdateSpeed, so a 10 cooldown at speed 2 lasts 5.
        /// </summary>
        public Fix64 mb_fCDTime;
    }
    /// <summary>
    /// One phase of the AI, decoded from a single table string by _decodeAISegementData; its
    /// position in mb_vAISegementDataList is the value kept in the "AI-Segment" parameter.
    /// </summary>
    protected class AISegmentData
    {
        /// <summary>
        /// Segment index taken from the first parameter of a ChangeAISegement entry; it indexes the
        /// compacted segment list, not the table column number.
        /// </summary>
        public int mb_iChangeToAISegement;
        /// <summary>
        /// Keyword name to integer value, filled from "TargetPick,KeyWord,name,value" entries;
        /// Dictionary.Add throws if the same name appears twice in one segment.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, int> mb_vTargetPickMap = new System.Collections.Generic.Dictionary<string, int>();
        public Fix64 mb_fChangeTargetTime = (Fix64)GameControllerHelper.DEFAULT_TARGET_CHANGE_TIME;

        /// <summary>
        /// Keyed 0, 1, 2... in the order the Skill entries appear in the segment string.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, SkillCDInfo> mb_vSkillCDMap = new System.Collections.Generic.Dictionary<int, SkillCDInfo>();
        public Fix64 mb_fChangeAISegmentTime = Fix64.Zero;//默认是Zero
        /// <summary>
        /// Filled only by a ByHP change entry; zero means no HP threshold was given.
        /// </summary>
        public Fix64 mb_fChangeAISegementHPPercent = Fix64.Zero;
    }
    protected enum AIControlFilter
    {
        AIF_NONE = 0,
        AIF_GROUND_NORMAL = 1,//地面单位
        AIF_GROUND_BUILD, //地面建筑
        AIF_AIR,//空中单位
    };
    /// <summary>
    /// Integer radius from the table; FindEnemyTargetList multiplies it by 10 along with the
    /// position before it builds the query circle.
    /// </summary>
    protected int mb_iSearchGuardRadius;
    protected Fix64 mb_fFixGuardRadius = Fix64.Zero;
    /// <summary>
    /// Bit n set means objects whose mb_iConfig_ActiveObjectType is n may be targeted; a mask of
    /// zero rejects every candidate.
    /// </summary>
    protected int mb_iFilterMask;
    /// <summary>
    /// Holds only the segment columns that are not INVALID_STRING, so if column 0 is invalid and
    /// column 1 is valid, column 1 becomes index 0.
    /// </summary>
    protected System.Collections.Generic.List<AISegmentData> mb_vAISegementDataList = new System.Collections.Generic.List<AISegmentData>();
    public void InitFromLogicData(ConfigAIList.DataEntry vCSVEntry)
    {
        mb_iSearchGuardRadius = vCSVEntry.mb_iSearchGuardRadius;

        mb_fFixGuardRadius = Fix64.Create(vCSVEntry.mb_iFixGuardRadius, 100);

        //解析筛选掩码
        System.Collections.Generic.List<int> iInfo = ToolKitBaseHelper.ParseIntList(vCSVEntry.mb_vFilterMask);
        // Each listed integer sets one bit: the list 1,2 gives 2 | 4 = 6. C# masks an int shift
        // count to its low 5 bits, so 32 would set bit 0 again.
        for (int iIndex = 0; iIndex < iInfo.Count; ++iIndex)
        {
            int iFilterExpr = 1 << (iInfo[iIndex]);
            mb_iFilterMask |= iFilterExpr;
        }

        //解析AISegement数据
        if(vCSVEntry.mb_vAISegmentData_0 != GameControllerHelper.INVALID_STRING)
        {
            // Columns are decoded in order 0, 1, 2, which fixes the segment indexes used by
            // "AI-Segment".
            AISegmentData vData0 = _decodeAISegementData(vCSVEntry.mb_vAISegmentData_0);
            mb_vAISegementDataList.Add(vData0);
        }

        if (vCSVEntry.mb_vAISegmentData_1 != GameControllerHelper.INVALID_STRING)
        {
            AISegmentData vData1 = _decodeAISegementData(vCSVEntry.mb_vAISegmentData_1);
            mb_vAISegementDataList.Add(vData1);
        }

        if (vCSVEntry.mb_vAISegmentData_2 != GameControllerHelper.INVALID_STRING)
        {
            AISegmentData vData2 = _decodeAISegementData(vCSVEntry.mb_vAISegmentData_2);
            mb_vAISegementDataList.Add(vData2);
        }
    }

    public override void ActiveAI(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController)
    {
        //如果当前正有敌人在追赶就不要计算了，不然找到新敌人就掉头
        Fix64 iActiveTime = vControledActiveObjectStateController.GetRunTimeParameter("AI-ActiveTime");
        // Any stored activation time keeps the current target, so the unit does not turn around
        // when a closer enemy shows up. This assumes the parameter reads as Fix64.Zero until
        // it is first set.
        if (iActiveTime != Fix64.Zero)
        {
            return;
        }

        // Only reached while "AI-ActiveTime" is still zero; if no enemy is found nothing is
        // written, so the next call searches again.
        uint uiEnemyCharacter = FindNPCGuardTarget(vControledActiveObject);
        if (GameControllerHelper.INVALID_ACTOR_ID == uiEnemyCharacter)
        {
            return;
        }

        // This non-zero timestamp is what makes the early return above fire on later calls;
        // ChangeAISegement also writes it, which blocks the search in the same way.
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        //更新ActiveObject
        vControledActiveObject.CurrentEnemyCharID = uiEnemyCharacter;

        //更新AIConttrolModule
        vControledActiveObjectStateController.SetRunTimeParameter("AI-ActiveTime", fCurrentTime);
    }
    public override void UpdateData(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController)
    {

    }

    /// <summary>
    /// Returns INVALID_ACTOR_ID when nothing in the configured radius passes the group, mask and
    /// born-state checks.
    /// </summary>
    public uint FindNPCGuardTarget(ActiveObjectBase vControledActiveObject)
    {
        //找到最近的敌方ID，如果没有就返回一个无效值

        return FindDefaultEnemyTarget(vControledActiveObject, mb_iSearchGuardRadius, mb_iFilterMask);
    }
    /// <summary>
    /// Returns a new list in the input's order without null, dead or building entries; the input
    /// list is left unchanged.
    /// </summary>
    public System.Collections.Generic.List<ActiveObjectBase> FindNoneBuildingEnemy(System.Collections.Generic.List<ActiveObjectBase> vNearByEnemyTargetList)
    {
        System.Collections.Generic.List<ActiveObjectBase> vNoneBuildingTarget = new System.Collections.Generic.List<ActiveObjectBase>();
        for (int iIndex = 0; iIndex < vNearByEnemyTargetList.Count; ++iIndex)
        {
            ActiveObjectBase vEnemy = vNearByEnemyTargetList[iIndex];
            if (null != vEnemy && !vEnemy.mb_bIsDead && vEnemy.mb_iConfig_ActiveObjectType != (int)EnumActiveObjectType.AOT_BUILDING )
            {
                vNoneBuildingTarget.Add(vEnemy);
            }
        }
        return vNoneBuildingTarget;
    }
    /// <summary>
    /// Nearest enemy of any allowed type, buildings included, measured from the controlled unit's
    /// position.
    /// </summary>
    public override uint FindDefaultEnemyTarget(ActiveObjectBase vControledActiveObject, int iFindRadius, int iFilterMask)
    {
        System.Collections.Generic.List<ActiveObjectBase> vNearByEnemyTargetList = FindEnemyTargetList(vControledActiveObject, iFindRadius, iFilterMask);
        return PickNearestTarget(vNearByEnemyTargetList, vControledActiveObject.Position);
    }
    /// <summary>
    /// Prefers the nearest live non-building. It falls back to the nearest of the full list only
    /// when none exist, and that fallback list is not checked for mb_bIsDead.
    /// </summary>
    public uint FindNonTowerFristEnemyTarget(ActiveObjectBase vControledActiveObject, int iFindRadius, int iFilterMask)
    {
        System.Collections.Generic.List<ActiveObjectBase> vNearByEnemyTargetList = FindEnemyTargetList(vControledActiveObject, iFindRadius, iFilterMask);
        System.Collections.Generic.List<ActiveObjectBase> vNoneBuildingTarget = FindNoneBuildingEnemy(vNearByEnemyTargetList);

        if (vNoneBuildingTarget.Count > 0)
        {
            return PickNearestTarget(vNoneBuildingTarget, vControledActiveObject.Position);
        }
        return PickNearestTarget(vNearByEnemyTargetList, vControledActiveObject.Position);

    }
    /// <summary>
    /// Same bit layout as InitFromLogicData: an object of type 2 gives 1 &lt;&lt; 2 = 4, which
    /// passes a mask of 6 (bits 1 and 2) and fails a mask of 1.
    /// </summary>
    public bool CheckFilterMask(ActiveObjectNPC vEnemy, int iFilterMask)
    {
        //过滤，只能攻击指定类型的目标，暂时按照传入的参数过滤，目前为全地面单位

        int iFilterExpr = 1 << vEnemy.mb_iConfig_ActiveObjectType;

        if ((iFilterMask & iFilterExpr) == 0)
        {
            return false;
        }

        return true;
    }
    public System.Collections.Generic.List<ActiveObjectBase> FindEnemyTargetList(ActiveObjectBase vControledActiveObject, int iFindRadius, int iFilterMask)
    {
        System.Collections.Generic.List<ActiveObjectBase> vNearByEnemyTargetList = new System.Collections.Generic.List<ActiveObjectBase>();

        // Position and radius are both multiplied by 10, and so is the upward vector, so the
        // circle is built in the physics engine's scale while the radius keeps its size relative
        // to the position.
        Vector2Int position = vControledActiveObject.Position.ToVector2Int() * 10;
        iFindRadius *= 10;
        //这里暂时是查找范围内的物品,设置范围。
        Circle c = new Circle(position, iFindRadius, PhysicsEngine.DefaultUpward * 10);
        //从物理引擎里面拿取自己的信息
        System.Collections.Generic.List<PhysicsObject> vObjectList = PhysicsManager.Instance.GetCollisionsBroad(c);
        for (int iIndex = 0; iIndex < vObjectList.Count; ++iIndex)
        {
            ActiveObjectNPC vEnemy = vObjectList[iIndex].GetAttached<ActiveObjectNPC>();
            // Keeps objects from other groups whose type bit is in the mask and that are not in
            // their born state. The Contains check stops one NPC from being added twice when the
            // physics query returns it through more than one physics object.
            if (vEnemy.mb_lGroupID != vControledActiveObject.mb_lGroupID &&
                CheckFilterMask(vEnemy, iFilterMask) &&
                false == GameControllerHelper.NPCBornState(vEnemy) &&
                false == vNearByEnemyTargetList.Contains(vEnemy)
                )
            {
                vNearByEnemyTargetList.Add(vEnemy);
            }

        }
        return vNearByEnemyTargetList;
    }

    /// <summary>
    /// Linear scan with a strict less-than, so on equal distances the earlier entry wins: distances
    /// 5, 3, 3 pick the second entry. An empty list returns INVALID_ACTOR_ID.
    /// </summary>
    public uint PickNearestTarget(System.Collections.Generic.List<ActiveObjectBase> vMaxWeigtEnemyTargetList, Vector3d vCurrentLocation)
    {
        uint uiNearestTarget = GameControllerHelper.INVALID_ACTOR_ID;
        Fix64 multiDis = Fix64.MaxValue;

        for (int iIndex = 0; iIndex < vMaxWeigtEnemyTargetList.Count; ++iIndex)
        {
            ActiveObjectBase vEnemy = vMaxWeigtEnemyTargetList[iIndex];
            Vector3d pos = vEnemy.Position;
            var d = pos.FastDistance(vCurrentLocation);
            if (d < multiDis)
            {
                uiNearestTarget = vEnemy.mb_uiID;
                multiDis = d;
            }
        }

        return uiNearestTarget;
    }
    /// <summary>
    /// Returns a skill index, or -1 when nothing is ready. Every group in the current segment is
    /// checked, and a later ready group overwrites an earlier one, so the result comes from the
    /// last ready group in dictionary enumeration. The picked skill's execute time is not stamped
    /// here; only the first-delay backdating writes a time.
    /// </summary>
    public override int FindCanCastSkillIndex(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController)
    {
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        // The parameter is truncated to int and must be a valid index into mb_vAISegementDataList;
        // the List indexer throws ArgumentOutOfRangeException otherwise.
        int iAISegmentIndex = (int)vControledActiveObjectStateController.GetRunTimeParameter("AI-Segment");

        AISegmentData vSegment = mb_vAISegementDataList[iAISegmentIndex];

        if (vSegment.mb_vSkillCDMap.Count <= 0)
        {
            return -1;
        }

        int iCanExecuteSkillIndex = -1;
        foreach (System.Collections.Generic.KeyValuePair<int, SkillCDInfo> vCDSkill in vSegment.mb_vSkillCDMap)
        {
            if (vCDSkill.Value.mb_iSkillIdxList.Count == 0)
            {
                continue;
            }

            //先得到这个技能组上一次释放的时间点
            int iArrayIndex = 0;
            Fix64 fLastSkillExecuteTime = Fix64.Zero;
            string vLastSkillKeyName = string.Empty;

            while (iArrayIndex < vCDSkill.Value.mb_iSkillIdxList.Count)
            {
                int iSkillIdx = vCDSkill.Value.mb_iSkillIdxList[iArrayIndex++];
                string vSkillExecuteTimeKey = "AI-SkillExecuteTime_" + iSkillIdx;
                Fix64 fSkillExecuteTime = vControledActiveObjectStateController.GetRunTimeParameter(vSkillExecuteTimeKey);

                if (vLastSkillKeyName.Equals(string.Empty))
                {
                    vLastSkillKeyName = vSkillExecuteTimeKey;
                }

                if (fSkillExecuteTime != Fix64.Zero)
                {
                    if (fLastSkillExecuteTime == Fix64.Zero || fSkillExecuteTime > fLastSkillExecuteTime)
                    {
                        fLastSkillExecuteTime = fSkillExecuteTime;
                        vLastSkillKeyName = vSkillExecuteTimeKey;
                    }
                }

            }

            Fix64 vCDTime = vCDSkill.Value.mb_fCDTime;
            //获取CD时间
            Fix64 vSpeed = vControledActiveObjectStateController.GetStateUpdateSpeed();
            //速度为0，**Fix64，用于debug除以0除数为零的debug
            if (vSpeed == Fix64.Zero)
            {
                return iCanExecuteSkillIndex;
            }
            vCDTime /= vSpeed;

            //需要时，可以更改此初始值
            if (vCDSkill.Value.mb_fFirstExecuteDelayTime > Fix64.Zero && fLastSkillExecuteTime == Fix64.Zero)
            {
                // Backdates the last cast so readiness falls exactly after the delay: with CD 10,
                // delay 2 and time 100, the stored value is 92, and the group becomes ready once
                // the time passes 102. It is stored under the first member's key so the backdated
                // value persists between calls.
                fLastSkillExecuteTime = fCurrentTime - (vCDTime - vCDSkill.Value.mb_fFirstExecuteDelayTime);
                vControledActiveObjectStateController.SetRunTimeParameter(vLastSkillKeyName, fLastSkillExecuteTime);
            }

            // Ready when never cast, or when strictly more than one cooldown has passed since the
            // newest cast in the group.
            if (fLastSkillExecuteTime == Fix64.Zero || fCurrentTime > fLastSkillExecuteTime + vCDTime)
            {
                int iFinalPickSkill = 0;

                //从这个组中随机挑选一个技能
                iFinalPickSkill = ToolKitBaseHelper.RandomInt(0, vCDSkill.Value.mb_iSkillIdxList.Count);
                iFinalPickSkill = vCDSkill.Value.mb_iSkillIdxList[iFinalPickSkill];

                // A skill index whose type ID has no skill config entry leaves this group unpicked
                // and moves on to the next group.
                int iFinalSkillID = vControledActiveObject.GetSkillTypeIDBySkillIndex(iFinalPickSkill);
                ConfigSkillList.DataEntry vSkillData = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(iFinalSkillID);
                if (null == vSkillData)
                {
                    continue;
                }

                iCanExecuteSkillIndex = iFinalPickSkill;
            }
        }

        return iCanExecuteSkillIndex;
    }
    /// <summary>
    /// Resets the activation and segment-start timestamps to now. Per-skill execute times are kept,
    /// so cooldowns carry across segments for skills that share an index. The target segment must
    /// index the compacted segment list.
    /// </summary>
    public void ChangeAISegement(ActiveObjectBase vControledActiveObject, AOStateControllerBase vControledActiveObjectStateController, int iChangeToAISegement)
    {
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        //重置AI相关参数
        vControledActiveObjectStateController.SetRunTimeParameter("AI-ActiveTime", fCurrentTime);
        vControledActiveObjectStateController.SetRunTimeParameter("AI-ActiveAISegmentTime", fCurrentTime);

        vControledActiveObjectStateController.SetRunTimeParameter("AI-Segment", (Fix64)iChangeToAISegement);
    }
    /// <summary>
    /// Compares FastDistance against (guard radius + enemy radius) multiplied by itself: a guard
    /// radius of 1.5 and an enemy radius of 0.5 give a limit of 4. A distance equal to the limit
    /// still counts as inside.
    /// </summary>
    public bool CheckEnemyGuardRadiusValid(ActiveObjectBase vEnemy, ActiveObjectBase vControledActiveObject)
    {
        //vControledActiveObject在vEnemy的CheckRadius范围内，返回true
        
        Vector3d vGuardLocation = vControledActiveObject.Position;
        Vector3d vEnemyLocation = vEnemy.Position;
        Fix64 distance = vGuardLocation.FastDistance(vEnemyLocation);
        Fix64 CheckRadius = vEnemy.CurrentRadius;
        if (distance > Fix64.FastMul(mb_fFixGuardRadius + CheckRadius, mb_fFixGuardRadius + CheckRadius))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Each parsed entry is a key plus string parameters. A malformed entry logs an error and
    /// returns the data parsed so far, so later entries are dropped. Unknown keys are skipped, and
    /// int.Parse or Fix64.Parse failures are not caught here.
    /// </summary>
    protected AISegmentData _decodeAISegementData(string vSegmentDataText)
    {
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string[]>> vDataList = ToolKitBaseHelper.ParseParameterList(vSegmentDataText);

        AISegmentData vData = new AISegmentData();

        int iSkillEntry = 0;

        foreach (System.Collections.Generic.KeyValuePair<string, string[]> vEntry in vDataList)
        {
            string vOpKeyText = vEntry.Key;
            string[] vParaList = vEntry.Value;

            if (vOpKeyText == "TargetPick")
            {
                // Two parameters pass this check, but KeyWord needs exactly three and ChangeByTime
                // exactly two. Any other pick type is ignored without an error.
                if (vParaList.Length < 2)
                {
                    ToolKitBaseDebugManager.LogError("AI Data Error " + vSegmentDataText);
                    return vData;
                }
                //只支持按照KeyWord筛选，如果没有KeyWord，就直接使用原有的设计，不需要自定义数据
                string vPickTypeKey = vParaList[0];
                if (vPickTypeKey == "KeyWord")
                {
                    if (vParaList.Length != 3)
                    {
                        ToolKitBaseDebugManager.LogError("AI Data Error " + vSegmentDataText);
                        return vData;
                    }
                    string vKeyName = vParaList[1];
                    int iKeyValue = (int)int.Parse(vParaList[2]);

                    vData.mb_vTargetPickMap.Add(vKeyName, iKeyValue);
                }
                if (vPickTypeKey == "ChangeByTime")
                {
                    if (vParaList.Length != 2)
                    {
                        ToolKitBaseDebugManager.LogError("AI Data Error " + vSegmentDataText);
                        return vData;
                    }

                    vData.mb_fChangeTargetTime = Fix64.Parse(vParaList[1]);
                }
            }

            // Format: "indices, cooldown[, first delay]", where indices are separated by '#', so
            // "3#5" becomes the group [3, 5].
            if (vOpKeyText == "Skill")
            {
                if (vParaList.Length != 2 && vParaList.Length != 3)
                {
                    ToolKitBaseDebugManager.LogError("AI Data Error " + vSegmentDataText);
                    return vData;
                }
                SkillCDInfo vSkillInfo = new SkillCDInfo();

                // Always true once the length check above has passed.
                if (vParaList.Length >= 2)
                {
                    System.Collections.Generic.List<int> vSkillIndexList = new System.Collections.Generic.List<int>();
                    string[] vSkillIndexArray = vParaList[0].Split(new char[] { '#' });
                    foreach (string vSkillIndex in vSkillIndexArray)
                    {
                        vSkillIndexList.Add(int.Parse(vSkillIndex));
                    }
                    vSkillInfo.mb_iSkillIdxList = vSkillIndexList;
                    vSkillInfo.mb_fCDTime = Fix64.Parse(vParaList[1]);
                }
                if (vParaList.Length == 3)
                {
                    vSkillInfo.mb_fFirstExecuteDelayTime = Fix64.Parse(vParaList[2]);
                }

                vData.mb_vSkillCDMap.Add(iSkillEntry++, vSkillInfo);
            }

            if (vOpKeyText == "ChangeAISegement")
            {
                // Format: "target segment, change type, value"; a change type other than ByTime or
                // ByHP still sets the target but leaves both thresholds at zero.
                if (vParaList.Length != 3)
                {
                    ToolKitBaseDebugManager.LogError("AI ChangeAISegement Data Error " + vSegmentDataText);
                    return vData;
                }
                string vChangeTypeKey = vParaList[1];
                if ("ByTime" == vChangeTypeKey)
                {
                    vData.mb_fChangeAISegmentTime = Fix64.Parse(vParaList[2]);
                }
                else if ("ByHP" == vChangeTypeKey)
                {
                    vData.mb_fChangeAISegementHPPercent = Fix64.Create(int.Parse(vParaList[2]), 100);
                }
                vData.mb_iChangeToAISegement = int.Parse(vParaList[0]);
            }

        }

        return vData;
    }

}
