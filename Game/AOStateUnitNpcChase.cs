/*
 * Chase state. StateStart and every StateProcess apply the attribute speed rate, scale move and
 * rotate speeds by the controller's update speed, and loop the move animation. Once per entry,
 * after QUICK_CHASE_TRIGGER_TIME, it switches to quick run start if a LET_QUICK_RUN event exists
 * for the character type; otherwise it marks the check as done in a runtime flag. StateProcess
 * always lets the controller finish it.
 */
using UnityEngine;


public class AOStateUnitNPCChase : AOStateUnitBase
{
    public override void Init()
    {
        base.Init();

        mb_iStateType = GameControllerHelper.AO_STATE_CHASE_UNIT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        if (null == vStateController || null == mb_vActiveObject)
        {
            return;
        }

        base.StateStart(vStateController, fCurrentTime, fDeltaTime);


        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);

        Fix64 fStateUpateSpeed = vStateController.GetStateUpdateSpeed();
        // Example: an update speed of 1.2 and an attribute speed of 3 give a move speed of 3.6.
        mb_vActiveObject.mb_vTransControl.MoveSpeed = fStateUpateSpeed * GameControllerHelper.GetAttriButeSpeed(mb_vActiveObject);
        mb_vActiveObject.mb_vTransControl.RotateSpeed = fStateUpateSpeed * mb_vActiveObject.mb_fConfig_RotSpeed;
        // Resets the quick run check so that each entry into chase gets one check.
        vStateController.SetRunTimeParameter(GameControllerHelper.QUICK_CHASE_CHECK_FLAG, Fix64.Zero);
        mb_vActiveObject.PlayAnimation(ShadingModel.AnimationType.MOVE, fStateUpateSpeed, true, false);
    }


    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {

        if (null == vStateController || null == mb_vActiveObject)
        {
            return StateProcessResult.PROCESS_CANFINISH;
        }


        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        Fix64 fCheckQuick = vStateController.GetRunTimeParameter(GameControllerHelper.QUICK_CHASE_CHECK_FLAG);
        // Flag zero means not yet checked; setting it to one stops the event lookup from repeating
        // every tick when no event exists.
        if (fCheckQuick == Fix64.Zero && fStateProcessTime >= (Fix64)GameControllerHelper.QUICK_CHASE_TRIGGER_TIME)
        {
            LogicEvent vEvent = LogicEventManager.Instance.FindEventByCharType(LogicEventManager.LogicEventType.LET_QUICK_RUN, mb_vActiveObject.mb_iCharType);
            if (null != vEvent)
            {
                // The speeds and animation below are still applied on this tick after the switch.
                vStateController.FixCurrentState(GameControllerHelper.AO_STATE_NPC_QUICKRUNSTART_UNIT_TYPEID, fCurrentTime);
            }
            else
            {
                vStateController.SetRunTimeParameter(GameControllerHelper.QUICK_CHASE_CHECK_FLAG, Fix64.One);
            }
        }

        Fix64 fSpeedRate = GameControllerHelper.GetAttriButeSpeedRate(mb_vActiveObject);
        vStateController.SetStateUpdateSpeedRate(fSpeedRate);

        Fix64 fStateUpateSpeed = vStateController.GetStateUpdateSpeed();
        mb_vActiveObject.mb_vTransControl.MoveSpeed = fStateUpateSpeed * GameControllerHelper.GetAttriButeSpeed(mb_vActiveObject);
        mb_vActiveObject.mb_vTransControl.RotateSpeed = fStateUpateSpeed * mb_vActiveObject.mb_fConfig_RotSpeed;
        mb_vActiveObject.PlayAnimation(ShadingModel.AnimationType.MOVE, fStateUpateSpeed, true, false);
        return StateProcessResult.PROCESS_CANFINISH;
        
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);
        
    }

}
