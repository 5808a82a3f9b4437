using UnityEngine;

/// <summary>
/// Integer 2-D vector of the battle map and the physics engine (not the engine's type). Battle
/// positions come in as centimetres from Vector3d.ToVector2Int (x and z), and the physics engine
/// scales them by PhysicsEngine.GameWorldScale; a height range uses x as bottom and y as top.
/// </summary>
[System.Serializable]
public struct Vector2Int
{
    public int x;
    public int y;

    public static readonly Vector2Int Up = new Vector2Int(0, 1);
    public static readonly Vector2Int Down = new Vector2Int(0, -1);
    public static readonly Vector2Int Left = new Vector2Int(-1, 0);
    public static readonly Vector2Int Right = new Vector2Int(1, 0);

    public Vector2Int(int iX, int iY)
    {
        x = iX;
        y = iY;
    }

    /// <summary>
    /// The map point in world units: centimetres to metres, x to x and y to z, on the ground.
    /// </summary>
    public Vector3 ConvertToVec3()
    {
        return new Vector3(x * 0.01f, 0.0f, y * 0.01f);
    }

    public static Vector2Int operator +(Vector2Int a, Vector2Int b)
    {
        return new Vector2Int(a.x + b.x, a.y + b.y);
    }

    public static Vector2Int operator -(Vector2Int a, Vector2Int b)
    {
        return new Vector2Int(a.x - b.x, a.y - b.y);
    }

    public static Vector2Int operator -(Vector2Int a)
    {
        return new Vector2Int(-a.x, -a.y);
    }

    public static Vector2Int operator *(Vector2Int a, int iScale)
    {
        return new Vector2Int(a.x * iScale, a.y * iScale);
    }

    /// <summary>Integer division of both parts, truncated toward zero.</summary>
    public static Vector2Int operator /(Vector2Int a, int iDivisor)
    {
        return new Vector2Int(a.x / iDivisor, a.y / iDivisor);
    }

    public static bool operator ==(Vector2Int a, Vector2Int b)
    {
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(Vector2Int a, Vector2Int b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is Vector2Int && this == (Vector2Int)obj;
    }

    public override int GetHashCode()
    {
        return x * 73856093 ^ y * 19349663;
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
