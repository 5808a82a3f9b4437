/*
 * Drives an NPC's state each tick. After the base update, it lets the AI controller refresh the
 * NPC's target and raises find or miss target events when the target ID changes. With a target, it
 * queues a skill and enters chase; with none, it chases back to the default location. Born and
 * dead states are left alone. InitStateController must find an ActiveObjectNPC on the same game
 * object before it registers any states, and _prepareStateRuntimeData hands that NPC to each state
 * unit.
 */
using UnityEngine;


public class AOStateControllerNPC : AOStateControllerBase
{
    protected ActiveObjectNPC mb_vGameNPC;


    public override void InitStateController()
    {
        base.InitStateController();

        // Idle is the fallback state type for this controller.
        mb_eDefaultStateType = GameControllerHelper.AO_STATE_IDLE_UNIT_TYPEID;

        mb_vGameNPC = gameObject.GetComponent<ActiveObjectNPC>();
        // Without the NPC component the error log is the only sign of failure, and none of the NPC
        // states below are added.
        if (null == mb_vGameNPC)
        {
            ToolKitBaseDebugManager.LogError("InitStateController Fail,Can't Find GameNPC");
            return;
        }

        _addStateToMap(GameControllerHelper.AO_STATE_IDLE_UNIT_TYPEID);
        _addStateToMap(GameControllerHelper.AO_STATE_CHASE_UNIT_TYPEID);
        _addStateToMap(GameControllerHelper.AO_STATE_DIE_UNIT_TYPEID);
        _addStateToMap(GameControllerHelper.AO_STATE_NPC_BORN_UNIT_TYPEID);
        _addStateToMap(GameControllerHelper.AO_STATE_NPC_QUICKRUNSTART_UNIT_TYPEID);
        _addStateToMap(GameControllerHelper.AO_STATE_DEAD_UNIT_TYPEID);

        // Only one skill state is registered, at the type ID one above
        // AO_NPC_STATE_SKILL_UINT_MINTYPEID.
        _addStateToMap(GameControllerHelper.AO_NPC_STATE_SKILL_UINT_MINTYPEID + 1);
    }

    public override void ReUse()
    {
        base.ReUse();

    }

    public override void UpdateController(Fix64 fCurrentTime)
    {
        base.UpdateController(fCurrentTime);


        // The death, AI and skill logic is skipped while in the born or dead state type, so those
        // states run without being overridden here.
        if (mb_eCurrentStateType == GameControllerHelper.AO_STATE_NPC_BORN_UNIT_TYPEID || mb_eCurrentStateType == GameControllerHelper.AO_STATE_DEAD_UNIT_TYPEID)
        {
            return;
        }

        // A set death flag forces the die state and ends this tick's logic.
        if (mb_vGameNPC.mb_bIsDead)
        {
            FixCurrentState(GameControllerHelper.AO_STATE_DIE_UNIT_TYPEID, fCurrentTime);
            return;
        }


        // The target is captured before the AI update so that a change made by UpdateData can be
        // detected below.
        uint uiLastTargetID = mb_vGameNPC.CurrentEnemyCharID;

        if (null != mb_vGameNPC.mb_vAIController)
        {
            mb_vGameNPC.mb_vAIController.UpdateData(mb_vGameNPC, this);
        }

        if (uiLastTargetID != mb_vGameNPC.CurrentEnemyCharID)
        {
            UpdateTargetChange(uiLastTargetID, mb_vGameNPC.CurrentEnemyCharID);
        }

        // Skill selection only runs with a valid enemy; a negative skill index or a non-positive
        // skill ID means nothing is cast this tick.
        if (GameControllerHelper.INVALID_ACTOR_ID != mb_vGameNPC.CurrentEnemyCharID)
        {

            if (GameControllerHelper.CanPendingSkill(mb_vGameNPC))
            {
                int iCanCastSkillIndex = mb_vGameNPC.mb_vAIController.FindCanCastSkillIndex(mb_vGameNPC, this);
                if (iCanCastSkillIndex >= 0)
                {
                    int iSkillID = mb_vGameNPC.GetSkillTypeIDBySkillIndex(iCanCastSkillIndex);
                    if (iSkillID > 0)
                    {
                        ConfigSkillList.DataEntry vSkillData = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(iSkillID);
                        uint uiSkillTarget = mb_vGameNPC.CurrentEnemyCharID;

                        // Self-targeted skills aim at mb_uiOwnerID instead of the enemy; if no NPC
                        // with the chosen ID is found, the target position stays at Vector3d.zero.
                        if (vSkillData.mb_iTargetType == (int)GameControllerHelper.TargetType.TARGET_SELF)
                            uiSkillTarget = mb_vGameNPC.mb_uiOwnerID;

                        Vector3d vTargetPosition = Vector3d.zero;
                        ActiveObjectNPC vTarget = NPCManager.Instance.FindGameNPC(uiSkillTarget);
                        if (vTarget != null)
                            vTargetPosition = vTarget.Position;

                        bool bPendingSucceed = mb_vGameNPC.PendingSkill(iSkillID, uiSkillTarget, vTargetPosition, GameControllerHelper.PENDING_SKILL_VALID_TIME);
                        if (bPendingSucceed)
                        {
                            // After a successful pend, the default location is reset and chase is
                            // entered, except during quick run start, which keeps running.
                            mb_vGameNPC.RestDefaultLocation();
                            if (mb_vGameNPC.mb_vStateController.mb_eCurrentStateType != GameControllerHelper.AO_STATE_NPC_QUICKRUNSTART_UNIT_TYPEID)
                            {
                                FixCurrentState(GameControllerHelper.AO_STATE_CHASE_UNIT_TYPEID, fCurrentTime);
                            }
                        }
                    }
                }
            }

        }
        else
        {
            // With no enemy, the NPC heads back to its default location in chase, but only if it
            // can move and is neither in quick run start nor in a skill state.
            if (mb_vGameNPC.CanMove() &&
                mb_vGameNPC.mb_vStateController.mb_eCurrentStateType != GameControllerHelper.AO_STATE_NPC_QUICKRUNSTART_UNIT_TYPEID &&
                !GameControllerHelper.IS_SKILL_TYPE_ID(mb_vGameNPC.mb_vStateController.mb_eCurrentStateType))
            {
                FixCurrentState(GameControllerHelper.AO_STATE_CHASE_UNIT_TYPEID, fCurrentTime);
                mb_vGameNPC.MoveToDefaultLocation();
            }
        }


    }

    protected override void _prepareStateRuntimeData(StateUnitBase vState)
    {
        // States not derived from AOStateUnitBase are logged and get no active object bound.
        AOStateUnitBase vAOStateUnitBase = vState as AOStateUnitBase;
        if (null == vAOStateUnitBase)
        {
            ToolKitBaseDebugManager.LogError("Can't Prepare State RunTime");
            return;
        }


        vAOStateUnitBase.SetActiveObject(mb_vGameNPC);

    }

    private void UpdateTargetChange(uint uiLastTarget, uint uiCurrentTarget)
    {
        // Only transitions into or out of INVALID_ACTOR_ID raise events: INVALID to 7 raises
        // LET_FIND_TARGET, 7 to INVALID raises LET_MISS_TARGET, and 7 to 9 raises nothing.
        if (uiLastTarget == GameControllerHelper.INVALID_ACTOR_ID && uiCurrentTarget != GameControllerHelper.INVALID_ACTOR_ID)
        {
            LogicEventManager.Instance.TriggerLogicEvent(LogicEventManager.LogicEventType.LET_FIND_TARGET, mb_vGameNPC);
        }
        else if (uiLastTarget != GameControllerHelper.INVALID_ACTOR_ID && uiCurrentTarget == GameControllerHelper.INVALID_ACTOR_ID)
        {
            LogicEventManager.Instance.TriggerLogicEvent(LogicEventManager.LogicEventType.LET_MISS_TARGET, mb_vGameNPC);
        }
    }


}
