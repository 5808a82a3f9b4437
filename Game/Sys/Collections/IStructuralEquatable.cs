using System.Collections;

namespace Sys.Collections
{
    /// <summary>
    /// Structural equality of a composite object (Sys.Tuple): its parts are compared one by one
    /// with the given comparer. Sibling of IStructuralComparable.
    /// </summary>
    public interface IStructuralEquatable
    {
        bool Equals(object other, IEqualityComparer comparer);

        int GetHashCode(IEqualityComparer comparer);
    }
}
