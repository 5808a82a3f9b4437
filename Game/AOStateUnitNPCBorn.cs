/*
 * Runs an NPC's spawn. StateStart plays the born animation, stores its length in the controller's
 * runtime parameter BornLength and raises LET_BORN_START. Each StateProcess keeps rotation at zero
 * and the animation speed in step with the attribute speed rate until the state's run time reaches
 * that length. StateEnd restores culling and the configured rotation speed, then raises
 * LET_BORN_END.
 */
using UnityEngine;


/// <summary>
/// Spawn state: plays the born animation with rotation locked, then moves to the deploy wait
/// (AO_STATE_DEAD_UNIT_TYPEID) when it ends.
/// </summary>
public class AOStateUnitNPCBorn : AOStateUnitBase
{
    public override void Init()
    {
        base.Init();

        mb_iStateType = GameControllerHelper.AO_STATE_NPC_BORN_UNIT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        if (null == vStateController || null == mb_vActiveObject)
        {
            return;
        }

        base.StateStart(vStateController, fCurrentTime, fDeltaTime);


        // Rotation is zeroed so the NPC keeps its facing while being born; StateEnd restores
        // mb_fConfig_RotSpeed.
        mb_vActiveObject.mb_vTransControl.RotateSpeed = Fix64.Zero;


        ShadingModel.AnimationType eAnimType = ShadingModel.AnimationType.BORN;
        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);
        mb_vActiveObject.PlayAnimation(eAnimType, vStateController.GetStateUpdateSpeed(), false, true);
        // Culling stays off for the born animation and is turned back on in StateEnd.
        mb_vActiveObject.SetAnimationCull(false);

        float fAnimLength = mb_vActiveObject.GetAnimationLength(eAnimType);
        // StateProcess reads this value back by the same key to decide when to finish.
        vStateController.SetRunTimeParameter("BornLength", (Fix64)fAnimLength);

        LogicEventManager.Instance.TriggerLogicEvent(LogicEventManager.LogicEventType.LET_BORN_START, mb_vActiveObject);
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        if (null == vStateController || null == mb_vActiveObject)
        {
            // With nothing bound, the state reports that it can finish rather than holding.
            return StateProcessResult.PROCESS_CANFINISH;
        }

        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        mb_vActiveObject.mb_vTransControl.RotateSpeed = Fix64.Zero;


        ShadingModel.AnimationType eAnimType = ShadingModel.AnimationType.BORN;
        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);
        mb_vActiveObject.PlayAnimation(eAnimType, vStateController.GetStateUpdateSpeed(), false, false);

        Fix64 fBornLength = vStateController.GetRunTimeParameter("BornLength");

        // Example: with BornLength 1.5, a run time of 1.4 holds, and 1.5 or more sets the next
        // state and finishes.
        if (fStateProcessTime >= fBornLength)
        {
            vStateController.SetNextState(GameControllerHelper.AO_STATE_DEAD_UNIT_TYPEID);

            return StateProcessResult.PROCESS_FINISH;
        }

        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);

        mb_vActiveObject.SetAnimationCull(true);
        mb_vActiveObject.mb_vTransControl.RotateSpeed = mb_vActiveObject.mb_fConfig_RotSpeed;


        LogicEventManager.Instance.TriggerLogicEvent(LogicEventManager.LogicEventType.LET_BORN_END, mb_vActiveObject);
    }

}
