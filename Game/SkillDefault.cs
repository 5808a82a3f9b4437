/*
 * Plays one skill animation for the configured skill length. Init parses the config animation name
 * to an AnimationType, and StateStart zeroes move and rotate speed and starts the animation at the
 * attribute-scaled state speed. StateProcess repeats the speed update each frame and finishes once
 * mb_fConfig_SkillLength is reached, and StateEnd clears the move path and restores the rotate
 * speed.
 */
using System;
using UnityEngine;
public class SkillDefault : SkillBase {
    public SkillDefault()
        : base() {
    }

    public override void Init() {
        base.Init();
        // Enum.Parse is case-sensitive and throws if the config name is not an AnimationType
        // member.
        mb_eConfig_SkillAnimType = (ShadingModel.AnimationType)System.Enum.Parse(typeof(ShadingModel.AnimationType), mb_vConfig_SkillAnimName);
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime) {
        base.StateStart(vStateController, fCurrentTime, fDeltaTime);
        mb_vActiveObject.mb_vTransControl.MoveSpeed = Fix64.Zero;
		mb_vActiveObject.mb_vTransControl.RotateSpeed = Fix64.Zero;
        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);
        mb_vActiveObject.PlayAnimation(mb_eConfig_SkillAnimType, vStateController.GetStateUpdateSpeed(), false, true);
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime) {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);
        // Move speed is zeroed every frame, while rotation is only stopped at start and restored
        // in StateEnd.
        mb_vActiveObject.mb_vTransControl.MoveSpeed = Fix64.Zero;
        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);
        mb_vActiveObject.PlayAnimation(mb_eConfig_SkillAnimType, vStateController.GetStateUpdateSpeed(), false, false);

        // 技能时间到了，可以结束了
        if (fStateProcessTime >= mb_fConfig_SkillLength) {
            return StateProcessResult.PROCESS_FINISH;
        }

        // 继续执行这个技能状态
        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime) {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);
        mb_vActiveObject.mb_vTransControl.ClearMovePath();
		mb_vActiveObject.mb_vTransControl.RotateSpeed = mb_vActiveObject.mb_fConfig_RotSpeed;
    }
}
