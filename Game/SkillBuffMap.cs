/*
 * Mirrors a given list of buff ids on its owner as model effects. RefreshBuffList drops entries
 * whose id has left the list, detaching their effects, and adds an entry with an attached effect
 * for each new id. Entries are keyed by buff id, and a gfx id of 0 means nothing is attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class SkillBuffEntry
{
    public int mb_iBuffID;
    public int mb_iBuffGfxID;
}

public class SkillBuffMap
{
    public ActiveObjectBase mb_vOwner;
    public Dictionary<int, SkillBuffEntry> mb_vSkillBuffDataEntries = new Dictionary<int, SkillBuffEntry>();

    public void Reuse()
    {
        mb_vSkillBuffDataEntries.Clear();
    }

    public void RefreshBuffList(ArrayList kBuffList)
    {
        // Ids to drop are gathered first because the dictionary cannot be changed while it is
        // being enumerated.
        ArrayList kRemoveList = new ArrayList();
        foreach (KeyValuePair<int, SkillBuffEntry> vScanPair in mb_vSkillBuffDataEntries)
        {
            SkillBuffEntry vScanEntry = vScanPair.Value;
            if (vScanEntry == null)
            {
                continue;
            }

            bool bExist = false;
            // kBuffList must hold boxed ints, since foreach casts each element to int.
            foreach (int iScanBuffID in kBuffList)
            {
                if (vScanEntry.mb_iBuffID == iScanBuffID)
                {
                    bExist = true;
                    break;
                }
            }

            if (!bExist)
            {
                kRemoveList.Add(vScanEntry.mb_iBuffID);
            }
        }

        foreach (int iScanBuffID in kBuffList)
        {
            // Duplicate ids in the list still add only one entry.
            if (!mb_vSkillBuffDataEntries.ContainsKey(iScanBuffID))
            {
                SkillBuffEntry vNewEntry = new SkillBuffEntry();
                vNewEntry.mb_iBuffID = iScanBuffID;
                mb_vSkillBuffDataEntries[iScanBuffID] = vNewEntry;

                _activeBuffGfx(vNewEntry);
            }
        }

        // For example, entries {1, 2} with list [2, 3] add 3 and remove 1, leaving {2, 3}. Ids
        // just added never appear here, since only ids absent from the list are queued.
        foreach (int iRemoveBuffID in kRemoveList)
        {
            SkillBuffEntry vRemoveEntry = mb_vSkillBuffDataEntries[iRemoveBuffID];
            _deactiveBuffGfx(vRemoveEntry);

            mb_vSkillBuffDataEntries.Remove(iRemoveBuffID);
        }
    }
    
    /// <summary>
    /// Attaches the buff's configured gfx to the owner's model, as BuffBase does, and keeps its id
    /// in the entry.
    /// </summary>
    protected void _activeBuffGfx(SkillBuffEntry kBuffEntry)
    {
        ConfigBuffList.DataEntry vBuffData = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(kBuffEntry.mb_iBuffID);
        // Leaves the gfx id at 0 when there is no config, owner or model, so a later detach does
        // nothing.
        if (vBuffData == null || mb_vOwner == null || mb_vOwner.mb_vShadingData == null)
        {
            return;
        }
        if (vBuffData.mb_vGfxResName != GameControllerHelper.INVALID_STRING)
        {
            kBuffEntry.mb_iBuffGfxID = mb_vOwner.mb_vShadingData.AttachGfx(vBuffData.mb_vGfxResName, vBuffData.mb_vGfxBindNodeName, ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE, 0, true, Vector3.zero,
                Quaternion.identity, mb_vOwner.mb_fConfig_GfxScale, 1.0f);
        }
    }

    protected void _deactiveBuffGfx(SkillBuffEntry kBuffEntry)
    {
        if (kBuffEntry.mb_iBuffGfxID > 0)
        {
            ShadingGfxManager.Instance.UnRegisterActiveGfx(kBuffEntry.mb_iBuffGfxID);
            // Reset to 0 so that a second detach does nothing.
            kBuffEntry.mb_iBuffGfxID = 0;
        }
    }
}
