/*
 * Base for a configured skill run as a state: Init reads the skill's config row by mb_iStateType
 * and turns its '|'-separated hit point times and collision columns into timed HitPointEvents.
 * StateStart clears the controller's hit point flags and turns the caster toward its target.
 * StateProcess plays the skill audio once after its delay and fires each hit point once its time
 * is reached, marking it on the controller. Firing a hit point finds targets in its shapes,
 * filters and picks them, and applies the configured effects. The base never finishes on its own,
 * and StateEnd gives the instance to SkillManager.PutSkill.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 技能原始类
/// 对应 ConfigSkillList.csv 表内技能效果ID
/// 实例化出来会被技能管理器进行统一管理
/// </summary>
public class SkillBase : AOStateUnitBase {
    //基本技能数据
    public String mb_vConfig_SkillName;
    /// <summary>
    /// 0 is a point target, 1 a unit target and 2 a location; StateStart turns the caster by it,
    /// and 1 also limits single-target functions to the locked target.
    /// </summary>
    public int mb_iConfig_TargetType;
    public String mb_vConfig_SkillAnimName;
    public Fix64 mb_fConfig_MaxExecuteDistance;
    public Fix64 mb_fConfig_MinExecuteDistance;
    /// <summary>
    /// Elapsed state time at which SkillDefault finishes the state.
    /// </summary>
    public Fix64 mb_fConfig_SkillLength;
    //技能效果数据
    protected List<HitPointEvent> mb_vConfig_HitPointEventList;
    /// <summary>
    /// Maps each collision function ID used in a hit point's shape map to its filter, target count
    /// and effects; an ID with no entry is logged and skipped.
    /// </summary>
    protected Dictionary<int, SkillHelper.CollisionFunc> mb_vConfig_CollisionFuncMap;
    public int mb_iConfigSkillMaxCount;

    //动态数据
    public ShadingModel.AnimationType mb_eConfig_SkillAnimType;
    public int mb_iSkillLevel;

    /// <summary>
    /// Set once the skill audio has played, so it plays at most once per activation; StateStart
    /// resets it.
    /// </summary>
    private bool mb_bSkillAudioTrigger;

    public SkillBase() {
    }

    /// <summary>
    /// Base Init runs first; the config lookup that follows reads mb_iStateType.
    /// </summary>
    public override void Init() {
        base.Init();
        InitDefaultConfig();
    }

    /// <summary>
    /// 技能数据默认初始化
    /// </summary>
    protected void InitDefaultConfig() {
        // 读表以初始化相关数据
        ConfigSkillList.DataEntry entry = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(mb_iStateType);

        // With no config row the method returns before filling any field, so the hit point list
        // and function map keep whatever they held before.
        if (null == entry) {
            ToolKitBaseDebugManager.LogError("Can't Find Skill CSV Data:" + mb_iStateType);
            return;
        }

        mb_vConfig_SkillName = entry.mb_vName;
        mb_iConfig_TargetType = entry.mb_iTargetType;
        mb_vConfig_SkillAnimName = entry.mb_vAnimationName;
        mb_fConfig_MaxExecuteDistance = Fix64.Create(entry.mb_iMaxDistance, 100);
        mb_fConfig_MinExecuteDistance = Fix64.Create(entry.mb_iMinDistance, 100);
        mb_fConfig_SkillLength = entry.mb_fSkillLength;

        // 建立HitPoint相关的数据
        mb_vConfig_HitPointEventList = new List<HitPointEvent>();
        mb_vConfig_HitPointEventList.Clear();

        // The invalid-string marker means the skill has no hit points, which leaves the list
        // empty.
        if (entry.mb_vHitPointList != GameControllerHelper.INVALID_STRING) {
            // For 0.3|0.8 this builds HitPoint_0 at 0.3 with shapes from mb_vHitCollision1 and
            // HitPoint_1 at 0.8 with shapes from mb_vHitCollision2.
            string[] kSplitStrings = entry.mb_vHitPointList.Split('|');
            for (int i = 0, kLength = kSplitStrings.Length; i < kLength; i++) {
                HitPointEvent hitPointEvent = new HitPointEvent();
                hitPointEvent._kHitPointName = "HitPoint_" + i;
                hitPointEvent._fHitPointTime = Fix64.Parse(kSplitStrings[i]);
                //技能判定碰撞块解析
                switch (i) {
                    case 0:
                        hitPointEvent._kCollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(entry.mb_vHitCollision1);
                        break;
                    case 1:
                        hitPointEvent._kCollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(entry.mb_vHitCollision2);
                        break;
                    case 2:
                        hitPointEvent._kCollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(entry.mb_vHitCollision3);
                        break;
                    case 3:
                        hitPointEvent._kCollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(entry.mb_vHitCollision4);
                        break;
                    default:
                        break;
                }
                mb_vConfig_HitPointEventList.Add(hitPointEvent);
            }
        }

        //技能判定碰撞块对应的效果ID
        mb_vConfig_CollisionFuncMap = SkillHelper.ParseCollisionFuncDescript(entry.mb_vCollisionFunc);

        //技能最大层数
        mb_iConfigSkillMaxCount = entry.mb_iSkillMaxCount;

        mb_iSkillLevel = 0;
    }

    /// <summary>
    /// Logs and returns before base.StateStart when the controller is not an AOStateControllerBase.
    /// </summary>
    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime) {
        var activeObjectSC = vStateController as AOStateControllerBase;
        if (null == activeObjectSC) {
            ToolKitBaseDebugManager.LogError("Only ActiveObject StateController can use skill");
            return;
        }

        // Hit point flags live on the controller by list index, so they must be cleared for this
        // activation to fire each hit point again.
        activeObjectSC.ClearHitPointTriggerList();

        mb_bSkillAudioTrigger = false;

        base.StateStart(vStateController, fCurrentTime, fDeltaTime);


        //技能施放的时候确保(大概率)转向正确的对象
        Vector3d vFaceToLocation = mb_vActiveObject.mb_vTransControl.TargetLocation;
        switch (mb_iConfig_TargetType) {
            case 0://点目标技能
                break;
            case 1://单位目标技能
                // Looks up the locked target by ID; if it is not found, the caster keeps its
                // current facing.
                LogicUnitObjectBase activeObject = GameControllerHelper.FindActiveObject(mb_vActiveObject.mb_vCurrentExecuteSkillEntry._uiLockedTargetID);
                //不确定服务器的数据会到达位置，所以对目标对象进行校验
                if (null != activeObject) {
                    mb_vActiveObject.mb_vTransControl.FaceToLocation(activeObject.Position, true);
                }
                break;
            case 2://地点目标技能
                // Location skills face the locked location directly, with no lookup.
                mb_vActiveObject.mb_vTransControl.FaceToLocation(mb_vActiveObject.mb_vCurrentExecuteSkillEntry._vLockedLocation, true);
                break;
            default:
                break;
        }
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime) {
        var activeObjectSC = vStateController as AOStateControllerBase;
        if (null == activeObjectSC) {
            ToolKitBaseDebugManager.LogError("Only ActiveObject StateController can use skill");
            return StateProcessResult.PROCESS_FINISH;
        }

        //技能音效
        ConfigSkillAudioConfig.DataEntry entry = ToolKitBaseDBManager.Instance.ConfigInfoSkillAudioConfig.GetEntryPtr(mb_iStateType);
        if (null != entry && false == mb_bSkillAudioTrigger) {
            // The delay is measured on fStateProcessTime, the same clock the hit point times use.
            if (fStateProcessTime >= entry.mb_fDelay) {
                string vAudioKey = SkillHelper.FindRandomSkillAudio(entry);
                ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_SKILL_HIGH, vAudioKey, (float)entry.mb_fVolume, 1, this.mb_vActiveObject.gameObject);
                mb_bSkillAudioTrigger = true;
            }
        }

        //执行技能效果的发生点，触发判定
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);
        // Every untriggered hit point whose time has passed fires in this frame: with times 0.3
        // and 0.5 and a frame that moves from 0.2 to 0.6, both fire in list order.
        for (int i = 0, kCount = mb_vConfig_HitPointEventList.Count; i < kCount; i++) {
            // 这个点有没有触发过，如果没触发过，看看是不是到时间了
            if (false == activeObjectSC.GetHitPointTrigger(i)) {
                HitPointEvent vEvent = mb_vConfig_HitPointEventList[i];
                //到时间了直接触发相应事件，Fix64满足精确数学的要求
                if (fStateProcessTime >= vEvent._fHitPointTime) {
                    this._on_key_event(vEvent);
                    // Marked right after firing, so later frames skip it.
                    activeObjectSC.SetHitPointTrigger(i);
                }
            }
        }

        // 技能也不需要退出，由外部动态条件来干掉这个状态
        return StateProcessResult.PROCESS_HOLD;
    }

    /// <summary>
    /// Defaults to not interruptible, and Interrupt does nothing unless overridden.
    /// </summary>
    public virtual bool CanInterrupt(float fCurrentTime, float fDeltaTime) {
        return false;
    }

    public virtual void Interrupt(float fCurrentTime, float fDeltaTime) {

    }

    /// <summary>
    /// For each collision function ID in the event, gathers targets from all its shapes, then
    /// filters and picks them and applies every effect row.
    /// </summary>
    protected virtual void _on_key_event(HitPointEvent vEvent) {
        foreach (var kPair in vEvent._kCollisionShapeMap) {
            int iCollisionFuncID = kPair.Key;
            List<ToolKitShapeBase> lstShapeList = kPair.Value;
            //基于伤害碰撞块，确定出受击对象
            List<uint> kHitActiveObjectIDList = new List<uint>();
            List<uint> kAttackedActiveObjectIDList = new List<uint>();
            foreach (ToolKitShapeBase kShape in lstShapeList) {
                // The shapes stay in the config list and are reused on each trigger, so the
                // caster's height offset and Y position are added only for the lookup and taken
                // off again below; otherwise they would pile up.
                kShape.vHeight.y += mb_vActiveObject.mb_fCurrentHeightOffset;
                kShape.vHeight.y += mb_vActiveObject.Position.y;
                // Each shape's hits land in a fresh list first and are then appended to the
                // running list for this function.
                kAttackedActiveObjectIDList.Clear();
                SkillHelper.LockTargetInCollisionShape(kAttackedActiveObjectIDList, kHitActiveObjectIDList, kShape, mb_vActiveObject);
                kHitActiveObjectIDList.AddRange(kAttackedActiveObjectIDList);
                kShape.vHeight.y -= mb_vActiveObject.mb_fCurrentHeightOffset;
                kShape.vHeight.y -= mb_vActiveObject.Position.y;
            }
            //碰撞块触发下的效果对象确定
            if (!mb_vConfig_CollisionFuncMap.ContainsKey(iCollisionFuncID)) {
                ToolKitBaseDebugManager.LogError("Skill Can't Find Collision Func Skill ID " + mb_iStateType + " level " + mb_iSkillLevel + " FuncID " + iCollisionFuncID);
                continue;
            }
            SkillHelper.CollisionFunc vCollisionFunc = mb_vConfig_CollisionFuncMap[iCollisionFuncID];
            //最终目标对象筛选
            GameControllerHelper.FilterActiveObjectList(mb_vActiveObject, kHitActiveObjectIDList, vCollisionFunc.m_iFilterID);
            //随机筛选目标对象
            List<uint> kHittedActiveObjectList = new List<uint>();
            // A unit-target skill whose function allows one target hits only the locked target,
            // and only if it survived the filter; otherwise up to m_iMaxCount targets are picked
            // at random.
            if (mb_iConfig_TargetType == 1 && vCollisionFunc.m_iMaxCount == 1) {
                uint targetID = mb_vActiveObject.mb_vCurrentExecuteSkillEntry._uiLockedTargetID;
                if (kHitActiveObjectIDList.Contains(targetID)) {
                    kHittedActiveObjectList.Add(targetID);
                }
            }
            else {
                kHittedActiveObjectList = ToolKitBaseHelper.PickRandomInList(kHitActiveObjectIDList, vCollisionFunc.m_iMaxCount);
            }
            //得到最有目标对象，对作用对象进行效果的执行
            foreach (string[] kValues in vCollisionFunc.m_vEffectList) {
                SkillHelper.DoEffectOnTargets(kHittedActiveObjectList, kValues, mb_vActiveObject, lstShapeList);
            }
        }
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime) {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);

        // Runs after base StateEnd and gives this instance back to SkillManager.
        SkillManager.Instance.PutSkill(this);
    }

    /// <summary>
    /// 触发类型
    /// </summary>
    protected class HitPointEvent {
        public String _kHitPointName;
        public Fix64 _fHitPointTime;
        /// <summary>
        /// 碰撞效果ID，碰撞块
        /// </summary>
        public Dictionary<int, List<ToolKitShapeBase>> _kCollisionShapeMap;
    }
}
