/*
 * Reusable skill event record holding source and target object IDs, base values and a string-keyed
 * integer parameter map; Reuse clears every field and collection so one instance can carry a new
 * event.
 */
using UnityEngine;
using System.Collections.Generic;


public class SkillEventBase
{
    public enum SkillEventType
    {
        SETE_NONE = 0,
        SETE_SKILL_DAMAGE = 1,
        SETE_SKILL_HEAL = 2,
    }

    static public string DamageBaseParameter = "DamageBase";

    public uint mb_uiID;
    public SkillEventType mb_eEventType;
    public uint mb_uiEventSrcActiveObjectID;
    public List<uint> mb_vEventDesActiveObjectIDList = new List<uint>();
    public List<int> mb_vEventBaseList = new List<int>();

    protected Dictionary<string, int> mb_vParameterMap = new Dictionary<string, int>();
    

    public void Reuse()
    {
        mb_uiID = 0;
        mb_eEventType = SkillEventType.SETE_NONE;
        mb_uiEventSrcActiveObjectID = 0;
        mb_vEventDesActiveObjectIDList.Clear();
        mb_vEventBaseList.Clear();
        mb_vParameterMap.Clear();
    }

    /// <summary>
    /// Keys are write once: a second set for the same key logs an error and keeps the first value.
    /// </summary>
    public void SetParameter(string vKey, int iValue)
    {
        if (mb_vParameterMap.ContainsKey(vKey))
        {
            ToolKitBaseDebugManager.LogError("Duplicate Set Skill Event Parameter:" + vKey);
            return; 
        }

        mb_vParameterMap.Add(vKey, iValue);

    }

    public int GetParameter(string vKey)
    {
        // A missing key logs an error and yields 0, which cannot be told apart from a stored 0.
        if (!mb_vParameterMap.ContainsKey(vKey))
        {
            ToolKitBaseDebugManager.LogError("Can't Get Skill Event Parameter:" + vKey);
            return 0;
        }

        return mb_vParameterMap[vKey];
    }
}
