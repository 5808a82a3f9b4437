/*
 * Drives a timed area effect through a stage machine run from UpdateLogic. The create stage shows
 * a tip graphic, and the tip stage waits the configured tip time. The live stage fires collision
 * checks at a fixed step until its lifetime, firing count or once-only rule ends it, and the
 * finish stage calls the subclass cleanup hook. InitLogicData loads timings, graphic names and the
 * int-keyed collision shape and function maps from the trigger list config, and InitLevelData can
 * then override part of them per level. Subclasses supply the hit logic through _ProcTriggerFunc,
 * _FinishTrigger and _ProcFollowFuc.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerBase : LogicUnitObjectBase
{
    public enum TRIGGERSTAGE
    {
        TS_CREATE = 0,
        TS_TIP,
        TS_LIVE,
        TS_FOLLOW,        //跟随对象
        TS_WAIT_F,
        TS_FINISH,
    }

    public uint mb_uiTriggerTypeID;
    public uint mb_uiOwnerID;
    public TransControlBase mb_vTransControl;

    //config
    public string mb_vConfig_ProtoType;
    public string mb_vConfig_CreateGfxResName;
    public string mb_vConfig_TipGfxResName;
    public string mb_vConfig_LiveGfxResName;
    public string mb_vConfig_DestroyGfxResName;
    /// <summary>
    /// Config timings use the same units as the fCurrentTime passed to UpdateLogic, since they are
    /// added to it directly.
    /// </summary>
    public Fix64 mb_fConfig_TriggerTipTime;
    public Fix64 mb_fConfig_TriggerLifeTime;
    public Fix64 mb_fConfig_TriggerStepTime;
    public Fix64 mb_fConfig_TriggerLiveGfxTime;
    public Fix64 mb_fConfig_TriggerDestroyGfxTime;
    /// <summary>
    /// Zero means no limit on how many times the live stage fires.
    /// </summary>
    public int mb_iConfig_TriggerMaxCount = 0;
    /// <summary>
    /// When 1, the trigger finishes after the first firing that reports a hit.
    /// </summary>
    public int mb_iConfig_TriggerOnce = 0;
    //stage = live 碰撞动效与逻辑
    public Dictionary<int, List<ToolKitShapeBase>> mb_vConfig_CollisionShapeMap;
    /// <summary>
    /// Collision functions share their keys with the shape map, one function per group of shapes.
    /// </summary>
    public Dictionary<int, SkillHelper.CollisionFunc> mb_vConfig_CollisionFuncMap;

    //time
    public int mb_iCreateGfxID = 0;
    public int mb_iTipGfxID = 0;
    public int mb_iLiveGfxID = 0;
    public int mb_iDestroyGfxID = 0;
    public int mb_iTargetType = 0;
    public uint mb_uiTargetID;
    public Vector3d mb_vTargetLocation;
    /// <summary>
    /// Time the current stage began; the tip and live durations are measured from it.
    /// </summary>
    public Fix64 mb_fProcessTime;
    /// <summary>
    /// Time of the last live-stage firing. Zero means it has not fired yet, which makes the first
    /// live update fire at once.
    /// </summary>
    public Fix64 mb_fLiveTime;
    /// <summary>
    /// Absolute time at which the TS_WAIT_F stage moves to TS_FINISH.
    /// </summary>
    public Fix64 mb_fWaitFinishTime;
    public int mb_iTriggerCount = 0;

    public bool mb_bFinish = false;
    public TRIGGERSTAGE mb_eTriggerState = TRIGGERSTAGE.TS_CREATE;

    public TriggerBase()
    {
    }

    /// <summary>
    /// Init resets runtime and timing fields but leaves the graphic resource names and collision
    /// maps as they were; InitLogicData refills those.
    /// </summary>
    public override void Init()
    {
        mb_iLogicObjectType = (int)LogicObjectType.LT_TRIGGER;

        mb_uiID = 0;
        mb_iTargetType = 0;
        mb_uiTargetID = GameControllerHelper.INVALID_ACTOR_ID;
        mb_vTargetLocation = Vector3d.zero;

        mb_fConfig_TriggerTipTime = Fix64.Zero;
        mb_fConfig_TriggerLifeTime = Fix64.Zero;
        mb_fConfig_TriggerStepTime = Fix64.Zero;
        mb_iConfig_TriggerMaxCount = 0;
        mb_iConfig_TriggerOnce = 0;

        mb_iCreateGfxID = 0;
        mb_iTipGfxID = 0;
        mb_iLiveGfxID = 0;
        mb_iDestroyGfxID = 0;
        mb_iTargetType = 0;
        mb_uiTargetID = 0;
        mb_fProcessTime = Fix64.Zero;
        mb_fLiveTime = Fix64.Zero;
        mb_bFinish = false;
        mb_fWaitFinishTime = Fix64.Zero;

        mb_uiTriggerTypeID = 0;
        mb_uiOwnerID = 0;

        mb_iTriggerCount = 0;

        mb_eTriggerState = TRIGGERSTAGE.TS_CREATE;
    }

    public override void Reuse()
    {
        base.Reuse();
    }

    public virtual void InitLogicData()
    {
        ConfigTriggerList.DataEntry _kEntry = ToolKitBaseDBManager.Instance.ConfigInfoTriggerList.GetEntryPtr((int)mb_uiTriggerTypeID);

        // With no config entry the method returns early, leaving the zeroed timings from Init in
        // place.
        if (_kEntry == null)
        {
            return;
        }
    
        mb_vConfig_CollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(_kEntry.mb_vTriggerCollision);
        mb_vConfig_CollisionFuncMap = SkillHelper.ParseCollisionFuncDescript(_kEntry.mb_vCollisionFunc);

        mb_vConfig_ProtoType = _kEntry.mb_vProtoType;
        mb_vConfig_CreateGfxResName = _kEntry.mb_vCreateGfx;
        mb_vConfig_TipGfxResName = _kEntry.mb_vTipGfx;
        mb_vConfig_LiveGfxResName = _kEntry.mb_vLiveGfx;
        mb_vConfig_DestroyGfxResName = _kEntry.mb_vDestroyGfx;
        mb_fConfig_TriggerTipTime = _kEntry.mb_fTriggerTipTime;
        mb_fConfig_TriggerLifeTime = _kEntry.mb_fTriggerLifeTime;
        mb_fConfig_TriggerStepTime = _kEntry.mb_fTriggerStepTime;
        mb_iConfig_TriggerMaxCount = _kEntry.mb_iTriggerCount;
        mb_iConfig_TriggerOnce = _kEntry.mb_iOnce;
        mb_fConfig_TriggerLiveGfxTime = _kEntry.mb_fTriggerLiveGfxTime;
        mb_fConfig_TriggerDestroyGfxTime = _kEntry.mb_fTriggerDestroyGfxTime;
    }

    /// <summary>
    /// Level data overwrites the collision functions, create graphic, lifetime, step time and max
    /// count. It must therefore run after InitLogicData, which sets the same fields.
    /// </summary>
    public void InitLevelData(int iLevel)
    {
        // 初始化技能等级数据
        ConfigTriggerLevelUp.DataEntry _kEntry = ConfigHelper.FindSkillTriggerLevelUpEntry((int)mb_uiTriggerTypeID, iLevel);
        if (_kEntry == null)
        {
            return ;
        }

        mb_vConfig_CollisionFuncMap = SkillHelper.ParseCollisionFuncDescript(_kEntry.mb_vCollisionFunc);
        mb_vConfig_CreateGfxResName = _kEntry.mb_vCreateGfx;
        mb_fConfig_TriggerLifeTime = _kEntry.mb_fTriggerLifeTime;
        mb_fConfig_TriggerStepTime = _kEntry.mb_fTriggerStepTime;
        mb_iConfig_TriggerMaxCount = _kEntry.mb_iTriggerCount;
    }

    public override void CreateShadingData()
    {
        // Graphic time comes from the global time manager as a float, not from the fixed-point
        // time given to UpdateLogic.
        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();

        ShadingGfxManager _kGfxManager = ShadingGfxManager.Instance;
        if (null == _kGfxManager)
        {
            return;
        }

        // create
        if (mb_vConfig_CreateGfxResName != GameControllerHelper.INVALID_STRING)
        {
            GameObject _kCreateGfxObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, mb_vConfig_CreateGfxResName) as GameObject;
            if (null == _kCreateGfxObject)
            {
                return;
            }

            ShadingGfx _kGfx = _kCreateGfxObject.GetComponent<ShadingGfx>();
            if (null == _kGfx)
            {
                return;
            }

            _kGfx.Init();
            // Parenting under the trigger with zero local offset makes the create graphic follow
            // the trigger.
            _kGfx.transform.parent = this.transform;
            _kGfx.transform.localPosition = UnityEngine.Vector3.zero;
            _kGfx.transform.localRotation = UnityEngine.Quaternion.identity;
            _kGfx.transform.localScale = UnityEngine.Vector3.one;
            _kGfx.mb_eAttachedGfxMode = ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE;
            _kGfx.Active(fCurrentTime);

            // The handle is kept so DestoryShadingData can unregister it; zero means no create
            // graphic is registered.
            mb_iCreateGfxID = _kGfxManager.RegisterActiveGfx(_kGfx, false, 0);
        }
    }

    public override void DestoryShadingData()
    {
        if (mb_iCreateGfxID == 0)
        {
            return;
        }

        ShadingGfxManager _kGfxManager = ShadingGfxManager.Instance;
        if (null == _kGfxManager)
        {
            return;
        }

        _kGfxManager.UnRegisterActiveGfx(mb_iCreateGfxID);
        mb_iCreateGfxID = 0;
    }

    public override void UpdateLogic( Fix64 fCurrentTime )
    {
        // Running the base first advances any shading model effects before the stage logic.
        base.UpdateLogic(fCurrentTime);

        switch (mb_eTriggerState)
        {
            case TRIGGERSTAGE.TS_CREATE :
                {
                    mb_eTriggerState = TRIGGERSTAGE.TS_TIP;
                    // The tip graphic appears on the very first update, and the tip timer starts
                    // from that same time.
                    _ProcTipFunc(fCurrentTime);
                    mb_fProcessTime = fCurrentTime;
                    break;
                }
            case TRIGGERSTAGE.TS_TIP :
                {
                    if (fCurrentTime >= ( mb_fProcessTime + mb_fConfig_TriggerTipTime) )
                    {
                        mb_eTriggerState = TRIGGERSTAGE.TS_LIVE;
                        mb_fProcessTime = fCurrentTime;

                        CreateShadingData();
                    }
                    break;
                }
            case TRIGGERSTAGE.TS_LIVE :
                {
                    // Lifetime is checked before firing. For example, with lifetime 2 and step
                    // 0.5, entering live at time 10 gives firings at 10, 10.5, 11 and 11.5 when
                    // updates land on those times, and the update at 12 finishes without firing.
                    if (fCurrentTime >= (mb_fConfig_TriggerLifeTime + mb_fProcessTime))
                    {
                        mb_eTriggerState = TRIGGERSTAGE.TS_FINISH;
                    }
                    else
                    {
                        // 如果设置为立即触发，或者间隔时间到了，则触发
                        bool _bTriggered = false;
                        if ( mb_fLiveTime == Fix64.Zero || fCurrentTime >= mb_fLiveTime + mb_fConfig_TriggerStepTime )
                        {
                            _ProcTriggerFunc(fCurrentTime, ref _bTriggered);
                            // The count grows on every firing, whether or not anything was hit.
                            mb_iTriggerCount ++;
                            mb_fLiveTime = fCurrentTime;
                        }

                        // With a max count of 3, the trigger finishes in the same update as its
                        // third firing.
                        if (mb_iConfig_TriggerMaxCount.Equals(0) == false && mb_iTriggerCount >= mb_iConfig_TriggerMaxCount)
                        {
                            mb_eTriggerState = TRIGGERSTAGE.TS_FINISH;
                        }
                        else if (_bTriggered == true && mb_iConfig_TriggerOnce == 1)
                        {
                            mb_eTriggerState = TRIGGERSTAGE.TS_FINISH;
                        }
                    }
                    break;
                }
            case TRIGGERSTAGE.TS_FOLLOW :
                {

                    _ProcFollowFuc((float)fCurrentTime);

                    break;
                }
            case TRIGGERSTAGE.TS_WAIT_F :
                {
                    if (fCurrentTime >= mb_fWaitFinishTime)
                    {
                        mb_eTriggerState = TRIGGERSTAGE.TS_FINISH;
                    }
                    break;
                }
            case TRIGGERSTAGE.TS_FINISH :
                {
                    // The stage is not changed here, so _FinishTrigger runs again on every further
                    // update while the trigger stays in TS_FINISH. mb_bFinish is the public flag
                    // that it has finished.
                    _FinishTrigger();
                    mb_bFinish = true;
                    break;
                }
        }
    }

    #region 功能函数

    protected void _ProcTipFunc(Fix64 fCurrentTime)
    {

        if (mb_vConfig_TipGfxResName != GameControllerHelper.INVALID_STRING)
        {
            ShadingGfxManager _kGfxManager = ShadingGfxManager.Instance;
            if (null == _kGfxManager)
            {
                return ;
            }

            GameObject _kTipGfxObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, mb_vConfig_TipGfxResName) as GameObject;
            if (null == _kTipGfxObject)
            {
                return;
            }

            ShadingGfx _kGfx = _kTipGfxObject.GetComponent<ShadingGfx>();
            if (null == _kGfx)
            {
                return;
            }

            _kGfx.Init();
            // Unlike the create graphic, the tip graphic sits under the world GFX node with its
            // local position set to the trigger's world position at this moment, so it does not
            // follow the trigger.
            _kGfx.transform.parent = WorldManager.Instance.mb_vGFXNode.transform;
            _kGfx.transform.localPosition = gameObject.transform.position;
            _kGfx.transform.localRotation = UnityEngine.Quaternion.identity;
            _kGfx.transform.localScale = UnityEngine.Vector3.one;
            _kGfx.mb_eAttachedGfxMode = ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE;
            _kGfx.Active( (float)fCurrentTime );

            // Registered with an end time one tip duration ahead, which matches when the tip stage
            // gives way to the live stage.
            _kGfxManager.RegisterActiveGfx(_kGfx, true, (float)fCurrentTime + (float)mb_fConfig_TriggerTipTime );
        }
    }

    /// <summary>
    /// Subclasses set bTriggered to true when a firing hit something, which the once-only rule in
    /// UpdateLogic reads.
    /// </summary>
    protected virtual void _ProcTriggerFunc(Fix64 fCurrentTime, ref bool bTriggered)
    {
        // 子类分别实现
    }

    protected virtual void _FinishTrigger()
    {
        // 子类分别实现
    }

    protected virtual void _ProcFollowFuc(float fCurrentTime)
    {
        // 子类分别实现
    }

    #endregion
}
