/// <summary>
/// 属性附加表
/// </summary>
public class ActiveObjectAttributeAppendMap
{
    /// <summary>
    /// 属性附加值  按整型关系式计算
    /// </summary>
    protected int[] mb_aiAttributeValueFuncs = new int[(int)AttributeNode.ATTR_TYPE.ATTR_INVALID];

    /// <summary>
    /// 属性附加值  按%计算
    /// </summary>
    protected int[] mb_aiAttributePercentFuncs = new int[(int)AttributeNode.ATTR_TYPE.ATTR_INVALID];

    public ActiveObjectAttributeAppendMap()
    {

    }

    /// <summary>
    /// Zeroes both arrays, which share one length, the ATTR_INVALID enum value; valid attribute
    /// types run from 0 to one less than that, and any other index throws.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < mb_aiAttributeValueFuncs.Length; ++i)
        {
            mb_aiAttributeValueFuncs[i] = 0;
            mb_aiAttributePercentFuncs[i] = 0;
        }
    }

    /// <summary>
    /// Adds to the stored amount rather than replacing it: adding 5 and then 3 for one type leaves
    /// 8 until Clear.
    /// </summary>
    public void AddAttributeValueFunc(int iAttributeType, int iValueFunc)
    {
        mb_aiAttributeValueFuncs[iAttributeType] += iValueFunc;
    }
    public void AddAttributePercentFunc(int iAttributeType, int iPercentFunc)
    {
        mb_aiAttributePercentFuncs[iAttributeType] += iPercentFunc;
    }
    /// <summary>
    /// Read back type by type when ActiveObjectAttributeMap.RecomputeAll sums the attached maps.
    /// </summary>
    public int GetAttributeValueFunc(int iAttributeType)
    {
        return mb_aiAttributeValueFuncs[iAttributeType];
    }
    public int GetAttributePercentFunc(int iAttributeType)
    {
        return mb_aiAttributePercentFuncs[iAttributeType];
    }
}
