using System;
using System.Collections.Generic;

/// <summary>
/// Object pool with a free list: Alloc hands out a free object, making more with the allocator
/// when none is left; Dealloc puts an object back. Callers reset an object before they return it.
/// </summary>
public class ToolKitBaseMemoryPool<T> where T : class
{
    private Func<T> mb_vAllocator = null;
    private Stack<T> mb_vFreeList = new Stack<T>();
    private int mb_iGrowCount = 1;

    /// <summary>
    /// vAllocator makes one new object; iInitCount objects are made now, iGrowCount more each
    /// time the free list runs empty.
    /// </summary>
    public void Init(Func<T> vAllocator, int iInitCount, int iGrowCount)
    {
        mb_vAllocator = vAllocator;
        mb_vFreeList.Clear();
        mb_iGrowCount = Math.Max(1, iGrowCount);
        _grow(iInitCount);
    }

    /// <summary>
    /// Returns null only when the pool has no allocator (Init not called) or the allocator fails.
    /// </summary>
    public T Alloc()
    {
        if (mb_vFreeList.Count == 0)
        {
            _grow(mb_iGrowCount);
        }
        if (mb_vFreeList.Count == 0)
        {
            return null;
        }
        return mb_vFreeList.Pop();
    }

    public void Dealloc(T vObject)
    {
        if (null == vObject)
        {
            return;
        }
        mb_vFreeList.Push(vObject);
    }

    private void _grow(int iCount)
    {
        if (null == mb_vAllocator)
        {
            return;
        }
        for (int i = 0; i < iCount; ++i)
        {
            T vObject = mb_vAllocator();
            if (null == vObject)
            {
                return;
            }
            mb_vFreeList.Push(vObject);
        }
    }
}
