/*
 * Builds, once at start-up, a lookup from filter-function ID to exclusion lists read from the
 * filter config table. Init walks every config entry and turns each '|'-separated text field into
 * a list of longs with _string2LongVec. It stores the result under the entry's ID, and a later
 * entry with the same ID replaces an earlier one. GetActiveObjectFilter then serves these entries
 * by ID, so it finds nothing until Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiveObjectFilterEntry
{
    /// <summary>
    /// Stays -1 only on an entry that Init has not filled from a config row.
    /// </summary>
    public int mb_iActiveObjectFilterFuncID = -1;
    public List<long> mb_vExcludeType = new List<long>();        // 根据主类别过滤
    public List<long> mb_vExcludeNonType = new List<long>();     // 根据主类别反向过滤
    public List<long> mb_vExcludeCharType = new List<long>();    // 根据具体种类过滤
    public List<long> mb_vExcludeNonCharType = new List<long>(); // 根据具体种类反向过滤
}
//  ActiveObjectFilter管理器
public class ActiveObjectFilterManager
{
    #region CTor
    private static ActiveObjectFilterManager instance = new ActiveObjectFilterManager();
    public static ActiveObjectFilterManager Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion
    #region CTor
    public bool Init()
    {
        ConfigFilterFunc rvConfigFilterFunc = ToolKitBaseDBManager.Instance.ConfigInfoFilterFunc;
        
        foreach (System.Collections.DictionaryEntry rkKeyValue in rvConfigFilterFunc.mb_vDataEntryTable)
        {
            ConfigFilterFunc.DataEntry rvEntry = rkKeyValue.Value as ConfigFilterFunc.DataEntry;
            ActiveObjectFilterEntry rkNVEntry = new ActiveObjectFilterEntry();
            rkNVEntry.mb_iActiveObjectFilterFuncID = rvEntry.mb_iID;
            //  转换数据
            if (GameControllerHelper.INVALID_STRING != rvEntry.mb_vExcludeType)
            {
                // A field equal to INVALID_STRING is skipped and its list stays empty, so that
                // exclusion rule has nothing to match.
                _string2LongVec(ref rvEntry.mb_vExcludeType, ref rkNVEntry.mb_vExcludeType);
            }
            if (GameControllerHelper.INVALID_STRING != rvEntry.mb_vExcludeNonType)
            {
                _string2LongVec(ref rvEntry.mb_vExcludeNonType, ref rkNVEntry.mb_vExcludeNonType);
            }

            if (GameControllerHelper.INVALID_STRING != rvEntry.mb_vExcludeCharType)
            {
                _string2LongVec(ref rvEntry.mb_vExcludeCharType, ref rkNVEntry.mb_vExcludeCharType);
            }

            if (GameControllerHelper.INVALID_STRING != rvEntry.mb_vExcludeNonCharType)
            {
                _string2LongVec(ref rvEntry.mb_vExcludeNonCharType, ref rkNVEntry.mb_vExcludeNonCharType);
            }

            mb_vActiveObjectFilterIDPtrMap[rvEntry.mb_iID] = rkNVEntry;
        }
        return true;
    }
    #endregion
    #region API
    /// <summary>
    /// Returns null for an ID that Init never loaded, so callers must check the result before
    /// reading the lists.
    /// </summary>
    public ActiveObjectFilterEntry GetActiveObjectFilter(int iFuncID)
    {
        if (mb_vActiveObjectFilterIDPtrMap.ContainsKey(iFuncID))
        {
            return mb_vActiveObjectFilterIDPtrMap[iFuncID];
        }
        return null;
    }
    #endregion
    #region 工具函数
    /// <summary>
    /// Splits on '|' and appends each piece, parsed as a long, without clearing the list first:
    /// "3|17" adds 3 and 17. long.Parse throws on any piece that is not a number, including an
    /// empty piece from a doubled or trailing '|'.
    /// </summary>
    public bool _string2LongVec(ref string rvLongVecStr, ref List<long> rvLongVec)
    {
        string[] vsSplit = rvLongVecStr.Split('|');
        foreach (string rvString in vsSplit)
        {
            rvLongVec.Add(long.Parse(rvString));
        }
        return true;
    }
    #endregion
    #region MyRegion
    //  List映射
    Dictionary<int, ActiveObjectFilterEntry> mb_vActiveObjectFilterIDPtrMap = new Dictionary<int, ActiveObjectFilterEntry>();
#endregion
}
