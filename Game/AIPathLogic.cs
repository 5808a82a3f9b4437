using UnityEngine;

/// <summary>
/// The A* walker of a battle unit: walks the unit's logical position (TransControlPathFinding's
/// CurrentLocation) at its MoveSpeed, so a path moves the unit itself and not only a transform.
/// </summary>
public class AIPathLogic : AIPath
{
    private TransControlPathFinding mb_vTransControl;

    private TransControlPathFinding TransControl
    {
        get
        {
            if (mb_vTransControl == null)
            {
                mb_vTransControl = GetComponentInParent<TransControlPathFinding>();
            }
            return mb_vTransControl;
        }
    }

    protected override Vector3 GetFeetPosition()
    {
        return TransControl != null ? TransControl.CurrentLocation.ToVector3() : base.GetFeetPosition();
    }

    protected override float GetSpeed()
    {
        return TransControl != null ? (float)TransControl.MoveSpeed : base.GetSpeed();
    }

    protected override void Move(Vector3 vPosition, Vector3 vDirection)
    {
        if (TransControl == null)
        {
            base.Move(vPosition, vDirection);
            return;
        }
        TransControl.CurrentLocation = new Vector3d(vPosition);
        TransControl.FaceToDir(new Vector3d(vDirection), true);
    }
}
