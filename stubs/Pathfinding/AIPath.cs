// Stand-in for the A* Pathfinding Project's AIPath (the game's modified 3.x: target is a point,
// OnStart/Enable/Disable/UpdateLogic/TargetReached are driven by the game's lockstep), not that
// library. SearchPath asks the active AstarPath for a path to target; each UpdateLogic walks it at
// `speed` for one fixed time step on the XZ plane. The walker is this object's transform unless a
// derived class moves something else (GetFeetPosition/Move/GetSpeed).
using System.Collections.Generic;
using UnityEngine;

public class AIPath : MonoBehaviour
{
    /// <summary>Where the path goes (a world point).</summary>
    public Vector3 target;

    /// <summary>Walking speed in world units per second.</summary>
    public float speed = 3f;

    /// <summary>Distance on the XZ plane at which the target counts as reached.</summary>
    public float endReachedDistance = 0.2f;

    /// <summary>When false UpdateLogic leaves the walker where it is.</summary>
    public bool canMove = true;

    /// <summary>When false SearchPath does nothing.</summary>
    public bool canSearch = true;

    /// <summary>Whose traversable tags the path keeps to (found by OnStart).</summary>
    protected Seeker seeker;

    private List<Vector3> mb_vPath;
    private int mb_iWaypoint;
    private bool mb_bTargetReached = true;
    private bool mb_bHasTarget;

    /// <summary>
    /// True when there is nothing left to walk: the walker is within endReachedDistance of the
    /// target, or no path has been searched since OnStart/Disable.
    /// </summary>
    public bool TargetReached
    {
        get { return mb_bTargetReached; }
    }

    /// <summary>
    /// Sets the walker up: finds its Seeker and drops any old path.
    /// </summary>
    public void OnStart()
    {
        seeker = GetComponent<Seeker>();
        if (seeker == null)
        {
            seeker = GetComponentInParent<Seeker>();
        }
        _clearPath();
        mb_bHasTarget = false;
    }

    /// <summary>
    /// Plans a new path from where the walker is to target.
    /// </summary>
    public void SearchPath()
    {
        if (!canSearch)
        {
            return;
        }
        mb_bHasTarget = true;
        Vector3 vStart = GetFeetPosition();
        Vector3 vEnd = new Vector3(target.x, vStart.y, target.z);
        if (_flatDistance(vStart, vEnd) <= endReachedDistance)
        {
            _clearPath();
            return;
        }
        int iTags = seeker != null ? seeker.traversableTags : -1;
        if (AstarPath.active != null)
        {
            mb_vPath = AstarPath.active.FindPath(vStart, vEnd, iTags);
        }
        else
        {
            mb_vPath = new List<Vector3>();
            mb_vPath.Add(vStart);
            mb_vPath.Add(vEnd);
        }
        mb_iWaypoint = 1;
        mb_bTargetReached = false;
    }

    /// <summary>Plans again towards the last target, if there is one.</summary>
    public void Enable()
    {
        if (mb_bHasTarget)
        {
            SearchPath();
        }
    }

    /// <summary>Stops walking and drops the path.</summary>
    public void Disable()
    {
        _clearPath();
    }

    /// <summary>
    /// One logic step: walks speed * Time.fixedDeltaTime along the path, through as many of its
    /// corners as that reaches; TargetReached turns true at the end.
    /// </summary>
    public virtual void UpdateLogic()
    {
        if (!canMove || mb_bTargetReached || mb_vPath == null)
        {
            return;
        }
        Vector3 vPosition = GetFeetPosition();
        float fStep = GetSpeed() * Time.fixedDeltaTime;
        Vector3 vDirection = Vector3.zero;
        while (fStep > 0f && mb_iWaypoint < mb_vPath.Count)
        {
            Vector3 vWaypoint = mb_vPath[mb_iWaypoint];
            vWaypoint.y = vPosition.y;
            float fDistance = _flatDistance(vPosition, vWaypoint);
            if (fDistance > 0f)
            {
                vDirection = (vWaypoint - vPosition) / fDistance;
            }
            if (fDistance <= fStep)
            {
                vPosition = vWaypoint;
                fStep -= fDistance;
                mb_iWaypoint++;
            }
            else
            {
                vPosition += vDirection * fStep;
                fStep = 0f;
            }
        }
        Move(vPosition, vDirection);
        Vector3 vEnd = mb_vPath[mb_vPath.Count - 1];
        vEnd.y = vPosition.y;
        if (mb_iWaypoint >= mb_vPath.Count || _flatDistance(vPosition, vEnd) <= endReachedDistance)
        {
            _clearPath();
        }
    }

    /// <summary>Where the walker stands.</summary>
    protected virtual Vector3 GetFeetPosition()
    {
        return transform.position;
    }

    /// <summary>Walking speed for this step.</summary>
    protected virtual float GetSpeed()
    {
        return speed;
    }

    /// <summary>Puts the walker at the new position, facing the way it walked.</summary>
    protected virtual void Move(Vector3 vPosition, Vector3 vDirection)
    {
        transform.position = vPosition;
        if (vDirection != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(vDirection);
        }
    }

    private void _clearPath()
    {
        mb_vPath = null;
        mb_iWaypoint = 0;
        mb_bTargetReached = true;
    }

    private static float _flatDistance(Vector3 vA, Vector3 vB)
    {
        float fX = vA.x - vB.x;
        float fZ = vA.z - vB.z;
        return Mathf.Sqrt(fX * fX + fZ * fZ);
    }
}
