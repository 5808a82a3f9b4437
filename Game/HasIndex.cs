/// <summary>
/// An element that remembers its slot in a HasIndexPriorityQueue; -1 when it is in none.
/// </summary>
public interface HasIndex
{
    int Index { get; set; }
}
