using System.Collections.Generic;

/// <summary>
/// Binary min-heap over innerList: the element whose Compare is lowest sits at the top. Subclasses
/// give the order (Compare) and may keep each element's slot (setIndex/getIndex/clearIndex) so
/// Update and Remove find it without a search.
/// </summary>
public abstract class PriorityQueue<T>
{
    protected List<T> innerList = new List<T>();

    public int Count
    {
        get { return innerList.Count; }
    }

    /// <summary>Negative when element i must come out before element j.</summary>
    protected abstract int Compare(int i, int j);

    protected virtual void setIndex(T item, int index)
    {
    }

    /// <summary>Slot of the item in innerList, or -1; the default searches the list.</summary>
    protected virtual int getIndex(T item)
    {
        return innerList.IndexOf(item);
    }

    protected virtual void clearIndex(T item)
    {
    }

    public void Push(T item)
    {
        innerList.Add(item);
        int i = innerList.Count - 1;
        setIndex(item, i);
        SiftUp(i);
    }

    public T Peek()
    {
        return innerList.Count > 0 ? innerList[0] : default(T);
    }

    /// <summary>Takes the top element out; default(T) when empty.</summary>
    public T Pop()
    {
        if (innerList.Count == 0)
        {
            return default(T);
        }
        T top = innerList[0];
        RemoveAt(0);
        return top;
    }

    /// <summary>Restores the order after the item's key changed.</summary>
    public void Update(T item)
    {
        int i = getIndex(item);
        if (i < 0 || i >= innerList.Count)
        {
            return;
        }
        SiftDown(SiftUp(i));
    }

    public bool Contains(T item)
    {
        int i = getIndex(item);
        return i >= 0 && i < innerList.Count && EqualityComparer<T>.Default.Equals(innerList[i], item);
    }

    public bool Remove(T item)
    {
        if (!Contains(item))
        {
            return false;
        }
        RemoveAt(getIndex(item));
        return true;
    }

    public void Clear()
    {
        for (int i = 0; i < innerList.Count; i++)
        {
            clearIndex(innerList[i]);
        }
        innerList.Clear();
    }

    private void RemoveAt(int i)
    {
        T item = innerList[i];
        int iLast = innerList.Count - 1;
        if (i != iLast)
        {
            Swap(i, iLast);
        }
        innerList.RemoveAt(iLast);
        clearIndex(item);
        if (i < innerList.Count)
        {
            SiftDown(SiftUp(i));
        }
    }

    private void Swap(int i, int j)
    {
        T tmp = innerList[i];
        innerList[i] = innerList[j];
        innerList[j] = tmp;
        setIndex(innerList[i], i);
        setIndex(innerList[j], j);
    }

    private int SiftUp(int i)
    {
        while (i > 0)
        {
            int iParent = (i - 1) / 2;
            if (Compare(i, iParent) >= 0)
            {
                break;
            }
            Swap(i, iParent);
            i = iParent;
        }
        return i;
    }

    private void SiftDown(int i)
    {
        while (true)
        {
            int iLeft = 2 * i + 1;
            if (iLeft >= innerList.Count)
            {
                break;
            }
            int iBest = iLeft;
            if (iLeft + 1 < innerList.Count && Compare(iLeft + 1, iLeft) < 0)
            {
                iBest = iLeft + 1;
            }
            if (Compare(iBest, i) >= 0)
            {
                break;
            }
            Swap(i, iBest);
            i = iBest;
        }
    }
}
