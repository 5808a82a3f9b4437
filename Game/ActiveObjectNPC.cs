/*
 * An NPC active object that, on each logic tick, advances its state controller and, while alive,
 * moves and runs the head of its pending skill queue. Reuse restarts the state controller and
 * clears per-life fields. InitLogicData then binds an AI controller from the char type's config
 * row. MoveToDefaultLocation steers the NPC through the other side's scene points, remembering
 * chosen points so a reached one is not picked again. For tower buildings, RefreshBuilding places
 * four footprint and attack points, registers usable attack points with the battle manager, and
 * retags the A* graph under the footprint, restoring the saved tag on disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveObjectNPC : ActiveObjectBase
{
    [System.NonSerialized]
    public AIControllerNPC mb_vAIController;
    [System.NonSerialized]
    public int mb_iOwnerSkillTypeID;
    [System.NonSerialized]
    public Fix64 mb_fLifeTime = Fix64.Zero;
    [System.NonSerialized]
    public Fix64 mb_fDeployTime = Fix64.Zero;
    [System.NonSerialized]
    public bool mb_bAutoDestory;

    [System.NonSerialized]
    Dictionary<Vector3d, bool> mb_vTargetLocation = new Dictionary<Vector3d, bool>();
    [System.NonSerialized]
    int mb_iSaveTag;

    [System.NonSerialized]
    public UnityEngine.Vector3[] mb_vShapePoints = new UnityEngine.Vector3[4];
    [System.NonSerialized]
    public UnityEngine.Vector3[] mb_vAttackPoints = new UnityEngine.Vector3[4];

    public override Fix64 CurrentWeight
    {
        get
        {
            // During the born state the weight is ten times the base value, e.g. base 5 gives 50.
            if(GameControllerHelper.NPCBornState(this))
            {
                return base.CurrentWeight * 10;
            }
            else
            {
                return base.CurrentWeight;
            }
        }
    }

    // Use this for initialization
    public override void Init()
    {
        base.Init();

        mb_iLogicObjectType = (int)LogicObjectDefine.LogicObjectType.LOT_ACTIVE_NPC;        
    }

    public override void Reuse()
    {
        base.Reuse();

        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        mb_vStateController = GetComponent<AOStateControllerNPC>();
        if (null == mb_vStateController)
        {
            ToolKitBaseDebugManager.LogError("Can't Find GameNPC StateController");
        }
        // The controller is initialised and then started at the current process time before the
        // per-life fields below are reset.
        mb_vStateController.InitStateController();
        mb_vStateController.StartController(fCurrentTime);

        // InitLogicData assigns this again only when the char type config has a positive AI func
        // ID.
        mb_vAIController = null;
        mb_iOwnerSkillTypeID = 0;
        mb_fLifeTime = Fix64.Zero;
        mb_fDeployTime = Fix64.Zero;
        mb_bAutoDestory = false;
        mb_vTargetLocation.Clear();
        mb_iSaveTag = 0;
    }

    public override void InitLogicData()
    {
        base.InitLogicData();

        ConfigCharType.DataEntry vConfigCharType = ToolKitBaseDBManager.Instance.ConfigInfoCharType.GetEntryPtr(mb_iCharType);
        if (null == vConfigCharType)
        {
            ToolKitBaseDebugManager.LogError("Can't Find CharType CSV Data:" + mb_iCharType);
            return;
        }

        // A zero or negative ID leaves mb_vAIController null, so the NPC has no AI controller.
        int iAIFuncID = vConfigCharType.mb_iAIFuncID;
        if (iAIFuncID > 0)
        {
            // The as-cast yields null when the found controller is not an AIControllerNPC, which
            // lands in the error log below.
            mb_vAIController = AIControllerFactory.Instance.FindAIController(iAIFuncID) as AIControllerNPC;
            if (null == mb_vAIController)
            {
                ToolKitBaseDebugManager.LogError("Can't Find NPC AI Func " + iAIFuncID);
            }
        }
    }

    public override void CreateShadingData()
    {
        base.CreateShadingData();

        //屏蔽掉RimLight
        mb_vShadingData.DisableRimLgiht();
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        base.UpdateLogic(fCurrentTime);

        // The state controller keeps updating after death; only movement and skill handling stop.
        mb_vStateController.UpdateController(fCurrentTime);

        if (mb_bIsDead)
        {
            return;
        }

        mb_vTransControl.UpdateMovement();

        _updatePendingSkillList(fCurrentTime);
    }

    public override bool ExecuteSkill(ActiveObjectBase.PendingSkillEntry vSkillEntry)
    {
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        mb_vCurrentExecuteSkillEntry = vSkillEntry;        
        // The state is switched to the skill before its execution time is recorded, so AI logic
        // reading the parameter sees it together with the new state.
        mb_vStateController.FixCurrentState(vSkillEntry._iSkillTypeID, fCurrentTime);

        // The time is stored only for skills this NPC owns, under a key per slot; a skill at index
        // 2 writes "AI-SkillExecuteTime_2".
        int iIndex = GetSkillIndexBySkillTypeID(vSkillEntry._iSkillTypeID);
        if(iIndex >= 0)
        {
            string vKey = "AI-SkillExecuteTime_" + iIndex;
            mb_vStateController.SetRunTimeParameter(vKey, fCurrentTime);
        }

        return true;
    }

    public void RegisterNPCGUI()
    {
        // Objects on the local player's logic side get a friendly blood bar, all others an enemy
        // one.
        bool bSelfGroup = (mb_lGroupID == BattleManager.Instance.LogicSide);

        if (bSelfGroup)
        {
            GUIManager.Instance.RegisterAOGUI(this, GUIManager.AOHeadTagType.HT_FRIEND_BLOOD);
        }
        else
        {
            GUIManager.Instance.RegisterAOGUI(this, GUIManager.AOHeadTagType.HT_ENEMY_BLOOD);
        }
    }

    // Skill Logic...
    protected void _updatePendingSkillList(Fix64 fCurrentTime)
    {
        // Only the queue head is considered per tick, and it is removed whether or not
        // CheckPendSkill succeeded, so an entry that fails the check is dropped rather than
        // retried.
        ResultDefine vCheckResult = CheckPendSkill(fCurrentTime);
        if (vCheckResult == ResultDefine.RE_SUCCESS)
        {
            ActiveObjectBase.PendingSkillEntry vData = mb_vPendingSkillList[0];
            ExecuteSkill(vData);
        }

        if (mb_vPendingSkillList.Count > 0)
        {
            mb_vPendingSkillList.RemoveAt(0);
        }
    }

    public bool CanMove()
    {
        // A configured speed of zero or below means the NPC never moves.
        return mb_fConfig_MoveSpeed > Fix64.Zero;
    }

    public void RestDefaultLocation()
    {
        mb_vTargetLocation.Clear();
    }

    public void MoveToDefaultLocation()
    {
        Vector3d vCurrentLocation = mb_vTransControl.CurrentLocation;
        // The first unreached stored point met decides the outcome: if within the stop distance it
        // is marked reached and a new point is chosen below; otherwise it stays the move target
        // and the method returns. The loop breaks right after writing to the dictionary, so
        // enumeration does not continue over the changed collection.
        foreach (KeyValuePair<Vector3d, bool> kvp in mb_vTargetLocation)
        {
            Vector3d vTempLocation = kvp.Key;
            bool bWasReach = kvp.Value;
            if (!bWasReach)
            {
                Fix64 fDistance = vCurrentLocation.FastDistance(vTempLocation);
                if (fDistance <= GameControllerHelper.PATHING_MOVEMENT_STOP_DISTANCE)
                {
                    mb_vTargetLocation[kvp.Key] = true;
                    break;
                }
                else
                {
                    mb_vTransControl.TargetLocation = vTempLocation;
                    return;
                }
            }
        }

        ConfigSceneList.DataEntry vSceneData = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(WorldManager.Instance.CurrentSceneResID);

        Fix64 fTempDistance = Fix64.MaxValue;
        Vector3d vTarget = Vector3d.zero;
        List<Protocol.ST_Vector3Int_PB> vLocationList;
        // Blue-side NPCs head for the red point list and all others for the blue list.
        if (GameControllerHelper.BlueSideGroup((int)mb_lGroupID))
        {
            vLocationList = GameControllerHelper.GetVector3IntList(vSceneData.mb_vRedPointList);
        }
        else
        {
            vLocationList = GameControllerHelper.GetVector3IntList(vSceneData.mb_vBluePointList);
        }

        // Tower crystals always take the first point of the list, without the already-chosen check
        // used for other types.
        if (mb_iConfig_ActiveObjectType == (int)ActiveObjectDefine.ActiveObjectType.AOT_TOWER_CRYSTAL)
        {
            Vector3d vTargetTowerCrystalPos = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(vLocationList[0]);
            vTarget = vTargetTowerCrystalPos;
        }
        else
        {
            // Picks the nearest point not yet stored; with distances 3 (stored), 5 and 8 the point
            // at 5 is chosen.
            for (int i = 0; i < vLocationList.Count; ++i)
            {
                Vector3d vTempLocation = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(vLocationList[i]);

                Fix64 fDistance = vCurrentLocation.FastDistance(vTempLocation);
                if (fDistance < fTempDistance)
                {
                    if (mb_vTargetLocation.ContainsKey(vTempLocation))
                    {
                        continue;
                    }

                    fTempDistance = fDistance;
                    vTarget = vTempLocation;
                }
            }
        }

        // The check is needed because the crystal branch can pick a point that is already stored.
        if (!mb_vTargetLocation.ContainsKey(vTarget))
        {
            mb_vTargetLocation.Add(vTarget, false);
        }
        mb_vTransControl.TargetLocation = vTarget;
    }

    public void RefreshBuilding(bool bEnable)
    {
        // Points are recomputed only on enable, so a later disable removes exactly the attack
        // points computed at enable time.
        if (mb_iConfig_ActiveObjectType == (int)ActiveObjectDefine.ActiveObjectType.AOT_TOWER_BUILDING)
        {
            if (bEnable)
            {
                RefreshBuildingPoints();
            }
            RefreshBuildingArea(bEnable);
        }
    }

    public void RefreshBuildingPoints()
    {
        Fix64 fBuildingSize = CurrentBuildingSize;
        // Four steps of 90 degrees around Forward give one point per side of the building.
        Fix64 fInterval = 90;
        // Corners sit 0.1 inside half the building size on both axes; a size of 4 gives offsets of
        // 1.9.
        Vector3d vShapeBase = new Vector3d(fBuildingSize * Fix64.Half - (Fix64)(0.1f), Fix64.Zero, fBuildingSize * Fix64.Half - (Fix64)(0.1f));
        // Attack points sit 5 percent beyond half the size; a size of 4 gives an offset of 2.1.
        Vector3d vAttackBase = new Vector3d(Fix64.Zero, Fix64.Zero, fBuildingSize * Fix64.Half) * (Fix64)(1.05f);
        for (int i = 0; i < mb_vShapePoints.Length; i++)
        {
            Vector3d vForward = Vector3d.RotateWithY(Forward, fInterval * i);
            vForward.Normalize();

            Vector3d vPos = Position + Vector3d.Translate(vShapeBase, vForward);
            mb_vShapePoints[i] = vPos.ToVector3();

            vPos = Position + Vector3d.Translate(vAttackBase, vForward);
            mb_vAttackPoints[i] = vPos.ToVector3();
        }
    }

    public void RefreshBuildingArea(bool bEnable)
    {
        int iTag;
        // Enabling applies the walkable tag of the building's side; disabling uses the tag saved
        // at enable time.
        if (bEnable)
        {
            if (GameControllerHelper.BlueSideGroup((int)mb_lGroupID))
            {
                iTag = GameControllerHelper.MaskToTag(GameControllerHelper.BLUE_BUILDING_WALKABLE_MASK);
            }
            else
            {
                iTag = GameControllerHelper.MaskToTag(GameControllerHelper.RED_BUILDING_WALKABLE_MASK);
            }

            int iSaveTag = 0;
            // The current tag must be saved before the graph is retagged; if none is found, the
            // method returns without touching points or the graph.
            bool bReach = GameControllerHelper.FindPositionTag(Position.ToVector3(), ref iSaveTag);
            if (!bReach)
            {
                ToolKitBaseDebugManager.LogError("Init Tag Error");
                return;
            }
            mb_iSaveTag = iSaveTag;

            // Attack points are offered only when the building itself is reachable under the
            // battle mask. Each point must also be reachable and hit a click-layer collider on a
            // ray cast from the main camera through its screen position.
            bool bCheck = GameControllerHelper.CheckPositionReach(Position.ToVector3(), BattleManager.Instance.BattleMask);
            if (bCheck)
            {
                for (int i = 0; i < mb_vAttackPoints.Length; ++i)
                {
                    bool bSelectable = GameControllerHelper.CheckPositionReach(mb_vAttackPoints[i], BattleManager.Instance.BattleMask);
                    if (!bSelectable)
                    {
                        continue;
                    }

                    RaycastHit vHit;
                    int iLayer = UnityEngine.LayerMask.GetMask(GameControllerHelper.CLICK_LAYERS);
                    Vector3 vScreenPos = Camera.main.WorldToScreenPoint(mb_vAttackPoints[i]);
                    if (!Physics.Raycast(Camera.main.ScreenPointToRay(vScreenPos), out vHit, Mathf.Infinity, iLayer))
                    {
                        continue;
                    }
                    BattleManager.Instance.AddBuildingPoint(mb_vAttackPoints[i]);
                }
            }
        }
        else
        {
            iTag = mb_iSaveTag;

            // All four attack points are removed whether or not they were added at enable time.
            for (int i = 0; i < mb_vAttackPoints.Length; ++i)
            {
                BattleManager.Instance.RemoveBuildingPoint(mb_vAttackPoints[i]);
            }
        }

        Pathfinding.GraphUpdateShape vGraphUpdateShape = new Pathfinding.GraphUpdateShape();
        vGraphUpdateShape.points = mb_vShapePoints;
        Bounds vBounds = vGraphUpdateShape.GetBounds();
        // Corners at the same height give zero-height bounds, so the height is raised to 1 for the
        // bounds to have volume.
        if (vBounds.size.y < 1.0f)
        {
            vBounds.size = new Vector3(vBounds.size.x, 1.0f, vBounds.size.z);
        }
        Pathfinding.GraphUpdateObject vUpdateObject = new Pathfinding.GraphUpdateObject(vBounds);
        vUpdateObject.modifyTag = true;
        vUpdateObject.setTag = iTag;
        // Only the tag changes; with updatePhysics off, node walkability is not recomputed from
        // colliders.
        vUpdateObject.updatePhysics = false;

        AstarPath.active.UpdateGraphs(vUpdateObject);
    }
}
