using UnityEngine;

/// <summary>
/// Transfer control. It's actually straight line movement
/// </summary>
public class TransControlStraight : TransControlBase {

	#region Base Func...

	public override void Reuse()
	{
		base.Reuse();
	}

	/// <summary>
	/// Per frame to update function
	/// </summary>
	public override void UpdateMovement()
	{
		Fix64 fTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

		// A last time at or below 0.01 counts as unset and is seeded with now, so the first delta
		// is zero.
		if (mb_fLastUpdateTime <= (Fix64)0.01f)
			mb_fLastUpdateTime = fTime;

		Fix64 uiDeltaTime = fTime - mb_fLastUpdateTime;

		//frame limit 
		if (uiDeltaTime <= GameControllerHelper.MOVEMENT_UPDATE_INTERVAL)
			return;

		// Updated only after the interval passes, so the delta includes all skipped frames.
		mb_fLastUpdateTime = fTime;



		IsMoving = _updateMovementInStraight(uiDeltaTime);
	}

	/// <summary>
	/// Clear move path
	/// </summary>
	override public void ClearMovePath()
	{
		base.ClearMovePath();
		TargetLocation = CurrentLocation;
	}
	#endregion
}
