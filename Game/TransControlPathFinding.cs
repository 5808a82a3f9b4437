using UnityEngine;

/// <summary>
/// @Brief: Point path finding.Use for AI fly or walk move
/// </summary>
public class TransControlPathFinding : TransControlBase {

	/// <summary>
	/// Current AI active path
	/// </summary>
	public AIPath mb_vAIPath = null;
	public Seeker mb_vSeeker = null;

	/// <summary>
	/// Saved path walkable mask
	/// </summary>
	int mb_iSaveMask = 0;
	bool mb_bSaved = false;

	/// <summary>
	/// Target location, searches a new path when path finding is active
	/// </summary>
	public override Vector3d TargetLocation
	{
		get { return base.TargetLocation; }
		set
		{
			Vector3d vNewTarget = (Vector3d)value;

			Fix64 distSqr = vNewTarget.FastDistance(mb_vTargetLocation);
			if (distSqr < GameControllerHelper.MOVEMENT_STOP_DISTANCE_SQR)
				return;
			base.TargetLocation = vNewTarget;

			if (IsEnablePathFinding() && mb_vAIPath.canMove)
			{
				mb_vAIPath.target = vNewTarget.ToVector3();
				mb_vAIPath.SearchPath();
			}
		}
	}

	/// <summary>
	/// Moving speed, zero stops the AI path
	/// </summary>
	public override Fix64 MoveSpeed
	{
		get { return mb_fMoveSpeed; }
		set
		{
			if (value == Fix64.Zero && mb_vAIPath != null && mb_vAIPath.canMove)
				mb_vAIPath.canMove = false;
			else if (value != Fix64.Zero && mb_vAIPath != null && mb_vAIPath.canMove == false)
				mb_vAIPath.canMove = true;
			base.MoveSpeed = value;
		}
	}

	#region Update Func...

	/// <summary>
	/// Per frame to update function
	/// </summary>
	public override void UpdateMovement()
	{
		if (mb_vAIPath && mb_vAIPath.enabled)
			IsMoving = _updateMovementInPathFinding((Fix64)Time.fixedDeltaTime);
		else
			IsMoving = _updateMovementInStraight((Fix64)Time.fixedDeltaTime);
	}

	/// <summary>
	/// Reuse search find path 
	/// </summary>
	public void ResearchPath()
	{
		Fix64 distSqr = CurrentLocation.FastDistance(mb_vTargetLocation);
		if (distSqr < GameControllerHelper.MOVEMENT_STOP_DISTANCE_SQR)
			return;

		if (IsEnablePathFinding())
		{
			mb_vAIPath.target = mb_vTargetLocation.ToVector3();
			mb_vAIPath.SearchPath();
		}
	}
	
	/// <summary>
	/// Fixed unit run path's min height
	/// </summary>
	public override void FixTerrainHeight()
	{
		EnablePathFinding(false);
		base.FixTerrainHeight();
		EnablePathFinding(true);
	}

	public override void Reuse()
	{
		base.Reuse();
		mb_iSaveMask = 0;
		mb_bSaved = false;
	}

	#endregion


	#region Functions

	/// <summary>
	/// Init path finding.
	/// </summary>
	public void InitPathFinding(Fix64 fRadius, bool bOpenAvoid, bool bCanSwitchOpenAvoid, int iWalkableMask, int iAvoidancePriority, Fix64 fRotateSpeed)
	{
		RotateSpeed = fRotateSpeed;

		this.mb_vAIPath.enabled = true;
		mb_vAIPath.OnStart();

		mb_vSeeker.traversableTags = iWalkableMask;
	}

	/// <summary>
	/// Clear move path
	/// </summary>
	override public void ClearMovePath()
	{
		base.ClearMovePath();
		CurrentLocation = Owner.Position;
		TargetLocation = CurrentLocation;
	}

	/// <summary>
	/// Disables the AI path.
	/// </summary>
	public void DisableAIPath()
	{
		if (!mb_vAIPath)
			return;

		mb_vAIPath.enabled = false;
		mb_vAIPath.Disable();
	}

	/// <summary>
	/// Enables the path finding.
	/// </summary>
	public void EnablePathFinding(bool bPathFinding)
	{
		if (!mb_vAIPath)
			return;

		if (mb_vAIPath.enabled != bPathFinding)
		{
			mb_vAIPath.enabled = bPathFinding;
			if (!bPathFinding)
			{
				mb_vAIPath.Disable();
			}
			else
			{
				mb_vAIPath.Enable();
			}
		}
	}

	/// <summary>
	/// Determines whether this instance is enable path finding.
	/// </summary>
	public bool IsEnablePathFinding()
	{
		if (null == mb_vAIPath)
			return false;

		return mb_vAIPath.enabled;
	}

	/// <summary>
	/// Determines whether this instance can reach location.
	/// </summary>
	/// <param name="vLocation">V location.</param>
	public bool CanReachLocation(Vector3 vLocation)
	{
		if (IsEnablePathFinding()) {
			return GameControllerHelper.CheckPositionReach(vLocation, mb_vSeeker.traversableTags);
		}
		return true;
	}


	public void SetWalkableMask(int iMask, bool bFlag)
	{
		if (null == mb_vSeeker)
			return;

		if (bFlag)
		{
			mb_vSeeker.traversableTags |= iMask;			
			if (mb_bSaved)
			{
				mb_iSaveMask |= iMask;
			}
		}
		else
		{
			mb_vSeeker.traversableTags &= ~iMask;
			if (mb_bSaved)
			{
				mb_iSaveMask &= ~iMask;
			}
		}
	}


	#endregion


	#region PrivateFunctions
	/// <summary>
	/// Per frame to update function
	/// </summary>
	private bool _updateMovementInPathFinding(Fix64 fDeltaTime)
	{
		if (mb_vAIPath && mb_vAIPath.enabled)
		{
			if (mb_vAIPath.TargetReached == false)
				mb_vAIPath.UpdateLogic();
			return !mb_vAIPath.TargetReached;
		}

		return false;
	}

	#endregion

}
