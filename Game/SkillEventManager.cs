/*
 * Queues instant skill events and applies them to their targets' HP once per Update. It also
 * routes skill-event notifications to registered buffs. Events come from a pool created in Init
 * and are queued with RegisterSkillEvent. Update subtracts each per-target value for damage
 * events, adds it for heal events, and then clears the queue. Returning an event to the pool
 * happens only through DeallocSkillEvent. Buffs register per event type, and UpdateEventListener
 * returns the sum of their results.
 */
using System;
using UnityEngine;

using System.Collections.Generic;

public class SkillEventManager
{
    private static SkillEventManager instance = null;

    /// <summary>
    /// 创建技能，生成的ID
    /// </summary>
    public static uint ms_uiClientSkillEventID = 1000;

    public static SkillEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillEventManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// When true, every damage or heal applied is written out through LogError.
    /// </summary>
    public Boolean mb_bLogSkillEvent               = false;

    /// <summary>
    /// 逻辑侧技能事件
    /// </summary>
    private List<SkillEventBase> mb_vClientSkillEvent = null;
    /// <summary>
    /// 逻辑侧技能事件池
    /// </summary>
    private ToolKitBaseMemoryPool<SkillEventBase> mb_vSkillEventPool = null;
    /// <summary>
    /// 轮询buff
    /// </summary>
    private Dictionary<SkillEventBase.SkillEventType, List<BuffBase>> mb_vBuffListener = null;

    /// <summary>
    /// Factory the pool uses when it needs to create a new event.
    /// </summary>
    public SkillEventBase _createSkillEvent()
    {
        return new SkillEventBase();
    }

    public void Init()
    {
        mb_vClientSkillEvent = new List<SkillEventBase>();
        mb_vBuffListener = new Dictionary<SkillEventBase.SkillEventType, List<BuffBase>>();
        mb_vSkillEventPool = new ToolKitBaseMemoryPool<SkillEventBase>();
        mb_vSkillEventPool.Init(_createSkillEvent, 50, 10);
    }

    /// <summary>
    /// Returns null if the pool yields nothing. Only the ID is set here; every other field keeps
    /// its pooled state.
    /// </summary>
    public SkillEventBase AllocSkillEvent(uint uiSkillEventID)
    {
        SkillEventBase vEvent = mb_vSkillEventPool.Alloc();
        if (null == vEvent)
        {
            return null;
        }
        vEvent.mb_uiID = uiSkillEventID;
        return vEvent;
    }

    public void DeallocSkillEvent(SkillEventBase vEvent)
    {
        // Reuse is called on the event before it goes back to the pool.
        vEvent.Reuse();
        mb_vSkillEventPool.Dealloc(vEvent);
    }

    public void RegisterSkillEvent(SkillEventBase vEvent)
    {
        mb_vClientSkillEvent.Add(vEvent);
    }

    /// <summary>
    /// Adding the same buff twice for one type makes it run twice per notification.
    /// UnRegisterBuffListener removes only one occurrence per call.
    /// </summary>
    public void RegisterBuffListener(SkillEventBase.SkillEventType eEvent, BuffBase vBuff)
    {
        if (mb_vBuffListener.ContainsKey(eEvent))
        {
            List<BuffBase> vBuffList = mb_vBuffListener[eEvent];
            vBuffList.Add(vBuff);

        }
        else
        {
            List<BuffBase> vBuffList = new List<BuffBase>();
            vBuffList.Add(vBuff);
            mb_vBuffListener.Add(eEvent, vBuffList);
        }
    }

    public void UnRegisterBuffListener(SkillEventBase.SkillEventType eEvent, BuffBase vBuff)
    {
        if (mb_vBuffListener.ContainsKey(eEvent))
        {
            List<BuffBase> vBuffList = mb_vBuffListener[eEvent];
            vBuffList.Remove(vBuff);
        }
    }

    /// <summary>
    /// Adds up each buff's return value in registration order, and returns 0 if no buff listens.
    /// For example, buffs returning 5 and 3 give 8.
    /// </summary>
    public int ProcBuffListener(SkillEventBase.SkillEventType eEvent, int iSrc, LogicUnitObjectBase vAttacker, ActiveObjectBase vDefender)
    {
        int iReduce = 0;
        if (mb_vBuffListener.ContainsKey(eEvent))
        {
            List<BuffBase> vBuffList = mb_vBuffListener[eEvent];
            for (int i = 0; i < vBuffList.Count; i++)
            {
                iReduce += vBuffList[i].OnSkillEvent(eEvent, iSrc, vAttacker, vDefender);
            }
        }
        return iReduce;
    }

    public int UpdateEventListener(SkillEventBase.SkillEventType eEvent, int iSrc, LogicUnitObjectBase vAttacker, ActiveObjectBase vDefender)
    {
        int iReduce = 0;

        // The result is exactly the buff total from ProcBuffListener.
        iReduce += ProcBuffListener(eEvent, iSrc, vAttacker, vDefender);

        return iReduce;
    }
    /// <summary>
    /// 如果事件已经生效，根据效果逻辑运行应该剔除该事件
    /// </summary>
    public void Update(Fix64 fCurrentTime)
    {
        // Count is read on every pass, so any event registered during processing is also handled
        // in this frame, before the Clear.
        for (int i = 0; i < mb_vClientSkillEvent.Count; i++)
        {
            SkillEventBase vEvent = mb_vClientSkillEvent[i];
            SkillEventBase.SkillEventType eSkillEventType = vEvent.mb_eEventType;
            switch (eSkillEventType)
            {
                case SkillEventBase.SkillEventType.SETE_SKILL_DAMAGE:
                    {
                        _procSkillEvent(vEvent);
                    }
                    break;
                case SkillEventBase.SkillEventType.SETE_SKILL_HEAL:
                    {
                        _procSkillEvent(vEvent);
                    }
                    break;
                // Events of any other type are dropped by the Clear with no effect.
                default:
                    {
                    }
                    break;
            }
        }

        mb_vClientSkillEvent.Clear();
    }

    /// <summary>
    /// 处理技能效果
    /// 这里都是即时效果 skillbase的体现形式只有持续效果 比如弹道 陷阱等
    /// </summary>
    protected void _procSkillEvent(SkillEventBase vEvent)
    {
        Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        WorldManager vWorldManager = WorldManager.Instance;

        // mb_vEventBaseList is read at the same index as the target ID list, so the value at
        // position i belongs to target i. The two lists must be aligned.
        for (int i = 0; i < vEvent.mb_vEventDesActiveObjectIDList.Count; i++)
        {
            UInt32 uiDefenderID = vEvent.mb_vEventDesActiveObjectIDList[i];
            // Skips targets that are missing from the world, are not active objects, are already
            // dead or carry the AFT_IGNORE_EVENT flag.
            LogicUnitObjectBase vDefenderBase = vWorldManager.FindLogicObject(uiDefenderID);
            if (null == vDefenderBase)
            {
                continue;
            }

            ActiveObjectBase vDefender = vDefenderBase as ActiveObjectBase;
            if (null == vDefender)
            {
                continue;
            }
            //目标已死则继续
            if (vDefender.mb_bIsDead)
            {
                continue;
            }

            // 当前自己是否已经被击杀，任然不受技能等效果
            if (GameControllerHelper.ActiveObjectFlagCheck(GameControllerHelper.ActiveObjectFlagType.AFT_IGNORE_EVENT, vDefender.mb_lActiveObjectFlag))
            {
                continue;
            }
            // 技能基础值（技能加成 + 攻击力带动Val）
            int iEventVal = vEvent.mb_vEventBaseList[i];
            // HP before the change, kept only for the log line.
            int iDefenderHP = vDefender.HP;

            if (vEvent.mb_eEventType == SkillEventBase.SkillEventType.SETE_SKILL_DAMAGE)
            {
                // The value is subtracted directly, so any clamping depends on the HP property.
                // For example, 30 HP hit for 50 passes -20 to the setter.
                vDefender.HP -= iEventVal;
            }
            else if (vEvent.mb_eEventType == SkillEventBase.SkillEventType.SETE_SKILL_HEAL)
            {
                vDefender.HP += iEventVal;
            }

            if (mb_bLogSkillEvent)
            {
                LogEvent(vEvent.mb_uiEventSrcActiveObjectID, vDefender, iEventVal, iDefenderHP, vDefender.HP);
            }
        }
    }

    /// <summary>
    /// Writes the attacker ID, the target's char type, the amount and the HP before and after,
    /// using LogError as the output channel.
    /// </summary>
    private void LogEvent(
        uint vAttackerID,
        ActiveObjectBase vDefender,
        int iDamage,
        int iFrom,
        int iTo)
    {
        string logs = string.Empty;
        ToolKitBaseDebugManager.LogError(" ID " + vAttackerID + " Target " + vDefender.mb_iCharType + " Damage " + iDamage + " HP From" + iFrom + " To " + iTo);
    }
}
