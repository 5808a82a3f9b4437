/*
 * Binds the generic priority queue to elements that carry their own Index, so each element's heap
 * slot is stored on the element and slots are ordered by the elements' CompareTo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HasIndexPriorityQueue<T> : PriorityQueue<T> where T : HasIndex, IComparable
{
    public HasIndexPriorityQueue()
    {

    }

    protected override void setIndex(T point, int index)
    {
        point.Index = index;
    }

    protected override int getIndex(T point)
    {
        return point.Index;
    }

    protected override void clearIndex(T point)
    {
        point.Index = -1;
    }

    protected override int Compare(int i, int j)
    {
        return innerList[i].CompareTo(innerList[j]);
    }
}
