// Stand-in for the A* Pathfinding Project's AstarPath (the game's modified 3.x with OnAwake and
// UpdateLogic driven by the game's lockstep), not that library. The graph is the open battle plane:
// every point has tag 0 until graph updates tag areas of it (a later update wins where areas
// overlap). Paths are straight lines, bent at the corners of tagged areas (the shortest way round
// the areas whose tag the seeker may not cross).
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    /// <summary>The graph in use; set by OnAwake (or Awake when none is set yet).</summary>
    public static AstarPath active;

    /// <summary>Tag of every point no graph update has touched.</summary>
    public int defaultTag = 0;

    /// <summary>How far outside a blocked area's corner a path turns, in world units.</summary>
    public float cornerMargin = 0.3f;

    /// <summary>Spacing of the points a path leg is checked at, in world units.</summary>
    public float checkStep = 0.25f;

    /// <summary>An area of the plane and the tag its points carry.</summary>
    private struct TagArea
    {
        public float fMinX;
        public float fMinZ;
        public float fMaxX;
        public float fMaxZ;
        public int iTag;

        public bool Contains(Vector3 vPoint)
        {
            return vPoint.x >= fMinX && vPoint.x <= fMaxX && vPoint.z >= fMinZ && vPoint.z <= fMaxZ;
        }

        public bool SameArea(TagArea vOther)
        {
            return fMinX == vOther.fMinX && fMinZ == vOther.fMinZ && fMaxX == vOther.fMaxX && fMaxZ == vOther.fMaxZ;
        }
    }

    private readonly List<TagArea> mb_vAreas = new List<TagArea>();
    private readonly List<GraphUpdateObject> mb_vPending = new List<GraphUpdateObject>();

    private void Awake()
    {
        if (active == null)
        {
            active = this;
        }
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    /// <summary>
    /// Makes this the active graph and starts it anew (no tagged areas, nothing queued).
    /// The game calls it when a battle scene's Pathing object is set up.
    /// </summary>
    public void OnAwake()
    {
        active = this;
        mb_vAreas.Clear();
        mb_vPending.Clear();
    }

    /// <summary>
    /// Queues a graph change; it takes effect at the next UpdateLogic, so every client applies it
    /// on the same logic frame.
    /// </summary>
    public void UpdateGraphs(GraphUpdateObject vUpdate)
    {
        if (vUpdate != null)
        {
            mb_vPending.Add(vUpdate);
        }
    }

    /// <summary>
    /// One logic step: applies the queued graph changes in the order they came.
    /// </summary>
    public void UpdateLogic()
    {
        for (int i = 0; i < mb_vPending.Count; i++)
        {
            _apply(mb_vPending[i]);
        }
        mb_vPending.Clear();
    }

    /// <summary>The tag at a point of the plane (y is ignored).</summary>
    public int GetTag(Vector3 vPosition)
    {
        for (int i = mb_vAreas.Count - 1; i >= 0; i--)
        {
            if (mb_vAreas[i].Contains(vPosition))
            {
                return mb_vAreas[i].iTag;
            }
        }
        return defaultTag;
    }

    /// <summary>True when the tag at the point is in the mask (bit n = tag n).</summary>
    public bool IsTraversable(Vector3 vPosition, int iTraversableTags)
    {
        return ((iTraversableTags >> GetTag(vPosition)) & 1) != 0;
    }

    /// <summary>
    /// A path from start to end for a walker that may cross the tags in the mask: the corner
    /// points to walk through, start first, end last. Areas holding the start or the end don't
    /// block (a unit may walk out of or into the area it stands in or aims at). When no way round
    /// is found the path is the straight line.
    /// </summary>
    public List<Vector3> FindPath(Vector3 vStart, Vector3 vEnd, int iTraversableTags)
    {
        List<Vector3> vPath = new List<Vector3>();
        vPath.Add(vStart);
        if (_legClear(vStart, vEnd, vStart, vEnd, iTraversableTags))
        {
            vPath.Add(vEnd);
            return vPath;
        }

        // Way points: start, end, the corners (just outside) of every blocking area and the corners
        // (just inside) of every walkable one.
        List<Vector3> vNodes = new List<Vector3>();
        vNodes.Add(vStart);
        vNodes.Add(vEnd);
        for (int i = 0; i < mb_vAreas.Count; i++)
        {
            TagArea vArea = mb_vAreas[i];
            float fY = vStart.y;
            if (((iTraversableTags >> vArea.iTag) & 1) != 0)
            {
                // A walkable area (a bridge over a blocked one): its corners, just inside, are way points too.
                float fInX = Mathf.Min(cornerMargin, (vArea.fMaxX - vArea.fMinX) * 0.5f);
                float fInZ = Mathf.Min(cornerMargin, (vArea.fMaxZ - vArea.fMinZ) * 0.5f);
                _addCorner(vNodes, new Vector3(vArea.fMinX + fInX, fY, vArea.fMinZ + fInZ), vStart, vEnd, iTraversableTags);
                _addCorner(vNodes, new Vector3(vArea.fMinX + fInX, fY, vArea.fMaxZ - fInZ), vStart, vEnd, iTraversableTags);
                _addCorner(vNodes, new Vector3(vArea.fMaxX - fInX, fY, vArea.fMinZ + fInZ), vStart, vEnd, iTraversableTags);
                _addCorner(vNodes, new Vector3(vArea.fMaxX - fInX, fY, vArea.fMaxZ - fInZ), vStart, vEnd, iTraversableTags);
                continue;
            }
            if (vArea.Contains(vStart) || vArea.Contains(vEnd))
            {
                continue;
            }
            _addCorner(vNodes, new Vector3(vArea.fMinX - cornerMargin, fY, vArea.fMinZ - cornerMargin), vStart, vEnd, iTraversableTags);
            _addCorner(vNodes, new Vector3(vArea.fMinX - cornerMargin, fY, vArea.fMaxZ + cornerMargin), vStart, vEnd, iTraversableTags);
            _addCorner(vNodes, new Vector3(vArea.fMaxX + cornerMargin, fY, vArea.fMinZ - cornerMargin), vStart, vEnd, iTraversableTags);
            _addCorner(vNodes, new Vector3(vArea.fMaxX + cornerMargin, fY, vArea.fMaxZ + cornerMargin), vStart, vEnd, iTraversableTags);
        }

        // Shortest way over the visibility graph (Dijkstra; legs are checked when first needed).
        int iCount = vNodes.Count;
        float[] vDistance = new float[iCount];
        int[] vPrevious = new int[iCount];
        bool[] vDone = new bool[iCount];
        for (int i = 0; i < iCount; i++)
        {
            vDistance[i] = float.MaxValue;
            vPrevious[i] = -1;
        }
        vDistance[0] = 0f;
        while (true)
        {
            int iCurrent = -1;
            for (int i = 0; i < iCount; i++)
            {
                if (!vDone[i] && vDistance[i] < float.MaxValue && (iCurrent < 0 || vDistance[i] < vDistance[iCurrent]))
                {
                    iCurrent = i;
                }
            }
            if (iCurrent < 0 || iCurrent == 1)
            {
                break;
            }
            vDone[iCurrent] = true;
            for (int i = 0; i < iCount; i++)
            {
                if (vDone[i])
                {
                    continue;
                }
                float fLength = _flatDistance(vNodes[iCurrent], vNodes[i]);
                if (vDistance[iCurrent] + fLength >= vDistance[i])
                {
                    continue;
                }
                if (_legClear(vNodes[iCurrent], vNodes[i], vStart, vEnd, iTraversableTags))
                {
                    vDistance[i] = vDistance[iCurrent] + fLength;
                    vPrevious[i] = iCurrent;
                }
            }
        }

        if (vPrevious[1] < 0)
        {
            vPath.Add(vEnd);
            return vPath;
        }
        List<Vector3> vReversed = new List<Vector3>();
        for (int i = 1; i > 0; i = vPrevious[i])
        {
            vReversed.Add(vNodes[i]);
        }
        for (int i = vReversed.Count - 1; i >= 0; i--)
        {
            vPath.Add(vReversed[i]);
        }
        return vPath;
    }

    private void _apply(GraphUpdateObject vUpdate)
    {
        if (!vUpdate.modifyTag)
        {
            return;
        }
        Vector3 vMin = vUpdate.bounds.min;
        Vector3 vMax = vUpdate.bounds.max;
        TagArea vArea = new TagArea();
        vArea.fMinX = vMin.x;
        vArea.fMinZ = vMin.z;
        vArea.fMaxX = vMax.x;
        vArea.fMaxZ = vMax.z;
        vArea.iTag = vUpdate.setTag & 31;
        // A later write to exactly the same area replaces the earlier one (as rewriting the same
        // nodes would), so tagging and restoring a building's area doesn't pile up entries.
        for (int i = mb_vAreas.Count - 1; i >= 0; i--)
        {
            if (mb_vAreas[i].SameArea(vArea))
            {
                mb_vAreas.RemoveAt(i);
            }
        }
        mb_vAreas.Add(vArea);
    }

    private void _addCorner(List<Vector3> vNodes, Vector3 vCorner, Vector3 vStart, Vector3 vEnd, int iTraversableTags)
    {
        if (_pointFree(vCorner, vStart, vEnd, iTraversableTags))
        {
            vNodes.Add(vCorner);
        }
    }

    /// <summary>
    /// True when the point may be walked on: its tag is allowed, or the blocking area there holds
    /// the start or the end.
    /// </summary>
    private bool _pointFree(Vector3 vPoint, Vector3 vStart, Vector3 vEnd, int iTraversableTags)
    {
        for (int i = mb_vAreas.Count - 1; i >= 0; i--)
        {
            TagArea vArea = mb_vAreas[i];
            if (!vArea.Contains(vPoint))
            {
                continue;
            }
            if (((iTraversableTags >> vArea.iTag) & 1) != 0)
            {
                return true;
            }
            return vArea.Contains(vStart) || vArea.Contains(vEnd);
        }
        return ((iTraversableTags >> defaultTag) & 1) != 0;
    }

    /// <summary>True when every checked point of the straight leg may be walked on.</summary>
    private bool _legClear(Vector3 vFrom, Vector3 vTo, Vector3 vStart, Vector3 vEnd, int iTraversableTags)
    {
        float fLength = _flatDistance(vFrom, vTo);
        int iSteps = Mathf.Max(1, (int)(fLength / Mathf.Max(checkStep, 0.01f)));
        for (int i = 0; i <= iSteps; i++)
        {
            Vector3 vPoint = Vector3.Lerp(vFrom, vTo, (float)i / iSteps);
            if (!_pointFree(vPoint, vStart, vEnd, iTraversableTags))
            {
                return false;
            }
        }
        return true;
    }

    private static float _flatDistance(Vector3 vA, Vector3 vB)
    {
        float fX = vA.x - vB.x;
        float fZ = vA.z - vB.z;
        return Mathf.Sqrt(fX * fX + fZ * fZ);
    }
}
