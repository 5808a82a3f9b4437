// Stand-in for the A* Pathfinding Project's Seeker, not that library: holds which node tags
// the unit may walk on.
using UnityEngine;

public class Seeker : MonoBehaviour
{
    /// <summary>
    /// Bit mask of the tags (bit n = tag n) a path may cross. All tags by default.
    /// </summary>
    public int traversableTags = -1;

    /// <summary>True when tag <paramref name="iTag"/> is in traversableTags.</summary>
    public bool CanTraverse(int iTag)
    {
        return ((traversableTags >> iTag) & 1) != 0;
    }
}
