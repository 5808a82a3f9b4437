// Stand-in for the A* Pathfinding Project's Pathfinding.GraphUpdateShape, not that library:
// a polygon given by world points, and the bounds that hold it.
using UnityEngine;

namespace Pathfinding
{
    public class GraphUpdateShape
    {
        /// <summary>The corners of the shape, in world space.</summary>
        public Vector3[] points;

        public GraphUpdateShape()
        {
        }

        /// <summary>
        /// The smallest box holding every point (a zero box at the origin when there are none).
        /// </summary>
        public Bounds GetBounds()
        {
            if (points == null || points.Length == 0)
            {
                return new Bounds();
            }
            Bounds vBounds = new Bounds(points[0], Vector3.zero);
            for (int i = 1; i < points.Length; i++)
            {
                vBounds.Encapsulate(points[i]);
            }
            return vBounds;
        }
    }
}
