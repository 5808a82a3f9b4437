/*
 * Base for bullets that hit targets through configured collision shapes. Init sets targeting
 * defaults and creates the two hit-ID lists. InitLogicData then loads the bullet type's config row
 * into shape maps, a collision function map, audio and gfx names, and move path flags. Each logic
 * tick runs the penetrate pass over the move shapes until the penetrate limit is reached, and
 * Explosive swaps the moving gfx for an explosion gfx and runs the explosive shapes once. The
 * configured shapes are shared objects: every test lifts them by the bullet's current height and
 * lowers them back afterwards. Subclasses provide the TransControl and the movement.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletBase : LogicUnitObjectBase
{
    //-------------------------------------------------------
    // config property:
    public int mb_iBulletTypeID;
    public TransControlBase mb_vTransControl;
    public uint mb_uiOwnerID;

    /// <summary>
    /// Keys are collision function IDs into mb_vConfig_CollisionFuncMap; each value lists the
    /// shapes tested while the bullet flies.
    /// </summary>
    public Dictionary<int, List<ToolKitShapeBase>> mb_vConfig_MoveCollisionShapeMap;
    /// <summary>
    /// Same layout as the move map, used once when the bullet explodes.
    /// </summary>
    public Dictionary<int, List<ToolKitShapeBase>> mb_vConfig_ExplosiveCollisionShapeMap;
    protected Dictionary<int, SkillHelper.CollisionFunc> mb_vConfig_CollisionFuncMap;
    protected string mb_vConfig_MoveAudioName;
    protected string mb_vConfig_MoveGfxResName;
    protected string mb_vConfig_ExplosiveResName;
    /// <summary>
    /// Integers parsed from a '|' separated config string: entry 0 equal to 1 turns on terrain
    /// sticking, and entry 1 gives the stick height.
    /// </summary>
    protected List<int> mb_aiConfig_MovePathControl;

    public bool mb_bConfig_Rotate;
    //-------------------------------------------------------

    public int mb_iTargetType;
    public uint mb_uiTargetID;
    public Vector3d mb_vTargetLocation;
    public Fix64 mb_fLifeTime;
    public Fix64 mb_fStartTime;
    /// <summary>
    /// Zero or less turns the penetrate pass off; otherwise the pass stops once mb_iPenetrateCount
    /// reaches this value.
    /// </summary>
    public int mb_iPenetrateMaxCount;
    /// <summary>
    /// Grows by the number of targets picked in each penetrate pass and is reset by CleanBullet.
    /// </summary>
    public int mb_iPenetrateCount;
    public bool mb_bExplosive;

    public Fix64 mb_fMoveSpeed;

    /// <summary>
    /// Registration ID of the moving gfx with the gfx manager; 0 means none is registered.
    /// </summary>
    protected int mb_iMoveGfxID;
    protected ToolKitBaseAudio mb_vAudio;

    /// <summary>
    /// Passed with every move-shape lock query; CleanBullet empties it.
    /// </summary>
    protected List<uint> mb_vPenetrateCollisionTargetIDList;
    protected List<uint> mb_vExplosiveCollisionTargetIDList;

    public int mb_iDamage;

    public override void Init()
    {
        mb_iLogicObjectType = (int)LogicObjectDefine.LogicObjectType.LOT_BULLET;

        // Default targeting flies forward with no target actor.
        mb_iTargetType = (int)BulletDefine.BULLET_TARGET_TYPE.BTT_FORWARD;
        mb_uiTargetID = GameControllerHelper.INVALID_ACTOR_ID;
        mb_vTargetLocation = Vector3d.zero;
        mb_fLifeTime = Fix64.Zero;
        mb_fStartTime = Fix64.Zero;
        mb_iPenetrateMaxCount = 0;
        mb_iPenetrateCount = 0;
        mb_fMoveSpeed = Fix64.Zero;
        mb_iMoveGfxID = 0;
        mb_iDamage = 0;
        mb_vAudio = null;
        mb_bExplosive = false;
        mb_bConfig_Rotate = false;
        mb_vPenetrateCollisionTargetIDList = new List<uint>();
        mb_vExplosiveCollisionTargetIDList = new List<uint>();
    }

    public override void Reuse()
    {
        base.Reuse();
    }

    /// <summary>
    /// Resets targeting and hit state only; config data, speed, lifetime and damage stay as set.
    /// </summary>
    public void CleanBullet()
    {
        mb_iTargetType = (int)BulletDefine.BULLET_TARGET_TYPE.BTT_FORWARD;
        mb_uiTargetID = GameControllerHelper.INVALID_ACTOR_ID;
        mb_iPenetrateCount = 0;
        mb_bExplosive = false;
        // Both calls clear the same two lists.
        CleanPreTargetList();
        CleanTargetList();
    }

    public void CleanPreTargetList()
    {
        mb_vPenetrateCollisionTargetIDList.Clear();
        mb_vExplosiveCollisionTargetIDList.Clear();
    }
    public void CleanTargetList()
    {
        mb_vPenetrateCollisionTargetIDList.Clear();
        mb_vExplosiveCollisionTargetIDList.Clear();
    }

    public virtual void InitLogicData()
    {
        ConfigBulletList.DataEntry vConfigBulletData = ToolKitBaseDBManager.Instance.ConfigInfoBulletList.GetEntryPtr(mb_iBulletTypeID);
        if (null == vConfigBulletData)
        {
            // A missing config row leaves every config field as it was, so the maps stay null on
            // first use.
            return;
        }

        // init shap...
        mb_vConfig_MoveCollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(vConfigBulletData.mb_vMoveCollision);
        mb_vConfig_ExplosiveCollisionShapeMap = SkillHelper.ParseCollisionShapeDescript(vConfigBulletData.mb_vExplosiveCollision);
        mb_vConfig_CollisionFuncMap = SkillHelper.ParseCollisionFuncDescript(vConfigBulletData.mb_vCollisionFunc);

        mb_vConfig_MoveAudioName = vConfigBulletData.mb_vMoveAudioName;
        mb_vConfig_MoveGfxResName = vConfigBulletData.mb_vMoveGfxResName;
        mb_vConfig_ExplosiveResName = vConfigBulletData.mb_vExplosiveGfxResName;

        mb_aiConfig_MovePathControl = new List<int>();
        // Every entry must parse as an int; "1|50" gives entries 1 and 50 and turns on terrain
        // sticking.
        string[] vMovePathControl = vConfigBulletData.mb_vMovePathControl.Split('|');
        foreach (string vData in vMovePathControl)
        {
            mb_aiConfig_MovePathControl.Add(int.Parse(vData));
        }

        if (mb_aiConfig_MovePathControl[0] == 1)
        {
            mb_vTransControl.mb_bStickOnTerrain = true;
        }

        // Terrain sticking may already be on from the TransControl, in which case entry 1 is read
        // as well, so the string then needs two entries.
        if (mb_vTransControl.mb_bStickOnTerrain)
        {
            mb_vTransControl.mb_fStickOnTerrainDeltaHeight = Fix64.Create(mb_aiConfig_MovePathControl[1], 100);
        }
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        base.UpdateLogic(fCurrentTime);

        // Collisions are checked after the base update for this tick.
        _processPenetrateFunc(fCurrentTime);
    }

    public virtual void PlayBulletSound()
    {
        // "xx" marks a bullet with no move sound; PlayBulletSound and StopBulletSound both skip
        // it.
        if (mb_vConfig_MoveAudioName != "xx")
        {
            mb_vAudio = ToolKitBaseAudioManager.Instance.CreateEffectAudio(mb_vConfig_MoveAudioName);
            if (mb_vAudio != null)
            {
                mb_vAudio.Play(ToolKitBaseTimeManager.Instance.GetSystemTime());
            }
        }
    }

    public virtual void StopBulletSound()
    {
        if (mb_vConfig_MoveAudioName != "xx")
        {
            if (mb_vAudio != null)
            {
                mb_vAudio.Stop();
            }
        }
    }

    public override void CreateShadingData()
    {
        float fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();

        ShadingGfxManager vGfxManager = ShadingGfxManager.Instance;
        if (null == vGfxManager)
        {
            return;
        }

        // The gfx is parented to the bullet with an identity local transform so it follows the
        // bullet. Any failed step returns early and leaves mb_iMoveGfxID at 0.
        GameObject vGfxObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, mb_vConfig_MoveGfxResName, null) as GameObject;
        if (null == vGfxObject)
        {
            return;
        }
        ShadingGfx vGfx = vGfxObject.GetComponent<ShadingGfx>();
        if (null == vGfx)
        {
            return;
        }
        vGfx.Init();
        vGfx.transform.parent = transform;
        vGfx.transform.localPosition = Vector3.zero;
        vGfx.transform.localRotation = Quaternion.identity;
        vGfx.transform.localScale = Vector3.one;
        vGfx.mb_eAttachedGfxMode = ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE;
        vGfx.Active(fCurrentTime);

        // registe to shading gfx manager.
        mb_iMoveGfxID = vGfxManager.RegisterActiveGfx(vGfx, false);
    }

    public override void DestoryShadingData()
    {
        // Nothing is registered when the ID is 0, so there is nothing to remove.
        if (mb_iMoveGfxID == 0)
        {
            return;
        }

        ShadingGfxManager vGfxManager = ShadingGfxManager.Instance;
        if (null == vGfxManager)
        {
            return;
        }

        vGfxManager.UnRegisterActiveGfx(mb_iMoveGfxID);
        mb_iMoveGfxID = 0;
    }

    public void Explosive(Fix64 fCurrentTime)
    {
        ShadingGfxManager vGfxManager = ShadingGfxManager.Instance;
        if (null == vGfxManager)
        {
            return;
        }

        // The moving gfx is dropped and the bullet marked exploded before any explosion effect
        // runs.
        vGfxManager.UnRegisterActiveGfx(mb_iMoveGfxID);
        mb_iMoveGfxID = 0;

        mb_bExplosive = true;

        // active explosive gfx
        if (mb_vConfig_ExplosiveResName != GameControllerHelper.INVALID_STRING)
        {
            GameObject vGfxObject = ToolKitBasePrefabPoolManager.Instance.Alloc(ToolKitBasePrefabPoolManager.PrefabType.PT_GFX, mb_vConfig_ExplosiveResName, null) as GameObject;
            if (null == vGfxObject)
            {
                _processExplosiveFunc(fCurrentTime);
                return;
            }
            ShadingGfx vGfx = vGfxObject.GetComponent<ShadingGfx>();
            if (null == vGfx)
            {
                _processExplosiveFunc(fCurrentTime);
                return;
            }
            vGfx.Init();
            vGfx.transform.parent = WorldManager.Instance.mb_vGFXNode.transform;
            vGfx.transform.localPosition = transform.position;
            vGfx.transform.localRotation = Quaternion.identity;
            vGfx.transform.localScale = Vector3.one;
            vGfx.mb_eAttachedGfxMode = ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE;
            vGfx.Active((float)fCurrentTime);

            // registe to shading gfx manager.
            vGfxManager.RegisterActiveGfx(vGfx, true, (float)fCurrentTime + 3f);
        }

        // Do Skill...
        _processExplosiveFunc(fCurrentTime);
    }

    // func logic...
    protected void _processPenetrateFunc(Fix64 fCurrentTime)
    {
        // The pass is skipped when penetration is off, there are no move shapes, or the limit is
        // already reached.
        if (mb_iPenetrateMaxCount <= 0)
        {
            return;
        }

        if (mb_vConfig_MoveCollisionShapeMap.Count <= 0)
        {
            return;
        }

        if(mb_iPenetrateCount >= mb_iPenetrateMaxCount)
        {
            return;
        }

        // Both work lists are borrowed from the cache manager and returned at the end of the
        // method.
        List<uint> vFirterList = ToolKitBaseCacheManager.Instance.AllocUintList();
        List<uint> vLockList = ToolKitBaseCacheManager.Instance.AllocUintList();

        foreach (KeyValuePair<int, List<ToolKitShapeBase>> vData in mb_vConfig_MoveCollisionShapeMap)
        {
            int iSkillCollisionFuncID = vData.Key;
            List<ToolKitShapeBase> vShapeList = vData.Value;

            vFirterList.Clear();

            int iCollisionShapeCount = vShapeList.Count;
            for (int i = 0; i < iCollisionShapeCount; i++)
            {
                ToolKitShapeBase vShapeBase = vShapeList[i];

                // The shape is lifted by the bullet's current height only for the query and
                // lowered again below, so the shared config shape keeps its value.
                vShapeBase.vHeight.y += mb_vTransControl.CurrentLocation.y;

                vLockList.Clear();

                // 根据碰撞体得到碰撞到的对象列表...
                SkillHelper.LockTargetInCollisionShape(vLockList,mb_vPenetrateCollisionTargetIDList, vShapeBase, this);

                int iLockTargetCount = vLockList.Count;
                for (int j = 0; j < iLockTargetCount; j++)
                {
                    uint uiLockTargetID = vLockList[j];

                    // mb_iPenetrateCount changes only after targets are picked, so within one
                    // function ID this test gives the same result for every locked target.
                    if (mb_iPenetrateCount < mb_iPenetrateMaxCount)
                    {
                        vFirterList.Add(uiLockTargetID);
                    }
                }

                vShapeBase.vHeight.y -= mb_vTransControl.CurrentLocation.y;
            }

            // A function ID missing from the map makes the dictionary indexer throw, while a null
            // entry skips that ID.
            SkillHelper.CollisionFunc vSkillCollisionFunc = mb_vConfig_CollisionFuncMap[iSkillCollisionFuncID];
            if (null == vSkillCollisionFunc)
            {
                continue;
            }

            GameControllerHelper.FilterActiveObjectList(this, vFirterList, vSkillCollisionFunc.m_iFilterID);

            // Candidates are filtered by the function's filter ID, then up to m_iMaxCount of them
            // are picked at random.
            List<uint> vRealTarget = ToolKitBaseHelper.PickRandomInList(vFirterList, vSkillCollisionFunc.m_iMaxCount);
            
            int iEffectCount = vSkillCollisionFunc.m_vEffectList.Count;
            int iTarget = vRealTarget.Count;
            // With a limit of 3 and a count of 2, picking 2 targets raises the count to 4, and the
            // next tick returns early.
            mb_iPenetrateCount += iTarget;
            if (iTarget > 0)
            {
                // Each effect descriptor is applied to all picked targets, with no clip shapes for
                // penetration hits.
                for (int i = 0; i < iEffectCount; i++)
                {
                    string[] vEffectDescript = vSkillCollisionFunc.m_vEffectList[i];
                    
                    SkillHelper.DoEffectOnTargets(vRealTarget, vEffectDescript, this, null);
                }
            }
        }

        ToolKitBaseCacheManager.Instance.DeallocUintList(vFirterList);
        ToolKitBaseCacheManager.Instance.DeallocUintList(vLockList);
    }

    protected void _processExplosiveFunc(Fix64 fCurrentTime)
    {
        if (mb_vConfig_ExplosiveCollisionShapeMap.Count <= 0)
        {
            return;
        }

        List<uint> vFirterList = ToolKitBaseCacheManager.Instance.AllocUintList();
        List<uint> vLockList = ToolKitBaseCacheManager.Instance.AllocUintList();

        foreach (KeyValuePair<int, List<ToolKitShapeBase>> vData in mb_vConfig_ExplosiveCollisionShapeMap)
        {
            int iSkillCollisionFuncID = vData.Key;
            List<ToolKitShapeBase> vShapeList = vData.Value;

            vFirterList.Clear();

            // Targets from every shape in the list are gathered into one candidate list before
            // filtering.
            foreach (ToolKitShapeBase vShapeBase in vShapeList)
            {
                vShapeBase.vHeight.y += mb_vTransControl.CurrentLocation.y;

                vLockList.Clear();

                // 根据碰撞体得到碰撞到的对象列表...
                SkillHelper.LockTargetInCollisionShape(vLockList, mb_vExplosiveCollisionTargetIDList, vShapeBase, this);

                foreach (uint uiLockTargetID in vLockList)
                {
                    vFirterList.Add(uiLockTargetID);
                }

                vShapeBase.vHeight.y -= mb_vTransControl.CurrentLocation.y;
            }

            SkillHelper.CollisionFunc vSkillCollisionFunc = mb_vConfig_CollisionFuncMap[iSkillCollisionFuncID];
            if (null == vSkillCollisionFunc)
            {
                continue;
            }

            GameControllerHelper.FilterActiveObjectList(this, vFirterList, vSkillCollisionFunc.m_iFilterID);

            List<uint> vRealTarget = ToolKitBaseHelper.PickRandomInList(vFirterList, vSkillCollisionFunc.m_iMaxCount);
            // Clip shapes computed from the explosion shapes are passed to every effect. Unlike
            // the penetrate pass, effects run here even when no target was picked.
            List<ToolKitShapeBase> vClipShapeList = SkillHelper.ComputeCollisionShape(this, vShapeList);

            foreach (string[] vEffectDescript in vSkillCollisionFunc.m_vEffectList)
            {
                SkillHelper.DoEffectOnTargets(vRealTarget, vEffectDescript, this, vClipShapeList);
            }
        }

        ToolKitBaseCacheManager.Instance.DeallocUintList(vFirterList);
        ToolKitBaseCacheManager.Instance.DeallocUintList(vLockList);
    }

    //-------------------Other Function----------------------
    public bool LockInShape(ToolKitShapeBase vShapeBase)
    {
        // Tests the given circle or rect against each move shape placed at the bullet, using
        // cached clones so the config shapes change only by the temporary height lift. Shapes of
        // any other type leave the result false.
        bool bResult = false;
        foreach (KeyValuePair<int, List<ToolKitShapeBase>> vData in mb_vConfig_MoveCollisionShapeMap)
        {
            List<ToolKitShapeBase> vShapeList = vData.Value;
            foreach (ToolKitShapeBase vLogicShapeBase in vShapeList)
            {
                vLogicShapeBase.vHeight.y += mb_vTransControl.CurrentLocation.y;

                switch (vLogicShapeBase._eShapeType)
                {
                    case ShapeType.ST_CIRCLE:
                        {
                            ToolKitShapeCircle vLogicShapeCircle = vLogicShapeBase as ToolKitShapeCircle;

                            ToolKitShapeCircle vTempShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_CIRCLE) as ToolKitShapeCircle;
                            vLogicShapeCircle.Clone(vTempShape);
                            // The clone's center is moved to a location computed from the config
                            // center for this bullet.
                            vTempShape.vCenter = SkillHelper.ComputeLocationLogicObject(this, vLogicShapeCircle.vCenter);

                            if (vShapeBase._eShapeType == ShapeType.ST_CIRCLE)
                            {
                                bResult = ToolKitBaseMath.TestShapeCollision(vTempShape, vShapeBase as ToolKitShapeCircle);
                            }
                            else if (vShapeBase._eShapeType == ShapeType.ST_RECT)
                            {
                                bResult = ToolKitBaseMath.TestShapeCollision(vShapeBase as ToolKitShapeRect, vTempShape);
                            }

                            ToolKitBaseCacheManager.Instance.DeallocShape(vTempShape);
                        }
                        break;
                    case ShapeType.ST_RECT:
                        {
                            ToolKitShapeRect vLogicShapeRect = vLogicShapeBase as ToolKitShapeRect;

                            ToolKitShapeRect vTempShape = ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_RECT) as ToolKitShapeRect;
                            vLogicShapeRect.Clone(vTempShape);
                            vTempShape.vBase = SkillHelper.ComputeLocationLogicObject(this, vTempShape.vBase);
                            // The rect's axis is Forward turned by the shape's own Y rotation, so
                            // the rect turns with the bullet.
                            vTempShape.vAxis = Vector3d.RotateWithY(Forward, vTempShape.fRotWithY);
                            vTempShape.vAxis.Normalize();

                            if (vShapeBase._eShapeType == ShapeType.ST_CIRCLE)
                            {
                                bResult = ToolKitBaseMath.TestShapeCollision(vTempShape, vShapeBase as ToolKitShapeCircle);
                            }
                            else if (vShapeBase._eShapeType == ShapeType.ST_RECT)
                            {
                                bResult = ToolKitBaseMath.TestShapeCollision(vTempShape, vShapeBase as ToolKitShapeRect);
                            }

                            ToolKitBaseCacheManager.Instance.DeallocShape(vTempShape);
                        }
                        break;
                }

                vLogicShapeBase.vHeight.y -= mb_vTransControl.CurrentLocation.y;

                // Stops at the first overlap within a shape list; the outer loop then stops too,
                // so a found hit is never reset.
                if (bResult)
                {
                    break;
                }
            }
            if (bResult)
            {
                break;
            }
        }
        return bResult;
    }
}
