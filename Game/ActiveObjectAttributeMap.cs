/*
 * Combines every attribute append map attached to an object into one final value per attribute
 * type. Maps are kept twice: in a dictionary by id for lookup and duplicate rejection, and in a
 * list for summing. Add and remove update both together. Final values change only in RecomputeAll,
 * so callers must run it after attaching or removing maps, as BuffBase.BuffEnd does.
 */
using System.Collections.Generic;

public class ActiveObjectAttributeMap
{
    /// <summary>
    /// 已经附加的属性表
    /// </summary>
    protected Dictionary<uint, ActiveObjectAttributeAppendMap> mb_vAttributeAppendMaps = new Dictionary<uint, ActiveObjectAttributeAppendMap>();

    /// <summary>
    /// 已经附加的属性列表 用于计算
    /// </summary>
    protected List<ActiveObjectAttributeAppendMap> mb_vAttributeAppendList = new List<ActiveObjectAttributeAppendMap>();

    /// <summary>
    /// 属性当前值
    /// </summary>
    protected int[] mb_aiAttributeFinaleValues = new int[(int)AttributeNode.ATTR_TYPE.ATTR_INVALID];

    /// <summary>
    /// 属性附加值  按整型关系式计算
    /// </summary>
    protected int[] mb_aiAttributeValueFuncs = new int[(int)AttributeNode.ATTR_TYPE.ATTR_INVALID];

    /// <summary>
    /// 属性附加值  按%计算
    /// </summary>
    protected int[] mb_aiAttributePercentFuncs = new int[(int)AttributeNode.ATTR_TYPE.ATTR_INVALID];

    public ActiveObjectAttributeMap()
    { 
        
    }

    /// <summary>
    /// Clears the attached maps and the final values; the summing arrays are left alone because
    /// RecomputeAll zeroes them before use.
    /// </summary>
    public void Reuse()
    {
        mb_vAttributeAppendMaps.Clear();
        mb_vAttributeAppendList.Clear();
        for (int i = 0; i < mb_aiAttributeFinaleValues.Length; ++i)
        {
            mb_aiAttributeFinaleValues[i] = 0;
        }
    }

    // 得到最终属性
    public int GetAttributeFinalValue(int iAttributeType)
    {
        return mb_aiAttributeFinaleValues[iAttributeType];
    }

    // 附加属性
    public void AddAttributeAppendMap(uint uiAppendMapID, ActiveObjectAttributeAppendMap rkMap)
    {
        // A second add under an id already present is ignored, and the first map is kept.
        if (mb_vAttributeAppendMaps.ContainsKey(uiAppendMapID))
        {
            return;
        }
        // The map is kept by reference, so later edits to it take effect at the next RecomputeAll.
        mb_vAttributeAppendMaps.Add(uiAppendMapID, rkMap);
        mb_vAttributeAppendList.Add(rkMap);
    }

    // 去除附加的属性
    public void RemoveAttributeAppendMap(uint uiAppendMapID)
    {
        if (mb_vAttributeAppendMaps.ContainsKey(uiAppendMapID))
        {
            mb_vAttributeAppendList.Remove(mb_vAttributeAppendMaps[uiAppendMapID]);
            mb_vAttributeAppendMaps.Remove(uiAppendMapID);
        }
    }

    // 得到已经附加上的属性对象
    public ActiveObjectAttributeAppendMap GetAttributeAppendMap(uint uiAppendMapID)
    {
        if (mb_vAttributeAppendMaps.ContainsKey(uiAppendMapID))
        {
            return mb_vAttributeAppendMaps[uiAppendMapID];
        }
        return null;
    }

    public void RecomputeAll()
    {
        for (int i = 0; i < mb_aiAttributeValueFuncs.Length; ++i)
        {
            mb_aiAttributeValueFuncs[i] = 0;
            mb_aiAttributePercentFuncs[i] = 0;
        }
        for (int i = 0; i < mb_vAttributeAppendList.Count; ++i)
        {
            ActiveObjectAttributeAppendMap vAppendMap = mb_vAttributeAppendList[i];
            for (int j = 0; j < mb_aiAttributeValueFuncs.Length; ++j)
            {
                mb_aiAttributeValueFuncs[j] += vAppendMap.GetAttributeValueFunc(j);
                mb_aiAttributePercentFuncs[j] += vAppendMap.GetAttributePercentFunc(j);
            }
        }
        // The final value is the rounded product of the summed value, the summed percent and
        // ATTRIBUTE_PERCENT_VALUE_INT_2_DOUBLE. A value sum of 200 with a percent sum of 0 gives
        // 0.
        for (int i = 0; i < mb_aiAttributeValueFuncs.Length; ++i)
        {
            Fix64 fPercent = (Fix64)mb_aiAttributePercentFuncs[i] * (Fix64)GameControllerHelper.ATTRIBUTE_PERCENT_VALUE_INT_2_DOUBLE;
            Fix64 fValue = (Fix64)mb_aiAttributeValueFuncs[i] * fPercent;
            mb_aiAttributeFinaleValues[i] = (int)Fix64.Round(fValue);
        }
    }
}
