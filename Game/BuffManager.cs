/*
 * Manages buffs with two collections. One is a pool of idle buff objects for each buff type,
 * seeded with one instance per row of the buff configuration table. The other is the list of
 * active buffs that Update ticks. AllocBuff takes an object from the pool, or builds one from the
 * config prototype, and stamps it with the next ID from a static counter. RegisterBuff attaches it
 * to an owner under that type's stacking rules, and Update ends finished buffs and hands them back
 * through DeallocBuff. Init creates both collections, so it must run before any other member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/**
 * @brief Buff管理器
 */
public class BuffManager
{
    static BuffManager instance = null;

    /// <summary>
    /// Created on first access and kept for the life of the program.
    /// </summary>
    public static BuffManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuffManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// BUff唯一ID
    /// </summary>
    protected static uint mb_uiBUFFID = GameControllerHelper.BUFF_ID_BEGIN;

    /// <summary>
    /// Idle buffs for each type ID; a type has an entry only if Init could build its prototype.
    /// </summary>
    protected Dictionary<int, List<BuffBase>> mb_vBuffDataEntries;
    /// <summary>
    /// Buffs that are running, in the order they were registered; Update, FindBuff and
    /// DestroyAllBuff walk this list.
    /// </summary>
    protected List<BuffBase> mb_vProcessBuffList;

    public void Init()
    {
        mb_vBuffDataEntries = new Dictionary<int, List<BuffBase>>();
        mb_vProcessBuffList = new List<BuffBase>();

        ConfigBuffList ConfigBuffList = ToolKitBaseDBManager.Instance.ConfigInfoBuffList;
        foreach (System.Collections.DictionaryEntry elem in ConfigBuffList.mb_vDataEntryTable)
        {
            int iTypeID = (int)elem.Key;
            ConfigBuffList.DataEntry csvEntry = elem.Value as ConfigBuffList.DataEntry;

            // A row whose prototype is not recognised is skipped, so its type gets no pool entry,
            // AllocBuff returns null for it and DeallocBuff drops it.
            BuffBase vBuffBase = _createBuff(csvEntry);

            if (vBuffBase == null)
            {
                continue;
            }

            vBuffBase.mb_iBuffTypeID = iTypeID;

            //创建缓冲
            List<BuffBase> vDataEntry = new List<BuffBase>();
            vDataEntry.Add(vBuffBase);
            mb_vBuffDataEntries.Add(iTypeID, vDataEntry);
        }
    }

    /// <summary>
    /// The pool is checked before the config, so a type Init skipped can never be allocated.
    /// Example: type 5 has one pooled buff. The first call returns that buff, and the second builds
    /// a fresh one from the config row. Both get a new ID.
    /// </summary>
    public BuffBase AllocBuff(int iBuffTypeID)
    {
        if (!mb_vBuffDataEntries.ContainsKey(iBuffTypeID))
        {
            return null;
        }

        List<BuffBase> pDataList = mb_vBuffDataEntries[iBuffTypeID];
        if (pDataList.Count > 0)
        {
            BuffBase vBuffBase = pDataList[0];
            pDataList.RemoveAt(0);

            // The counter is shared by all types, and in unchecked arithmetic it wraps past
            // uint.MaxValue.
            vBuffBase.mb_uiBuffID = mb_uiBUFFID++;

            return vBuffBase;
        }

        ConfigBuffList.DataEntry csvEntry = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(iBuffTypeID);
        BuffBase vNewBuffBase = _createBuff(csvEntry);

        if (vNewBuffBase == null)
        {
            return null;
        }

        vNewBuffBase.mb_iBuffTypeID = iBuffTypeID;
        vNewBuffBase.mb_uiBuffID = mb_uiBUFFID++;

        return vNewBuffBase;
    }

    /// <summary>
    /// Only re-queues the object; any state it carries from its last use is left for Init to
    /// overwrite when it is registered again.
    /// </summary>
    public void DeallocBuff(BuffBase vBuffBase)
    {
        int iBuffTypeID = vBuffBase.mb_iBuffTypeID;
        if (!mb_vBuffDataEntries.ContainsKey(iBuffTypeID))
        {
            return;
        }

        List<BuffBase> pDataList = mb_vBuffDataEntries[iBuffTypeID];
        pDataList.Add(vBuffBase);
    }

    //这个函数由World的Update函数调用
    public void Update(Fix64 fCurrentTime)
    {
        // Finished buffs are collected first, because removing from the list inside the indexed
        // loop would shift the later entries and skip some of them.
        List<BuffBase> vBuffRemoved = new List<BuffBase>();

        for (int i = 0; i < mb_vProcessBuffList.Count; i++)
        {
            BuffBase vBuffBase = mb_vProcessBuffList[i];
            // A true result marks the buff as done this tick.
            bool bRet = vBuffBase.BuffProcess(fCurrentTime);

            //插入删除列表
            if (bRet)
            {
                vBuffRemoved.Add(vBuffBase);
            }
        }

        //销毁BUFF
        for (int i = 0; i < vBuffRemoved.Count; i++)
        {
            // Every finished buff gets BuffEnd before any of them leaves the active list.
            vBuffRemoved[i].BuffEnd(fCurrentTime);
        }

        //移除BUFF
        for (int i = 0; i < vBuffRemoved.Count; i++)
        {
            mb_vProcessBuffList.Remove(vBuffRemoved[i]);
            DeallocBuff(vBuffRemoved[i]);
        }
    }

    /// <summary>
    /// Ends every active buff at the current process time, returns each one to its pool, then
    /// empties the list in one step.
    /// </summary>
    public void DestroyAllBuff()
    {
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        for (int i = 0; i < mb_vProcessBuffList.Count; i++)
        {
            mb_vProcessBuffList[i].BuffEnd(fCurrentTime);
            DeallocBuff(mb_vProcessBuffList[i]);
        }

        mb_vProcessBuffList.Clear();
    }

    public void UnRegisterBuff(int iBuffTypeID, LogicUnitObjectBase vOwner)
    {
        // FindBuff returns a separate list, so removing entries from the active list inside this
        // loop does not disturb the iteration.
        List<BuffBase> vBuffList = FindBuff(iBuffTypeID, vOwner);

        for (int i = 0; i < vBuffList.Count; i++)
        {
            BuffBase vBuffBase = vBuffList[i];

            Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
            vBuffBase.BuffEnd(fCurrentTime);

            mb_vProcessBuffList.Remove(vBuffBase);
            DeallocBuff(vBuffBase);
        }
    }

    /// <summary>
    /// Owners are compared by reference. The result keeps activation order, so element 0 is the
    /// oldest stack of that type on that owner.
    /// </summary>
    private List<BuffBase> FindBuff(int iBuffTypeID, LogicUnitObjectBase vOwner)
    {
        List<BuffBase> vBuffList = new List<BuffBase>();

        for (int i = 0; i < mb_vProcessBuffList.Count; i++)
        {
            BuffBase vBuffBase = mb_vProcessBuffList[i];

            if (vBuffBase.mb_iBuffTypeID != iBuffTypeID || vBuffBase.mb_vOwner != vOwner)
            {
                continue;
            }

            vBuffList.Add(vBuffBase);
        }

        return vBuffList;
    }

    /// <summary>
    /// fTargetTime is a duration; each buff stores an absolute end time, current time plus
    /// duration. Example: the cap is 3 and two stacks already exist, so the new buff joins them
    /// with their shared end time. With three stacks it goes back to the pool instead.
    /// </summary>
    public void RegisterBuff(BuffBase vBuff, ActiveObjectBase vOwner, Fix64 fTargetTime)
    {
        ConfigBuffList.DataEntry csvEntry = ToolKitBaseDBManager.Instance.ConfigInfoBuffList.GetEntryPtr(vBuff.mb_iBuffTypeID);

        List<BuffBase> vBuffList = FindBuff(vBuff.mb_iBuffTypeID, vOwner);
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        /**************************************************************************/
        //未注册,直接注册
        /**************************************************************************/
        if (vBuffList.Count == 0)
        {
            // First stack of this type on this owner: no cap or reset rule applies.
            vBuff.Init(vOwner, fCurrentTime + fTargetTime);
            vBuff.BuffStart(fCurrentTime);
            mb_vProcessBuffList.Add(vBuff);
            return;
        }

        /**************************************************************************/
        //已注册的情形,根据buffID修正数据
        /**************************************************************************/
        Fix64 fTime = vBuffList[0].mb_fTargetTime;

        //重置生命时间?
        if (csvEntry.mb_bOverlapResetLifeTime == true)
        {
            // With the reset flag set, every existing stack and the new one end at the same
            // refreshed time. Without it, the new stack inherits the oldest stack's end time.
            fTime = fCurrentTime + fTargetTime;

            //对于同类型的Buff，全部重置生命时间
            for (int i = 0; i < vBuffList.Count; i++)
            {
                BuffBase vHandleBuff = vBuffList[i];
                vHandleBuff.mb_fTargetTime = fTime;
            }
        }

        int iOverlapedBuffCount = vBuffList.Count;

        //大于层数的BUFF为废弃buff
        if (iOverlapedBuffCount < csvEntry.mb_iOvelappedCount)
        {
            vBuff.Init(vOwner, fTime);
            vBuff.BuffStart(fCurrentTime);

            mb_vProcessBuffList.Add(vBuff);
        }
        else
        {
            DeallocBuff(vBuff);
        }
    }

    /// <summary>
    /// Only the text before the first '|' in the prototype selects the class; for example
    /// "Freeze|..." yields a BuffFreeze. A null entry or an unknown name returns null, and an
    /// unknown name also logs an error.
    /// </summary>
    protected BuffBase _createBuff(ConfigBuffList.DataEntry csvEntry)
    {
        if (null == csvEntry)
        {
            return null;
        }

        string[] strSplit = csvEntry.mb_vProtoType.Split('|');
        string strBuffType = strSplit[0];

        if (strBuffType == "TimerAttr")
        {
            return new BuffTimeAttr();
        }
        else if (strBuffType == "Freeze")
        {
            return new BuffFreeze();
        }
        else if (strBuffType == "Summon")
        {
            return new BuffSummon();
        }
        else if (strBuffType == "SameTargetDamage")
        {
            return new BuffSameTargetDamage();
        }
        else if (strBuffType == "Immortal")
        {
            return new BuffImmortal();
        }
        else if (strBuffType == "Invisible")
        {
            return new BuffInvisible();
        }
        else if (strBuffType == "Default")
        {
           return new BuffBase();
        }

        ToolKitBaseDebugManager.LogError("无法识别Buff模板:" + csvEntry.mb_vProtoType);
        return null;
    }
}
