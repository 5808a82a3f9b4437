/// <summary>
/// A bullet that flies straight at a target point recomputed on every update from mb_iTargetType.
/// Forward targeting, and an actor target that is missing or dead, aim 5 units ahead along Forward,
/// so the bullet keeps flying. A live actor is aimed at half its height plus its height offset
/// above its position, and a position target uses mb_vTargetLocation. Any other type keeps the
/// TransControl's current target.
/// </summary>
public class BulletStraight : BulletBase
{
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
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        base.UpdateLogic(fCurrentTime);

        Vector3d vCurrentLocation = mb_vTransControl.CurrentLocation;
        Vector3d vTargetLocation = mb_vTransControl.TargetLocation;

        // 按照目标类型算出所要移动的目标点...
        switch (mb_iTargetType)
        {
            case (int)BulletDefine.BULLET_TARGET_TYPE.BTT_FORWARD:
                {
                    Vector3d vForward = Forward;
                    vTargetLocation = vCurrentLocation + vForward * 5;
                }
                break;
            case (int)BulletDefine.BULLET_TARGET_TYPE.BTT_AO_TARGET:
                {
                    ActiveObjectBase vActiveObject = GameControllerHelper.FindActiveObject(mb_uiTargetID);
                    if (null == vActiveObject || vActiveObject.mb_bIsDead)
                    {
                        Vector3d vForward = Forward;
                        vTargetLocation = vCurrentLocation + vForward * 5;
                    }
                    else
                    {
                        // An actor of height 2 with offset 0.5 is aimed 1.5 units above its
                        // position.
                        Fix64 fCharHeight = vActiveObject.CurrentHeight * Fix64.Half;
                        Fix64 vCharHeightOffset = vActiveObject.CurrentHeightOffset;
                        vTargetLocation = new Vector3d(vActiveObject.Position.x, vActiveObject.Position.y + fCharHeight + vCharHeightOffset, vActiveObject.Position.z);
                    }
                }
                break;
            case (int)BulletDefine.BULLET_TARGET_TYPE.BTT_POS_TARGET:
                {
                    vTargetLocation = mb_vTargetLocation;
                }
                break;
        }
        mb_vTransControl.TargetLocation = vTargetLocation;
        mb_vTransControl.MoveSpeed = mb_fMoveSpeed;

        mb_vTransControl.UpdateMovement();
    }
}
