/*
 * Gives an NPC owner the SK_IMMORTAL skill flag while the buff lasts; owners of other logic object
 * types get only the base buff behaviour.
 */
using UnityEngine;
using Protocol;

public class BuffImmortal : BuffBase
{
	public BuffImmortal()
	{
	}

	public override void BuffStart(Fix64 fCurrentTime)
	{
		base.BuffStart(fCurrentTime);
        if (mb_vOwner.mb_iLogicObjectType == (int)GameStructInfo.LOGIC_OBJECT_TYPE.OBJECT_TYPE_NPC)
        {
            ActiveObjectNPC vNpc = mb_vOwner as ActiveObjectNPC;
            vNpc.AddSkillFlag(SkillHelper.SK_IMMORTAL, true);
        }
	}

    public override void BuffEnd(Fix64 fCurrenTime)
    {
        // The flag is cleared before base.BuffEnd, which detaches the owner.
        if (mb_vOwner.mb_iLogicObjectType == (int)GameStructInfo.LOGIC_OBJECT_TYPE.OBJECT_TYPE_NPC)
        {
            ActiveObjectNPC vNpc = mb_vOwner as ActiveObjectNPC;
            vNpc.AddSkillFlag(SkillHelper.SK_IMMORTAL, false);
        }
        base.BuffEnd(fCurrenTime);
	}
}
