/// <summary>
/// Fixed-point 2-D pair. The skill shapes keep their height range in one (ToolKitShapeBase.vHeight).
/// </summary>
[System.Serializable]
public struct Vector2d
{
    public Fix64 x;
    public Fix64 y;

    public static readonly Vector2d zero = new Vector2d(Fix64.Zero, Fix64.Zero);

    public Vector2d(Fix64 fX, Fix64 fY)
    {
        x = fX;
        y = fY;
    }

    public static Vector2d operator +(Vector2d a, Vector2d b)
    {
        return new Vector2d(a.x + b.x, a.y + b.y);
    }

    public static Vector2d operator -(Vector2d a, Vector2d b)
    {
        return new Vector2d(a.x - b.x, a.y - b.y);
    }

    /// <summary>
    /// Compares both Fix64 parts exactly, with no tolerance, so (1, 2) equals only (1, 2).
    /// </summary>
    public static bool operator ==(Vector2d a, Vector2d b)
    {
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(Vector2d a, Vector2d b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        // Returns false for null or any other type, because the is test fails before the cast.
        return obj is Vector2d && this == (Vector2d)obj;
    }

    public override int GetHashCode()
    {
        // y's hash is shifted left by 2 before the XOR so that swapped pairs such as (1, 2) and
        // (2, 1) do not always share a hash.
        return x.GetHashCode() ^ (y.GetHashCode() << 2);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
