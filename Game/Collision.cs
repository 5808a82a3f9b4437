/// <summary>
/// How a found collision is to be resolved: CMT_NONE when there is none, else which of the pair
/// gets pushed (a body with a mass of zero or less never moves).
/// </summary>
public enum ColliderMoveType
{
    CMT_NONE = 0,
    /// <summary>Both bodies move, each by the other's share of the summed mass.</summary>
    CMT_BOTH,
    /// <summary>Only the first body (A) moves; B is static.</summary>
    CMT_FIRST,
    /// <summary>Only the second body (B) moves; A is static.</summary>
    CMT_SECOND,
    /// <summary>They overlap but both are static, so nothing moves.</summary>
    CMT_STATIC,
}

/// <summary>
/// A pair of bodies whose boxes overlap: the broad phase's candidate for a narrow test.
/// </summary>
public class CollisionBroadPhase
{
    public PhysicsObject A { get; private set; }
    public PhysicsObject B { get; private set; }

    public CollisionBroadPhase(PhysicsObject a, PhysicsObject b)
    {
        A = a;
        B = b;
    }
}

/// <summary>
/// An exact overlap of two bodies on the map plane whose height ranges (Upward, x bottom, y top,
/// edges included) meet. Normal points from A towards B (not normalized, never zero) and Depth is
/// how far B must go along it, relative to A, to part them. Circles and rectangles that only
/// touch do not collide.
/// </summary>
public class CollisionNarrowPhase
{
    public PhysicsObject A { get; private set; }
    public PhysicsObject B { get; private set; }
    public Vector2Int Normal { get; private set; }
    public int Depth { get; private set; }

    private CollisionNarrowPhase(PhysicsObject a, PhysicsObject b, Vector2Int normal, int depth)
    {
        A = a;
        B = b;
        Normal = normal;
        Depth = depth;
    }

    /// <summary>The overlap of the pair, or null when the bodies do not collide.</summary>
    public static CollisionNarrowPhase GetNarrowCollision(CollisionBroadPhase broadPhase)
    {
        PhysicsObject a = broadPhase.A;
        PhysicsObject b = broadPhase.B;
        if (a == null || b == null || a == b)
        {
            return null;
        }
        if (a.Upward.y < b.Upward.x || b.Upward.y < a.Upward.x)
        {
            return null;
        }
        if (a.ColliderType == ColliderEnum.Circle && b.ColliderType == ColliderEnum.Circle)
        {
            return CircleCircle(a, b);
        }
        if (a.ColliderType == ColliderEnum.Circle)
        {
            return CircleRect(a, b, false);
        }
        if (b.ColliderType == ColliderEnum.Circle)
        {
            return CircleRect(b, a, true);
        }
        return RectRect(a, b);
    }

    private static CollisionNarrowPhase CircleCircle(PhysicsObject a, PhysicsObject b)
    {
        long lDx = (long)b.Center.x - a.Center.x;
        long lDy = (long)b.Center.y - a.Center.y;
        long lReach = (long)a.Radious + b.Radious;
        long lDistSqr = lDx * lDx + lDy * lDy;
        if (lDistSqr >= lReach * lReach)
        {
            return null;
        }
        long lDist = ToolKitBaseMath.ISqrt(lDistSqr);
        // Coincident centres part along +x.
        Vector2Int vNormal = lDistSqr == 0 ? Vector2Int.Right : new Vector2Int((int)lDx, (int)lDy);
        return new CollisionNarrowPhase(a, b, vNormal, (int)(lReach - lDist));
    }

    /// <summary>vCircle against vRect; bSwapped when the rectangle is the pair's A.</summary>
    private static CollisionNarrowPhase CircleRect(PhysicsObject vCircle, PhysicsObject vRect, bool bSwapped)
    {
        Rectangle vBox = vRect.Bounds;
        Vector2Int vMin = vBox.Min;
        Vector2Int vMax = vBox.Max;
        Vector2Int vC = vCircle.Center;
        long lRadius = vCircle.Radious;
        Vector2Int vNormal;
        long lDepth;
        bool bInside = vC.x > vMin.x && vC.x < vMax.x && vC.y > vMin.y && vC.y < vMax.y;
        if (!bInside)
        {
            int iNearX = System.Math.Min(System.Math.Max(vC.x, vMin.x), vMax.x);
            int iNearY = System.Math.Min(System.Math.Max(vC.y, vMin.y), vMax.y);
            long lDx = (long)iNearX - vC.x;
            long lDy = (long)iNearY - vC.y;
            long lDistSqr = lDx * lDx + lDy * lDy;
            if (lDistSqr >= lRadius * lRadius)
            {
                return null;
            }
            // From the circle towards the rectangle; a centre on the edge goes straight inwards.
            if (lDistSqr == 0)
            {
                vNormal = EdgeNormal(vC, vMin, vMax, out lDepth);
                lDepth = lRadius;
            }
            else
            {
                vNormal = new Vector2Int((int)lDx, (int)lDy);
                lDepth = lRadius - ToolKitBaseMath.ISqrt(lDistSqr);
            }
        }
        else
        {
            long lEdge;
            vNormal = EdgeNormal(vC, vMin, vMax, out lEdge);
            lDepth = lRadius + lEdge;
        }
        if (bSwapped)
        {
            return new CollisionNarrowPhase(vRect, vCircle, -vNormal, (int)lDepth);
        }
        return new CollisionNarrowPhase(vCircle, vRect, vNormal, (int)lDepth);
    }

    /// <summary>
    /// For a point in or on the box: the unit direction from the point into the box across its
    /// nearest edge, and the distance to that edge (ties go x before y, low before high).
    /// </summary>
    private static Vector2Int EdgeNormal(Vector2Int vC, Vector2Int vMin, Vector2Int vMax, out long lDistance)
    {
        long lLeft = (long)vC.x - vMin.x;
        long lRight = (long)vMax.x - vC.x;
        long lBottom = (long)vC.y - vMin.y;
        long lTop = (long)vMax.y - vC.y;
        lDistance = lLeft;
        Vector2Int vNormal = Vector2Int.Right;
        if (lRight < lDistance) { lDistance = lRight; vNormal = Vector2Int.Left; }
        if (lBottom < lDistance) { lDistance = lBottom; vNormal = Vector2Int.Up; }
        if (lTop < lDistance) { lDistance = lTop; vNormal = Vector2Int.Down; }
        return vNormal;
    }

    private static CollisionNarrowPhase RectRect(PhysicsObject a, PhysicsObject b)
    {
        Rectangle vBoxA = a.Bounds;
        Rectangle vBoxB = b.Bounds;
        if (!vBoxA.Intersects(vBoxB))
        {
            return null;
        }
        long lOverlapX = (long)System.Math.Min(vBoxA.Max.x, vBoxB.Max.x) - System.Math.Max(vBoxA.Min.x, vBoxB.Min.x);
        long lOverlapY = (long)System.Math.Min(vBoxA.Max.y, vBoxB.Max.y) - System.Math.Max(vBoxA.Min.y, vBoxB.Min.y);
        if (lOverlapX <= lOverlapY)
        {
            Vector2Int vNormal = b.Center.x >= a.Center.x ? Vector2Int.Right : Vector2Int.Left;
            return new CollisionNarrowPhase(a, b, vNormal, (int)lOverlapX);
        }
        else
        {
            Vector2Int vNormal = b.Center.y >= a.Center.y ? Vector2Int.Up : Vector2Int.Down;
            return new CollisionNarrowPhase(a, b, vNormal, (int)lOverlapY);
        }
    }
}

/// <summary>
/// Narrow test and response for the pairs the broad phase finds: overlapping bodies are pushed
/// apart along the normal, the lighter one further, in whole engine units.
/// </summary>
public static class CollisionResolver
{
    /// <summary>Overlap depth, in engine units (millimetres), tolerated without a push: 1 cm.</summary>
    public const int SLOP = PhysicsEngine.GameWorldScale;

    /// <summary>
    /// Runs the narrow test on the pair and sets moveType to how it must be resolved (CMT_NONE
    /// when the bodies do not collide). Returns the collision or null.
    /// </summary>
    public static CollisionNarrowPhase CheckCollision(CollisionBroadPhase broadPhase, ref ColliderMoveType moveType)
    {
        CollisionNarrowPhase vCollision = CollisionNarrowPhase.GetNarrowCollision(broadPhase);
        if (vCollision == null)
        {
            moveType = ColliderMoveType.CMT_NONE;
            return null;
        }
        bool bStaticA = vCollision.A.IsStatic;
        bool bStaticB = vCollision.B.IsStatic;
        if (bStaticA && bStaticB)
        {
            moveType = ColliderMoveType.CMT_STATIC;
        }
        else if (bStaticA)
        {
            moveType = ColliderMoveType.CMT_SECOND;
        }
        else if (bStaticB)
        {
            moveType = ColliderMoveType.CMT_FIRST;
        }
        else
        {
            moveType = ColliderMoveType.CMT_BOTH;
        }
        return vCollision;
    }

    /// <summary>
    /// Pushes the pair apart as moveType says, until they at most touch: with CMT_BOTH, B goes
    /// Depth * massA / (massA + massB) along the normal and A the rest of the way back, each part
    /// rounded away from zero. Does nothing for CMT_NONE, CMT_STATIC, a null collision or an
    /// overlap below SLOP.
    /// </summary>
    public static void TriggerCollision(ColliderMoveType moveType, CollisionNarrowPhase collision)
    {
        // Overlaps below the slop are left alone, so rounding never makes bodies creep.
        if (collision == null || collision.Depth < SLOP)
        {
            return;
        }
        long lPush = collision.Depth;
        long lPushB;
        switch (moveType)
        {
            case ColliderMoveType.CMT_BOTH:
                lPushB = lPush * collision.A.Mass / ((long)collision.A.Mass + collision.B.Mass);
                break;
            case ColliderMoveType.CMT_FIRST:
                lPushB = 0;
                break;
            case ColliderMoveType.CMT_SECOND:
                lPushB = lPush;
                break;
            default:
                return;
        }
        long lPushA = lPush - lPushB;
        Vector2Int vNormal = collision.Normal;
        long lLength = ToolKitBaseMath.ISqrt((long)vNormal.x * vNormal.x + (long)vNormal.y * vNormal.y);
        if (lLength == 0)
        {
            return;
        }
        collision.B.MoveBy(Scale(vNormal, lPushB, lLength));
        collision.A.MoveBy(-Scale(vNormal, lPushA, lLength));
    }

    /// <summary>vNormal scaled to about lDistance long, each part rounded away from zero.</summary>
    private static Vector2Int Scale(Vector2Int vNormal, long lDistance, long lLength)
    {
        return new Vector2Int(DivideUp(vNormal.x * lDistance, lLength), DivideUp(vNormal.y * lDistance, lLength));
    }

    private static int DivideUp(long lValue, long lDivisor)
    {
        long lQuotient = lValue / lDivisor;
        if (lValue % lDivisor != 0)
        {
            lQuotient += lValue > 0 ? 1 : -1;
        }
        return (int)lQuotient;
    }
}
