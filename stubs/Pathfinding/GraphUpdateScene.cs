// Stand-in for the A* Pathfinding Project's Pathfinding.GraphUpdateScene, not that library:
// a scene component that marks its area of the graph with a tag when applied.
using UnityEngine;

namespace Pathfinding
{
    public class GraphUpdateScene : MonoBehaviour
    {
        /// <summary>The corners of the area, local to this object's transform.</summary>
        public Vector3[] points;

        /// <summary>When true the area gets the tag setTag.</summary>
        public bool modifyTag;

        /// <summary>The tag (0-31) written when modifyTag is true.</summary>
        public int setTag;

        /// <summary>Whether colliders would be rechecked; kept, no physics here.</summary>
        public bool updatePhysics;

        /// <summary>
        /// Queues this area's change on the active AstarPath; it takes effect at its next UpdateLogic.
        /// With no points the area is a 1x1x1 box at this object's position.
        /// </summary>
        public void Apply()
        {
            if (AstarPath.active == null)
            {
                return;
            }
            Bounds vBounds;
            if (points == null || points.Length == 0)
            {
                vBounds = new Bounds(transform.position, Vector3.one);
            }
            else
            {
                GraphUpdateShape vShape = new GraphUpdateShape();
                vShape.points = new Vector3[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    vShape.points[i] = transform.TransformPoint(points[i]);
                }
                vBounds = vShape.GetBounds();
            }
            GraphUpdateObject vUpdate = new GraphUpdateObject(vBounds);
            vUpdate.modifyTag = modifyTag;
            vUpdate.setTag = setTag;
            vUpdate.updatePhysics = updatePhysics;
            AstarPath.active.UpdateGraphs(vUpdate);
        }
    }
}
