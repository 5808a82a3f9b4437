/*
 * Records which targets each collision function of a skill use has hit, grouped by attacker,
 * source and skill type. Init must run before adding, since it creates the outer dictionary, and
 * Clear empties everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCollisionRecord
{
    public static char SKILL_COLLISION_KEY_SPLIT = '_';
    public static string SKILL_COLLISION_KEY_JOIN = "_";

    public Dictionary<string, Dictionary<int, List<uint>>> mb_vDatas;

    public void Init()
    {
        mb_vDatas = new Dictionary<string, Dictionary<int, List<uint>>>();
    }

    public void AddSkillCollisionTarget(uint uiAttackerID, int iSourceID, int iSkillTypeID, int iCollisionFuncID, uint uiTargetID)
    {
        // The key joins the three ids with underscores: attacker 12, source 3 and skill 405 give
        // "12_3_405".
        string vAttackerKey = uiAttackerID + SKILL_COLLISION_KEY_JOIN + iSourceID + SKILL_COLLISION_KEY_JOIN + iSkillTypeID;
        Dictionary<int, List<uint>> vCollisionDict = null;
        if (mb_vDatas.ContainsKey(vAttackerKey))
        {
            vCollisionDict = mb_vDatas[vAttackerKey];
        }
        else
        {
            vCollisionDict = new Dictionary<int, List<uint>>();
            mb_vDatas.Add(vAttackerKey, vCollisionDict);
        }
        List<uint> vTargetList = null;
        if (vCollisionDict.ContainsKey(iCollisionFuncID))
        {
            vTargetList = vCollisionDict[iCollisionFuncID];
        }
        else
        {
            vTargetList = new List<uint>();
            vCollisionDict.Add(iCollisionFuncID, vTargetList);
        }
        // Targets are appended without a duplicate check, so a target hit twice is listed twice.
        vTargetList.Add(uiTargetID);
    }
    
    public void Clear()
    {
        mb_vDatas.Clear();
    }
}
