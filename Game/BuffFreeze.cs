/*
 * Holds the owner's state update speed at zero, setting it again on each process call, and
 * restores it to 1 at the end.
 */
using UnityEngine;
using Protocol;

public class BuffFreeze : BuffBase
{
	public BuffFreeze()
	{
	}

	public override void BuffStart(Fix64 fCurrentTime)
	{
		base.BuffStart(fCurrentTime);
        mb_vOwner.mb_vStateController.mb_fCurrentStateUpdateSpeed = Fix64.Zero;
	}

    public override bool BuffProcess(Fix64 fCurrentTime)
    {
        mb_vOwner.mb_vStateController.mb_fCurrentStateUpdateSpeed = Fix64.Zero;

        return base.BuffProcess(fCurrentTime);
    }
    
    public override void BuffEnd(Fix64 fCurrenTime)
    {
		// Restored before base.BuffEnd, which detaches the owner.
		mb_vOwner.mb_vStateController.mb_fCurrentStateUpdateSpeed = Fix64.One;
        
        base.BuffEnd(fCurrenTime);
	}
}
