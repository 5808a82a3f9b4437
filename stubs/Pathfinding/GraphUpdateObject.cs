// Stand-in for the A* Pathfinding Project's Pathfinding.GraphUpdateObject, not that library:
// an area of the graph and the change to make there (here only the node tag).
using UnityEngine;

namespace Pathfinding
{
    public class GraphUpdateObject
    {
        /// <summary>The area whose nodes change (compared on the XZ plane).</summary>
        public Bounds bounds;

        /// <summary>When true the nodes in the area get the tag setTag.</summary>
        public bool modifyTag;

        /// <summary>The tag (0-31) written when modifyTag is true.</summary>
        public int setTag;

        /// <summary>Whether colliders would be rechecked; kept, no physics here.</summary>
        public bool updatePhysics = true;

        public GraphUpdateObject()
        {
        }

        public GraphUpdateObject(Bounds b)
        {
            bounds = b;
        }
    }
}
