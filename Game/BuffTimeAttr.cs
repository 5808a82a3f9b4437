/*
 * A buff that reads a tick interval and a list of attribute changes from its buff-list config
 * entry when it starts. On each process call, once the interval has passed since the last tick, it
 * applies every listed change to the owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffTimeAttr : BuffBase
{
    Fix64 mb_fInterval;
    List<Protocol.ST_Vector3Int_PB> mb_vAttrList;

    Fix64 mb_fLastProcessTime;

    public BuffTimeAttr()
    {

    }

    public override void BuffStart(Fix64 fCurrentTime)
    {
        ConfigBuffList.DataEntry vDataEntry = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(mb_iBuffTypeID);
        // Each parameter is read only when it is not the invalid marker; otherwise the field keeps
        // its previous value.
        if (vDataEntry.mb_vStateConstParameter1 != GameControllerHelper.INVALID_STRING)
        {
            mb_fInterval = Fix64.Parse(vDataEntry.mb_vStateConstParameter1);
        }

        if (vDataEntry.mb_vStateConstParameter2 != GameControllerHelper.INVALID_STRING)
        {
            mb_vAttrList = GameControllerHelper.GetVector3IntList(vDataEntry.mb_vStateConstParameter2); 
        }
        base.BuffStart(fCurrentTime);
        // Starting from the current time makes the first tick fire one interval after the buff starts.
        mb_fLastProcessTime = fCurrentTime;
    }

    public override bool BuffProcess(Fix64 fCurrentTime)
    {
        // The base result is returned as is, so ticking here never ends or extends the buff.
        bool lb = base.BuffProcess(fCurrentTime);

        //  Attr
        if (fCurrentTime > mb_fLastProcessTime + mb_fInterval )
        {
            // The check above is strict: with interval 2 and last tick at 10, time 12 does nothing
            // and 12.5 applies every entry.
            for ( int i = 0; i < mb_vAttrList.Count; ++i )
            {
                Protocol.ST_Vector3Int_PB vAttr = mb_vAttrList[i];
                SkillHelper.ChangeAttr(vAttr, mb_vOwner, mb_uiBuffID);
            }

            // Resetting to the current time rather than adding the interval means a late frame
            // pushes later ticks back instead of catching up.
            mb_fLastProcessTime = fCurrentTime;
        }

        return lb;
    }
}
