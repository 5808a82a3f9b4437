/*
 * Base for state units that act on one active object. The object is bound with SetActiveObject and
 * cleared on Init. StateStart skips the base start while the controller or object is missing.
 * StateProcess finishes after a single tick, and StateEnd clears the object's animation and its
 * animation move flag.
 */
using UnityEngine;


public class AOStateUnitBase : StateUnitBase
{
    protected ActiveObjectBase mb_vActiveObject = null;

    public void SetActiveObject(ActiveObjectBase vActiveObject)
    {
        mb_vActiveObject = vActiveObject;
    }

    public override void Init()
    {
        base.Init();
        mb_vActiveObject = null;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        if (null == vStateController || null == mb_vActiveObject)
        {
            return;
        }

        base.StateStart(vStateController, fCurrentTime, fDeltaTime);
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        return StateProcessResult.PROCESS_FINISH;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        mb_vActiveObject.ClearAnimation();
        mb_vActiveObject.mb_bAnimationMove = false;
    }
}
