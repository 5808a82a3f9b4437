/*
 * Skill state that moves the caster toward the enemy it had when the skill started, up to a
 * distance set in the skill config. StateStart reads the skill entry by the state type and takes
 * the move limit from the second part of its prototype string. It scales move speed by
 * SKILL_MOVE_TARGET_RATE and records the target and start position. Each StateProcess reapplies
 * speeds and animation and steers toward the target. It finishes once within stop distance of the
 * target's edge or once the distance from the start reaches the limit; if the target is gone, the
 * caster heads to its default location.
 */
using UnityEngine;
using System;


public class SkillMoveTarget : SkillBase
{
    uint mb_iSkillTarget = 0;
    Vector3d mb_vStartPosition;
    Fix64 mb_fMoveDistance;


    public override void Init()
    {
        base.Init();
        // Enum.Parse throws if the configured animation name is not an AnimationType member.
        mb_eConfig_SkillAnimType = (ShadingModel.AnimationType)Enum.Parse(typeof(ShadingModel.AnimationType), mb_vConfig_SkillAnimName);
    }


    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        base.StateStart(vStateController, fCurrentTime, fDeltaTime);

        Fix64 fStateSpeedFactor = vStateController.GetStateUpdateSpeed();

        ConfigSkillList.DataEntry vSkillData = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(mb_iStateType);
        if (null == vSkillData)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Skill CSV Data:" + mb_iStateType);
            return;
        }

        // Example: a prototype of "A|3.5" splits into two parts and gives a move distance of 3.5;
        // any other part count logs and returns before speeds, animation, target and start
        // position are set.
        string[] vProtoTypeVector = vSkillData.mb_vProtoType.Split('|');
        if (2 != vProtoTypeVector.Length)
        {
            ToolKitBaseDebugManager.LogError("Skill Auto Rotate ProtoType Error :" + mb_iStateType);
            return;
        }

        mb_fMoveDistance = Fix64.Parse(vProtoTypeVector[1]);
        

        mb_vActiveObject.mb_vTransControl.MoveSpeed = GameControllerHelper.SKILL_MOVE_TARGET_RATE * fStateSpeedFactor * GameControllerHelper.GetAttriButeSpeed(mb_vActiveObject);
        mb_vActiveObject.mb_vTransControl.RotateSpeed = fStateSpeedFactor * mb_vActiveObject.mb_fConfig_RotSpeed;

        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);

        mb_vActiveObject.PlayAnimation(mb_eConfig_SkillAnimType, vStateController.GetStateUpdateSpeed(), false, true);


        // The target is fixed at start, so later enemy changes do not redirect this skill.
        mb_iSkillTarget = mb_vActiveObject.CurrentEnemyCharID;
        mb_vStartPosition = mb_vActiveObject.Position;

    }


    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        Fix64 fStateSpeedFactor = vStateController.GetStateUpdateSpeed();
        mb_vActiveObject.mb_vTransControl.MoveSpeed = GameControllerHelper.SKILL_MOVE_TARGET_RATE * fStateSpeedFactor * GameControllerHelper.GetAttriButeSpeed(mb_vActiveObject);
        mb_vActiveObject.mb_vTransControl.RotateSpeed = fStateSpeedFactor * mb_vActiveObject.mb_fConfig_RotSpeed;

        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);

        mb_vActiveObject.PlayAnimation(mb_eConfig_SkillAnimType, vStateController.GetStateUpdateSpeed(), true, false);


        Fix64 fDisWithoutRadius = Fix64.Zero;

        ActiveObjectBase vTarget = NPCManager.Instance.FindGameNPC(mb_iSkillTarget);
        if (null != vTarget)
        {
            fDisWithoutRadius = mb_vActiveObject.Position.FastDistance(vTarget.Position);
            // Distance is measured to the target's edge by subtracting its radius: 10 to the
            // centre with radius 1 gives 9, and the caster keeps moving while this is above
            // PATHING_MOVEMENT_STOP_DISTANCE.
            fDisWithoutRadius -= vTarget.CurrentRadius;
            if (fDisWithoutRadius > GameControllerHelper.PATHING_MOVEMENT_STOP_DISTANCE)
            {
                mb_vActiveObject.mb_vTransControl.TargetLocation = vTarget.Position;
            }
            else
            {
                return StateProcessResult.PROCESS_FINISH;
            }

        }
        else
        {
            ActiveObjectNPC vAONPC = mb_vActiveObject as ActiveObjectNPC;
            vAONPC.MoveToDefaultLocation();
        }

        // The variable is reused for the distance travelled from the start, measured with Distance
        // rather than FastDistance.
        fDisWithoutRadius = mb_vActiveObject.Position.Distance(mb_vStartPosition);

        if (fDisWithoutRadius >= mb_fMoveDistance)
        {
            return StateProcessResult.PROCESS_FINISH;
        }


        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);
    }
}
