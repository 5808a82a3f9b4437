/*
 * Adds growing bonus damage while the owner keeps hitting one defender. The buff listens for skill
 * damage events from BuffStart to BuffEnd, and OnSkillEvent returns the extra amount, which is
 * zero for other attackers.
 */
using UnityEngine;
using Protocol;

public class BuffSameTargetDamage : BuffBase
{
    private int mb_iMaxDamageCount;
    private int mb_iDamageCount;
    private Fix64 mb_fDamageRate;

    private ActiveObjectBase mb_vDefender;
    
	public BuffSameTargetDamage()
    {
	}

	public override void BuffStart(Fix64 fCurrentTime)
	{
        ConfigBuffList.DataEntry vData = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(mb_iBuffTypeID);
        if (vData.mb_vStateConstParameter1 != GameControllerHelper.INVALID_STRING)
        {
            // The config gives the hit-count cap and the per-hit rate; a missing one leaves the
            // field at its previous value.
            mb_iMaxDamageCount = int.Parse(vData.mb_vStateConstParameter1);
        }
        if (vData.mb_vStateConstParameter2 != GameControllerHelper.INVALID_STRING)
        {
            mb_fDamageRate = Fix64.Parse(vData.mb_vStateConstParameter2);
        }

        mb_iDamageCount = 0;
        mb_vDefender = null;

        SkillEventManager.Instance.RegisterBuffListener(SkillEventBase.SkillEventType.SETE_SKILL_DAMAGE, this);
        
        base.BuffStart(fCurrentTime);
	}

    public override int OnSkillEvent(SkillEventBase.SkillEventType vEvent, int iSrc, LogicUnitObjectBase vAttacker, ActiveObjectBase vDefender)
    {
        int iDamage = 0;
        if (vAttacker == mb_vOwner)
        {
            if (mb_vDefender == null)
            {
                mb_vDefender = vDefender;
            }
            if (mb_vDefender == vDefender)
            {
                // Bonus is round(source × count × rate), with count capped at the max. With rate
                // 0.1, max 3 and source 100, hits on the first target give 0, 10, 20, 30, 30.
                iDamage = (int)(Fix64.Round((Fix64)iSrc * (Fix64)mb_iDamageCount * mb_fDamageRate));
                ++mb_iDamageCount;
                if (mb_iDamageCount > mb_iMaxDamageCount)
                {
                    mb_iDamageCount = mb_iMaxDamageCount;
                }
            }
            else
            {
                // Switching defender returns 0 for that hit but sets the count to 1, so the next
                // hit on the new defender gives 10 in the example above.
                mb_iDamageCount = 1;
                mb_vDefender = vDefender;
            }
        }
        return iDamage;
    }
    
    public override void BuffEnd(Fix64 fCurrenTime)
    {
        SkillEventManager.Instance.UnRegisterBuffListener(SkillEventBase.SkillEventType.SETE_SKILL_DAMAGE, this);
        base.BuffEnd(fCurrenTime);
	}
}
