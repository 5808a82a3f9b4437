/*
 * Fires a configured list of summon effects from the owner in batches. After a birth delay it
 * summons, then waits the summon interval between summons until the batch size is reached, then
 * waits the effect interval before the next batch. Each wait counts from the last summon, and a
 * tick with the owner's state update speed at zero restarts the current wait.
 */
using UnityEngine;
using Protocol;

public class BuffSummon : BuffBase
{
    private Fix64 mb_fIntervalBorn;
    private Fix64 mb_fIntervalEffect;
    private Fix64 mb_fIntervalSummon;

    private int mb_iMaxSummon;

    private string[] mb_vSummonEffect;

    private Fix64 mb_fLastProcessTime;
    private BuffSummonStage mb_eStage;

    private int mb_iSummonCount;

	public BuffSummon()
	{
	}
    
    public override void BuffStart(Fix64 fCurrentTime)
	{
        ConfigBuffList.DataEntry vData = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(mb_iBuffTypeID);
        // Parameters one to five are the birth delay, effect interval, summon interval, batch size
        // and a '|'-separated effect list; missing ones keep their previous values.
        if (vData.mb_vStateConstParameter1 != GameControllerHelper.INVALID_STRING)
        {
            mb_fIntervalBorn = Fix64.Parse(vData.mb_vStateConstParameter1);
        }
        if (vData.mb_vStateConstParameter2 != GameControllerHelper.INVALID_STRING)
        {
            mb_fIntervalEffect = Fix64.Parse(vData.mb_vStateConstParameter2);
        }
        if (vData.mb_vStateConstParameter3 != GameControllerHelper.INVALID_STRING)
        {
            mb_fIntervalSummon = Fix64.Parse(vData.mb_vStateConstParameter3);
        }
        if (vData.mb_vStateConstParameter4 != GameControllerHelper.INVALID_STRING)
        {
            mb_iMaxSummon = int.Parse(vData.mb_vStateConstParameter4);
        }
        if (vData.mb_vStateConstParameter5 != GameControllerHelper.INVALID_STRING)
        {
            mb_vSummonEffect = vData.mb_vStateConstParameter5.Split('|');
        }

        base.BuffStart(fCurrentTime);

        mb_eStage = BuffSummonStage.BSS_BORN;
        mb_fLastProcessTime = fCurrentTime;
        mb_iSummonCount = 0;
    }

    public override bool BuffProcess(Fix64 fCurrentTime)
    {
        bool bResult = base.BuffProcess(fCurrentTime);
        // While paused, the reference time follows the current tick, so the wait begins again from
        // the last paused tick.
        if (mb_vOwner.mb_vStateController.GetStateUpdateSpeed() == Fix64.Zero)
        {
            mb_fLastProcessTime = fCurrentTime;
        }
        else
        {
            UpdateStage(fCurrentTime);
        }
        return bResult;
    }

    public void UpdateStage(Fix64 fCurrentTime)
    {
        switch (mb_eStage)
        {
            case BuffSummonStage.BSS_BORN:
                {
                    // Comparisons are strict. With a birth delay of 1, summon interval 0.5, batch
                    // size 3 and effect interval 5 from time 0, summons fall on the first ticks
                    // after 1, about 1.5 and about 2, and the next batch starts after about 7.
                    if (fCurrentTime > mb_fLastProcessTime + mb_fIntervalBorn)
                    {
                        Summon(fCurrentTime);
                    }
                    break;
                }
            case BuffSummonStage.BSS_PENDING:
                {
                    if (fCurrentTime > mb_fLastProcessTime + mb_fIntervalEffect)
                    {
                        Summon(fCurrentTime);
                    }
                    break;
                }
            case BuffSummonStage.BSS_SUMMON:
                {
                    if (fCurrentTime > mb_fLastProcessTime + mb_fIntervalSummon)
                    {
                        Summon(fCurrentTime);
                    }
                    break;
                }
        }
    }

    private void Summon(Fix64 fCurrentTime)
    {
        mb_eStage = BuffSummonStage.BSS_SUMMON;
        SkillHelper.SummonEffect(mb_vSummonEffect, mb_vOwner, null);
        ++mb_iSummonCount;
        mb_fLastProcessTime = fCurrentTime;
        // A batch size of 0 or less moves to pending after every summon.
        if (mb_iSummonCount >= mb_iMaxSummon)
        {
            mb_eStage = BuffSummonStage.BSS_PENDING;
            mb_iSummonCount = 0;
        }
    }

    private enum BuffSummonStage
    { 
        BSS_BORN,
        BSS_PENDING,
        BSS_SUMMON,
    }
}
