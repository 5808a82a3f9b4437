/// <summary>
/// Collider kind of a PhysicsObject.
/// </summary>
public enum ColliderEnum
{
    Circle = 0,
    Rectangle,
}

/// <summary>
/// Axis-aligned rectangle in physics engine units: Center and full Size on the map plane, Upward
/// the height range (x bottom, y top). Min is Center - Size / 2 and Max is Min + Size, so odd sizes
/// keep their exact extent.
/// </summary>
public class Rectangle
{
    public Vector2Int Center { get; private set; }
    public Vector2Int Size { get; private set; }
    public Vector2Int Upward { get; private set; }

    public Rectangle(Vector2Int center, Vector2Int size, Vector2Int upward)
    {
        Center = center;
        Size = size;
        Upward = upward;
    }

    /// <summary>Builds the rectangle that runs from vMin to vMin + vSize.</summary>
    public static Rectangle FromMin(Vector2Int vMin, Vector2Int vSize, Vector2Int vUpward)
    {
        return new Rectangle(new Vector2Int(vMin.x + vSize.x / 2, vMin.y + vSize.y / 2), vSize, vUpward);
    }

    public Vector2Int Min
    {
        get { return new Vector2Int(Center.x - Size.x / 2, Center.y - Size.y / 2); }
    }

    public Vector2Int Max
    {
        get
        {
            Vector2Int vMin = Min;
            return new Vector2Int(vMin.x + Size.x, vMin.y + Size.y);
        }
    }

    /// <summary>True when the open areas overlap: rectangles that only touch do not.</summary>
    public bool Intersects(Rectangle vOther)
    {
        Vector2Int vMinA = Min, vMaxA = Max, vMinB = vOther.Min, vMaxB = vOther.Max;
        return vMinA.x < vMaxB.x && vMinB.x < vMaxA.x && vMinA.y < vMaxB.y && vMinB.y < vMaxA.y;
    }

    /// <summary>True when vOther lies wholly inside this rectangle (edges may touch).</summary>
    public bool Contains(Rectangle vOther)
    {
        Vector2Int vMinA = Min, vMaxA = Max, vMinB = vOther.Min, vMaxB = vOther.Max;
        return vMinA.x <= vMinB.x && vMaxB.x <= vMaxA.x && vMinA.y <= vMinB.y && vMaxB.y <= vMaxA.y;
    }
}

/// <summary>
/// Circle in physics engine units; Upward is the height range (x bottom, y top).
/// </summary>
public class Circle
{
    public Vector2Int Center { get; private set; }
    public int Radious { get; private set; }
    public Vector2Int Upward { get; private set; }

    public Circle(Vector2Int center, int radious, Vector2Int upward)
    {
        Center = center;
        Radious = radious;
        Upward = upward;
    }
}
