/// <summary>
/// A body of the integer 2-D physics engine: a circle (Radious) or an axis-aligned rectangle (Size)
/// around Center, with a height range Upward (x bottom, y top) and a Mass; a mass of zero or less
/// never moves when bodies are pushed apart. Owner is the logic object attached to it.
/// </summary>
public class PhysicsObject
{
    private Vector2Int mb_vCenter;
    private object mb_vAttached;

    /// <summary>The quadtree node that holds this body, null while it is out of the tree.</summary>
    internal QuadTree.Node mb_vNode;

    public ColliderEnum ColliderType { get; private set; }
    public int Radious { get; private set; }
    /// <summary>Full size of a rectangle body; a circle's is its bounding square.</summary>
    public Vector2Int Size { get; private set; }
    public int Mass { get; set; }
    public Vector2Int Upward { get; set; }

    /// <summary>
    /// A rectangle collider made here is the square of side twice the radius.
    /// </summary>
    public PhysicsObject(Vector2Int center, int radious, ColliderEnum colliderType, int mass, Vector2Int upward)
    {
        mb_vCenter = center;
        Radious = radious;
        ColliderType = colliderType;
        Size = new Vector2Int(radious * 2, radious * 2);
        Mass = mass;
        Upward = upward;
    }

    public PhysicsObject(Rectangle rect, int mass)
    {
        mb_vCenter = rect.Center;
        ColliderType = ColliderEnum.Rectangle;
        Size = rect.Size;
        Radious = System.Math.Max(rect.Size.x, rect.Size.y) / 2;
        Mass = mass;
        Upward = rect.Upward;
    }

    public PhysicsObject(Circle circle, int mass)
        : this(circle.Center, circle.Radious, ColliderEnum.Circle, mass, circle.Upward)
    {
    }

    /// <summary>
    /// Setting it does not move the body inside the quadtree: take it out first
    /// (PhysicsEngine.DirtyPhysicsObject) and put it back after (RefreshPhysicsObject).
    /// </summary>
    public Vector2Int Center
    {
        get { return mb_vCenter; }
        set { mb_vCenter = value; }
    }

    /// <summary>The axis-aligned box around the body.</summary>
    public Rectangle Bounds
    {
        get { return new Rectangle(mb_vCenter, Size, Upward); }
    }

    public bool IsStatic
    {
        get { return Mass <= 0; }
    }

    public void Attach<T>(T owner) where T : class
    {
        mb_vAttached = owner;
    }

    /// <summary>The attached owner as T, or null when none is attached or it is not a T.</summary>
    public T GetAttached<T>() where T : class
    {
        return mb_vAttached as T;
    }

    /// <summary>
    /// Moves the body by vDelta, keeping its quadtree place right if it is in a tree.
    /// </summary>
    public void MoveBy(Vector2Int vDelta)
    {
        if (vDelta.x == 0 && vDelta.y == 0)
        {
            return;
        }
        QuadTree vTree = mb_vNode != null ? mb_vNode.Tree : null;
        if (vTree != null)
        {
            vTree.Remove(this);
        }
        mb_vCenter = mb_vCenter + vDelta;
        if (vTree != null)
        {
            vTree.Insert(this);
        }
    }
}

/// <summary>
/// The handle a logic object keeps of its body; gameObject is the body itself.
/// </summary>
public class PhysicsObjectView
{
    public PhysicsObject gameObject { get; private set; }

    public PhysicsObjectView(PhysicsObject physicsObject)
    {
        gameObject = physicsObject;
    }
}
