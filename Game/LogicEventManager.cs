/*
 * Groups configured logic events by character type and runs the matching one for a game object.
 * Init must be called first. It reads every entry of the config table, builds a LogicEvent from
 * each one and files it in a list keyed by the entry's char type. TriggerLogicEvent looks up the
 * object's char type and picks the first event in that list whose configured type equals the
 * requested enum value. It runs that event only while the battle has not ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogicEventManager
{
    /// <summary>
    /// Maps char type to the events built from config. It is null until Init runs, so a lookup
    /// before Init throws.
    /// </summary>
    protected System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<LogicEvent>> mb_vLogicEventDataEntries;

    /// <summary>
    /// These values are compared as ints with each event's configured type, so the numbers must
    /// match the config table.
    /// </summary>
    public enum LogicEventType
    {
        LET_QUICK_RUN = 0,
        LET_DEAD = 1,
        LET_FIRST_BEATTACK = 2,
        LET_BORN_START = 3,
        LET_BORN_END = 4,
        LET_FIND_TARGET = 5,
        LET_MISS_TARGET = 6,
    }

    private static LogicEventManager instance = null;

    /// <summary>
    /// The instance is created lazily on first access, with no locking.
    /// </summary>
    public static LogicEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LogicEventManager();
            }

            return instance;
        }
    }

    public void Init()
    {
        // The dictionary is rebuilt on every call, so a second Init replaces the earlier events
        // instead of duplicating them.
        mb_vLogicEventDataEntries = new Dictionary<int, List<LogicEvent>>();
        ConfigLogicEventList vConfigLogicEventList = ToolKitBaseDBManager.Instance.ConfigInfoLogicEventList;
        foreach (DictionaryEntry pair in vConfigLogicEventList.mb_vDataEntryTable)
        {
            int vKey = (int)pair.Key;
            ConfigLogicEventList.DataEntry vDataEntry = pair.Value as ConfigLogicEventList.DataEntry;
            LogicEvent vOutputEvent = new LogicEvent();
            vOutputEvent.Init(vDataEntry);
            // Several config entries can share a char type. They are appended in the table's
            // iteration order, and that order decides which one FindEventByCharType returns.
            if (mb_vLogicEventDataEntries.ContainsKey(vDataEntry.mb_iCharType))
            {
                List<LogicEvent> vEventList = mb_vLogicEventDataEntries[vDataEntry.mb_iCharType];
                vEventList.Add(vOutputEvent);
            }
            else
            {
                List<LogicEvent> vEventList = new List<LogicEvent>();
                vEventList.Add(vOutputEvent);
                mb_vLogicEventDataEntries.Add(vDataEntry.mb_iCharType, vEventList);
            }
        }
    }

    /// <summary>
    /// Returns the first event of the requested type for the char type. It returns null if the char
    /// type has no list or no event in the list has that type. For example, if a char type has two
    /// LET_DEAD entries, only the one filed first is ever found.
    /// </summary>
    public LogicEvent FindEventByCharType(LogicEventType eEventType, int iCharType)
    {
        if (mb_vLogicEventDataEntries.ContainsKey(iCharType))
        {
            List<LogicEvent> vEventList = mb_vLogicEventDataEntries[iCharType];
            for (int j = 0; j < vEventList.Count; j++)
            {
                LogicEvent vEvent = vEventList[j];
                if (vEvent.mb_iConfig_EventType == (int)eEventType)
                {
                    return vEvent;
                }
            }
        }
        return null;
    }

    public void TriggerLogicEvent(LogicEventType eEventType, ActiveObjectBase vActiveObject)
    {
        // Once BattleEnd reports true, no event fires, including death events.
        if (!BattleManager.Instance.BattleEnd())
        {
            LogicEvent eventInfo = Instance.FindEventByCharType(eEventType, vActiveObject.mb_iCharType);
            if (eventInfo != null)
            {
                eventInfo.EventProcess(vActiveObject);
            }
        }
    }
}
