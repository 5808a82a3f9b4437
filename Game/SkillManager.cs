/*
 * Keeps a per-type pool of skill objects built from the skill config table. Init builds one skill
 * for each config entry and stores it as a one-element list under the entry's key. FindSkill hands
 * out a pooled instance when one is waiting and otherwise builds a fresh one from the config row.
 * PutSkill returns an instance to its type's list. _createSkill picks the concrete class from the
 * first '|'-separated token of the entry's proto type. Init must run before FindSkill or PutSkill,
 * because it creates the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// 技能管理器
/// </summary>
public class SkillManager
{
    /// <summary>
    /// Maps a skill type ID to its idle instances. A key exists only for types whose config row
    /// produced a skill during Init.
    /// </summary>
    protected Dictionary<int, List<SkillBase>> mb_vSkillDataEntries;

    public SkillManager()
    {
    }

    private static SkillManager instance = null;
    public static SkillManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillManager();
            }
            return instance;
        }
    }

    public void Init()
    {
        // Replaces any earlier dictionary, so calling Init again drops every pooled skill.
        mb_vSkillDataEntries = new Dictionary<int, List<SkillBase>>();

        do
        {
            ConfigSkillList configSkillList = ToolKitBaseDBManager.Instance.ConfigInfoSkillList;

            foreach (DictionaryEntry de in configSkillList.mb_vDataEntryTable)
            {
                int dwKey = (int)de.Key;
                ConfigSkillList.DataEntry pkValue = de.Value as ConfigSkillList.DataEntry;

                // Null rows and rows with an unrecognised proto type produce no skill and get no
                // key, so PutSkill later refuses instances of that type.
                SkillBase newSkill = _createSkill(pkValue);
                if (null == newSkill)
                {
                    continue;
                }
                // The key is stored on the skill so that PutSkill can find the list to return it
                // to.
                newSkill.mb_iStateType = dwKey;
                newSkill.Init();

                List<SkillBase> skillList = new List<SkillBase>();
                skillList.Add(newSkill);
                mb_vSkillDataEntries.Add(dwKey, skillList);
            }
        }
        while (false);
    }

    /// <summary>
    /// An unknown type returns null at once, with no attempt to build from config.
    /// </summary>
    public SkillBase FindSkill(int iSkillTypeID)
    {
        // 不存在的Key
        if (!mb_vSkillDataEntries.ContainsKey(iSkillTypeID))
        {
            return null;
        }

        // 找出List表
        List<SkillBase> skillList = mb_vSkillDataEntries[iSkillTypeID];
        // A waiting instance is removed from the pool and re-initialised, so a reused skill starts
        // from the same state as a new one.
        if (skillList.Count > 0)
        {
            SkillBase ret = skillList[0];
            skillList.RemoveAt(0);
            ret.Init();
            return ret;
        }

        // 空List的情况需要创建新的
        ConfigSkillList.DataEntry skillData = ToolKitBaseDBManager.Instance.ConfigInfoSkillList.GetEntryPtr(iSkillTypeID);
        SkillBase newSkill = _createSkill(skillData);
        if (null == newSkill)
        {
            return null;
        }
        newSkill.mb_iStateType = iSkillTypeID;
        newSkill.Init();

        return newSkill;
    }

    public void PutSkill(SkillBase vSkillBase)
    {
        // 无法识别的状态类型，无法回收
        int iSkillTypeID = vSkillBase.mb_iStateType;
        // Instances whose type has no key are dropped without a log; adding the same instance
        // twice puts it in the list twice.
        if (!mb_vSkillDataEntries.ContainsKey(iSkillTypeID))
        {
            return;
        }

        // 回收进去
        List<SkillBase> skillList = mb_vSkillDataEntries[iSkillTypeID];
        skillList.Add(vSkillBase);
    }

    protected SkillBase _createSkill(ConfigSkillList.DataEntry csvEntry)
    {
        if (null == csvEntry)
        {
            return null;
        }

        // 解析类型,从proto模板分析
        string[] vProtoType = csvEntry.mb_vProtoType.Split('|'); // 只有第一个才是模板的类型
        // Only the first token chooses the class: "MoveTarget|x" splits to ["MoveTarget","x"] and
        // yields SkillMoveTarget. A string without '|' still gives one element, so index 0 exists.
        string strProtoType = vProtoType[ 0 ];

        if (strProtoType == "Default")
        {
            SkillDefault vStatePush = new SkillDefault();

            return vStatePush;
        }
        else if (strProtoType == "MoveTarget")
        {
            SkillMoveTarget vMoveTarget = new SkillMoveTarget();

            return vMoveTarget;
        }

        // 无法识别的，log出来
        ToolKitBaseDebugManager.LogError("无法识别技能模板:" + csvEntry.mb_vProtoType);
        return null;
    }
}
