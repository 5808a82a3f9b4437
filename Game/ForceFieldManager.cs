/*
 * Keeps a sorted list and a set of integer IDs and hands out new IDs one above the largest. Init
 * sorts the serialized list and builds the set, so it must run before AllocId, which adds to that
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
[Serializable]
public class ForceFieldManager : MonoBehaviour
{
    private HashSet<int> mb_vFFIDSet;

    public List<int> mb_vFFIDList = new List<int> ();

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Init()
    {
        this.mb_vFFIDList.Sort(new Comparison<int> (this.FFCompare));
        this.mb_vFFIDSet = new HashSet<int>();
        foreach (int i in this.mb_vFFIDList)
        {
            this.mb_vFFIDSet.Add(i);
        }
    }

    public int AllocId()
    {
        int result = 10000;
        int count = this.mb_vFFIDList.Count;
        if (count > 0)
        {
            // New ID is the last, largest, sorted entry plus one, e.g. 10003 after [10000, 10003];
            // an empty list starts at 10000.
            result = this.mb_vFFIDList[count - 1] + 1;
        }
        this.mb_vFFIDList.Add(result);
        this.mb_vFFIDSet.Add(result);
        this.mb_vFFIDList.Sort(new Comparison<int> (this.FFCompare));
        return result;
    }

    private int FFCompare(int iID1, int iID2)
    {
        // Equal IDs compare as 1, so the comparer never returns 0.
        return (iID1 >= iID2) ? 1 : -1;
    }
}
