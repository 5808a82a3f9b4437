/*
 * Hides the owner while the buff lasts, but only outside replays and only when its group differs
 * from the local logic side. Ending the buff makes a still-attached owner visible again in every
 * case.
 */
using UnityEngine;
using Protocol;

public class BuffInvisible : BuffBase
{
	public BuffInvisible()
	{
	}

	public override void BuffStart(Fix64 fCurrentTime)
	{
		base.BuffStart(fCurrentTime);

		// 只对敌方隐身(回放时全图隐身)
		if (!BattleManager.Instance.Replay && mb_vOwner != null)
		{
			bool bEnemy = mb_vOwner.mb_lGroupID != BattleManager.Instance.LogicSide;
			if (bEnemy)
			{
				mb_vOwner.ChangeActiveObjectVisible(false);
			}
		}
	}

    public override bool BuffProcess(Fix64 fCurrentTime)
    {
        return base.BuffProcess(fCurrentTime);
    }
    
    public override void BuffEnd(Fix64 fCurrenTime)
    {
		if (mb_vOwner != null)
		{
			mb_vOwner.ChangeActiveObjectVisible(true);
		}

        base.BuffEnd(fCurrenTime);
	}
}
