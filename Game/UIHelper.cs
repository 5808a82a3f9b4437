/*
 * Provides lazy sequence helpers: ChainedEnumerable concatenates several sequences, and Zip pairs
 * two sequences element by element into ZipEntry records that carry the position.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

//辅助迭代器运行的类
public class ChainedEnumerable<T> : IEnumerable, IEnumerable<T>
{
    //放置列表
    private List<IEnumerable<T>> enumerators;

    //构造函数
    public ChainedEnumerable(params IEnumerable<T>[] enumerators)
    {
        this.enumerators = new List<IEnumerable<T>>();
        foreach(IEnumerable<T> enumerator in enumerators)
        {
            // Null sequences are dropped here so they are never enumerated; the others are read
            // afresh each time GetEnumerator runs.
            if (enumerator != null)
                this.enumerators.Add(enumerator);
        }
    }

    #region IEnumerable Members
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    #endregion

    #region IEnumerable<T> Members
    public IEnumerator<T> GetEnumerator()
    {
        foreach (IEnumerable<T> enumerator in this.enumerators)
        {
            foreach (T value in enumerator)
                yield return value;
        }
    }

    #endregion
}

//辅助迭代器的扩展类，对T1，T2两个List同时获得两个实例
public sealed class ZipEntry<T1, T2>
{
    public ZipEntry(Int32 index, T1 value1, T2 value2)
    {
        this.Index = index;
        this.Value1 = value1;
        this.Value2 = value2;
    }

    public int Index { get; private set; }
    public T1 Value1 { get; private set; }
    public T2 Value2 { get; private set; }
}

//辅助迭代器的实际类
public static class EnumerableExtensions
{
    public static IEnumerable<ZipEntry<T1, T2>> Zip<T1, T2>(IEnumerable<T1> collection1, IEnumerable<T2> collection2)
    {
        // Because this is an iterator method, these null checks throw only when enumeration
        // starts, not at the call.
        if (collection1 == null)
            throw new ArgumentNullException("collection1");
        if (collection2 == null)
            throw new ArgumentNullException("collection2");

        Int32 index = 0;
        using (var enumerator1 = collection1.GetEnumerator())
        using (var enumerator2 = collection2.GetEnumerator())
        {
            // Pairing stops at the shorter sequence: lengths 3 and 5 give three entries with Index
            // 0, 1 and 2. When the first sequence ends, the second is not advanced.
            while (enumerator1.MoveNext() && enumerator2.MoveNext())
            {
                yield return new ZipEntry<T1, T2>(index, enumerator1.Current, enumerator2.Current);
                ++index;
            }
        }
    }
}
