/*
 * Implements a trigger's firing step. It collects the units inside each group of collision shapes,
 * filters them and limits them at random by the group's collision function, then spawns a hit
 * graphic and applies each configured effect with the trigger's owner as the source. Init binds
 * the TransControlBase on the same object, whose current height is added to each shape while
 * targets are gathered.
 */
using UnityEngine;
using System.Collections.Generic;

//! 常显式触发器
public class TriggerNormal : TriggerBase
{
    public bool mb_bDrag;

    //触发过的生物列表，只有在可重复触发的时候需要
    public List<uint> mb_vEffectedTargetList = new List<uint>();

    public TriggerNormal()
        : base()
    {

    }

    public override void Init()
    {
        base.Init();
        mb_bDrag = false;
        mb_vEffectedTargetList.Clear();

        // Without a TransControlBase the error is logged and Init stops, leaving mb_vTransControl
        // null.
        mb_vTransControl = gameObject.GetComponent<TransControlBase>();
        if (null == mb_vTransControl)
        {
            ToolKitBaseDebugManager.LogError("TriggerNormal Movement Object is null");
            return;
        }
        mb_vTransControl.Reuse();
        mb_vTransControl.Owner = this;

    }

    public override void InitLogicData()
    {
        base.InitLogicData();
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        base.UpdateLogic(fCurrentTime);
    }

    protected override void _ProcTriggerFunc(Fix64 fCurrentTime, ref bool bTriggered)
    {
        // If the owner can no longer be found nothing is hit, though the base still counts the
        // firing.
        LogicUnitObjectBase _kLogicOwner = WorldManager.Instance.FindLogicObject(mb_uiOwnerID);
        if (null == _kLogicOwner)
        {
            return;
        }

        foreach (KeyValuePair<int, List<ToolKitShapeBase>> _kTriggerShapeItem in mb_vConfig_CollisionShapeMap)
        {
            // Each key selects a group of shapes and the collision function with the same key.
            int iShapeKey = _kTriggerShapeItem.Key;
            List<ToolKitShapeBase> _kShapeList = _kTriggerShapeItem.Value;

            // 获得本次碰到的角色
            List<uint> _kAllEffectedList = new List<uint>();
            List<uint> _kSingleShapeEffectedList = new List<uint>();
            foreach (ToolKitShapeBase _kShape in _kShapeList)
            {
                _kSingleShapeEffectedList.Clear();

                // 高度需要加上自身的高度？
                _kShape.vHeight.y += mb_vTransControl.CurrentLocation.y;
                SkillHelper.LockTargetInCollisionShape(_kSingleShapeEffectedList, _kAllEffectedList, _kShape, this);
                // The height offset is removed again because the same shape objects from the
                // config map are used by every later firing.
                _kShape.vHeight.y -= mb_vTransControl.CurrentLocation.y;

                // The per-shape list is cleared before each shape, and LockTargetInCollisionShape
                // also receives the targets gathered so far.
                _kAllEffectedList.AddRange(_kSingleShapeEffectedList);
            }

            // 没有碰撞逻辑就不执行
            SkillHelper.CollisionFunc _kCollisionFunc = mb_vConfig_CollisionFuncMap[iShapeKey];
            // A key mapped to null skips the group, while a key missing from the function map
            // makes the indexer above throw KeyNotFoundException.
            if (_kCollisionFunc == null)
            {
                continue;
            }
            
            // Filtering uses the owner and the function's filter ID, then PickRandomInList keeps
            // at most m_iMaxCount of the remaining targets.
            GameControllerHelper.FilterActiveObjectList(_kLogicOwner, _kAllEffectedList, _kCollisionFunc.m_iFilterID);
        
            // 抽取最终用于计算的角色列表
            List<uint> _kFinalTargetList = ToolKitBaseHelper.PickRandomInList(_kAllEffectedList, _kCollisionFunc.m_iMaxCount);

            if (_kFinalTargetList.Count > 0)
            {
                if (mb_vConfig_LiveGfxResName != GameControllerHelper.INVALID_STRING)
                {
                    ShadingGfxManager _kGfxManager = ShadingGfxManager.Instance;
                    if (null == _kGfxManager)
                    {
                        // A missing graphic manager, pooled object or ShadingGfx returns from the
                        // whole method, so this group's effects and any later groups are skipped
                        // for this firing.
                        return;
                    }

                    GameObject _kLiveGfxObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, mb_vConfig_LiveGfxResName) as GameObject;
                    if (null == _kLiveGfxObject)
                    {
                        return;
                    }

                    ShadingGfx _kGfx = _kLiveGfxObject.GetComponent<ShadingGfx>();
                    if (null == _kGfx)
                    {
                        return;
                    }

                    _kGfx.Init();
                    _kGfx.transform.parent = WorldManager.Instance.mb_vGFXNode.transform;
                    _kGfx.transform.localPosition = gameObject.transform.position;
                    _kGfx.transform.localRotation = UnityEngine.Quaternion.identity;
                    _kGfx.transform.localScale = UnityEngine.Vector3.one;
                    _kGfx.mb_eAttachedGfxMode = ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE;
                    _kGfx.Active((float)fCurrentTime);

                    _kGfxManager.RegisterActiveGfx(_kGfx, true, (float)fCurrentTime + (float)mb_fConfig_TriggerLiveGfxTime);
                }

                // Each entry of m_vEffectList is applied to the whole chosen target list in order.
                foreach (string[] _vEffectFunc in _kCollisionFunc.m_vEffectList)
                {
                    SkillHelper.DoEffectOnTargets(_kFinalTargetList, _vEffectFunc, _kLogicOwner, null);
                }
                // Only a group that reached at least one target marks the firing as triggered.
                bTriggered = true;
            }
        }
    }

    protected override void _FinishTrigger()
    {

    }
}
