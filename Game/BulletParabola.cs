/// <summary>
/// A bullet that arcs toward mb_vTargetLocation using a straight-line TransControl. On the first
/// update after InitLogicData it picks a stage: targets closer than 2 units are flown to directly;
/// otherwise parabola parameters are computed with a third of the distance, and the flat start
/// direction and start point are stored. In flight, horizontal progress is the time since
/// mb_fStartTime multiplied by the speed, and the height comes from ComputeParabolaY. Once the arc
/// no longer rises above the start and the height is not above the target, the bullet heads
/// straight for the target.
/// </summary>
public class BulletParabola : BulletBase
{
    enum ParabolaStage
    {
        PS_NONE = 0,
        PS_FLY,
        PS_STRAIGHT,
    }

    private Vector3d mb_vNextLocation;
    private ParabolaStage mb_eStage;

    private Vector3d mb_vStartLocation;
    private Vector3d mb_vStartForward;
    private Vector3d mb_vPara;

    static Fix64 PARABOLA_DISTANCE = (Fix64)2;

    public override void Init()
    {
        base.Init();

        mb_vTransControl = GetComponent<TransControlStraight>();
        if (null == mb_vTransControl)
        {
            ToolKitBaseDebugManager.LogError("Bullet Can't Find Movement");
            return;
        }
        mb_vTransControl.Reuse();
        mb_vTransControl.Owner = this;
    }

    public override void InitLogicData()
    {
        base.InitLogicData();

        mb_eStage = ParabolaStage.PS_NONE;
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        base.UpdateLogic(fCurrentTime);

        Vector3d vCurrentLocation = mb_vTransControl.CurrentLocation;
        Vector3d vTargetLocation = mb_vTargetLocation;

        // In the stage-choosing tick the bullet is given its current location as target, so it
        // stays in place for that tick.
        mb_vNextLocation = vCurrentLocation;

        switch (mb_eStage)
        {
            case ParabolaStage.PS_NONE:
                {
                    Fix64 fDistance = vCurrentLocation.Distance(vTargetLocation);
                    if (fDistance < PARABOLA_DISTANCE)
                    {
                        mb_eStage = ParabolaStage.PS_STRAIGHT;
                    }
                    else
                    {
                        mb_vPara = ToolKitBaseMath.ComputeParabolaParameter(vCurrentLocation, vTargetLocation, fDistance / 3);
                        mb_vStartForward = vTargetLocation - vCurrentLocation;
                        mb_vStartForward.y = Fix64.Zero;
                        mb_vStartLocation = vCurrentLocation;

                        mb_eStage = ParabolaStage.PS_FLY;
                    }
                }
                break;
            case ParabolaStage.PS_FLY:
                {
                    // With speed 10 and 0.3 s since start, the bullet is 3 units along the flat
                    // start direction.
                    Fix64 fFlyDistance = (fCurrentTime - mb_fStartTime) * mb_fMoveSpeed;
                    Fix64 fFlyY = ToolKitBaseMath.ComputeParabolaY(mb_vPara, fFlyDistance);
                    Fix64 fY = mb_vStartLocation.y + fFlyY;
                    if (fFlyY > Fix64.Zero || fY > mb_vTargetLocation.y)
                    {
                        mb_vNextLocation = mb_vStartLocation + mb_vStartForward.normalized * fFlyDistance;
                        mb_vNextLocation.y = fY;
                    }
                    else
                    {
                        mb_vNextLocation = mb_vTargetLocation;
                    }
                }
                break;
            case ParabolaStage.PS_STRAIGHT:
                {
                    mb_vNextLocation = vTargetLocation;                    
                }
                break;
        }
        mb_vTransControl.TargetLocation = mb_vNextLocation;
        mb_vTransControl.MoveSpeed = mb_fMoveSpeed;
        mb_vTransControl.RotateSpeed = 10;
        mb_vTransControl.UpdateMovement();
    }
}
