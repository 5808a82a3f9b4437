using UnityEngine;

/// <summary>
/// Fixed-point 3-D vector of the battle logic, in metres, with y up and the map on x-z. Only the
/// conversions from and to UnityEngine.Vector3 touch floats.
/// </summary>
[System.Serializable]
public struct Vector3d
{
    public Fix64 x;
    public Fix64 y;
    public Fix64 z;

    public static readonly Vector3d zero = new Vector3d(Fix64.Zero, Fix64.Zero, Fix64.Zero);
    public static readonly Vector3d forward = new Vector3d(Fix64.Zero, Fix64.Zero, Fix64.One);

    public Vector3d(Fix64 fX, Fix64 fY, Fix64 fZ)
    {
        x = fX;
        y = fY;
        z = fZ;
    }

    public Vector3d(Vector3 vPosition)
    {
        x = (Fix64)vPosition.x;
        y = (Fix64)vPosition.y;
        z = (Fix64)vPosition.z;
    }

    public static explicit operator Vector3d(Vector3 vPosition)
    {
        return new Vector3d(vPosition);
    }

    public Vector3 ToVector3()
    {
        return new Vector3((float)x, (float)y, (float)z);
    }

    /// <summary>
    /// The map point (x, z) in whole centimetres, each part floored, as the physics engine takes it:
    /// (1.5, 0, -2.25) gives (150, -225).
    /// </summary>
    public Vector2Int ToVector2Int()
    {
        return new Vector2Int((int)(x * (Fix64)100), (int)(z * (Fix64)100));
    }

    /// <summary>
    /// Turns v around the y axis by fDegrees, clockwise seen from above as the engine's yaw does:
    /// forward (0,0,1) turned by 90 becomes (1,0,0).
    /// </summary>
    public static Vector3d RotateWithY(Vector3d v, Fix64 fDegrees)
    {
        Fix64 fRadians = fDegrees * Fix64.Deg2Rad;
        Fix64 fSin = Fix64.Sin(fRadians);
        Fix64 fCos = Fix64.Cos(fRadians);
        return new Vector3d(v.x * fCos + v.z * fSin, v.y, v.z * fCos - v.x * fSin);
    }

    /// <summary>
    /// Moves a local offset into the frame of a facing: vLocal.z runs along vForward, vLocal.x to
    /// its right and vLocal.y up. vForward is expected flat and normalized; facing (1,0,0) turns
    /// (0,0,2) into (2,0,0) and (1,0,0) into (0,0,-1).
    /// </summary>
    public static Vector3d Translate(Vector3d vLocal, Vector3d vForward)
    {
        Vector3d vRight = new Vector3d(vForward.z, Fix64.Zero, -vForward.x);
        return new Vector3d(
            vRight.x * vLocal.x + vForward.x * vLocal.z,
            vLocal.y + vForward.y * vLocal.z,
            vRight.z * vLocal.x + vForward.z * vLocal.z);
    }

    /// <summary>a + (b - a) * t, t not clamped.</summary>
    public static Vector3d Lerp(Vector3d a, Vector3d b, Fix64 t)
    {
        return a + (b - a) * t;
    }

    public Fix64 Magnitude()
    {
        return Fix64.Sqrt(x * x + y * y + z * z);
    }

    /// <summary>Squared magnitude; no root taken.</summary>
    public Fix64 SqrMagnitude()
    {
        return x * x + y * y + z * z;
    }

    public Fix64 Distance(Vector3d vOther)
    {
        return (this - vOther).Magnitude();
    }

    /// <summary>The squared distance: compare it with squared ranges.</summary>
    public Fix64 FastDistance(Vector3d vOther)
    {
        return (this - vOther).SqrMagnitude();
    }

    public bool NotZero()
    {
        return x != Fix64.Zero || y != Fix64.Zero || z != Fix64.Zero;
    }

    /// <summary>Scales this vector to length 1 in place; a zero vector stays zero.</summary>
    public void Normalize()
    {
        Fix64 fLength = Magnitude();
        if (fLength == Fix64.Zero)
        {
            return;
        }
        x = x / fLength;
        y = y / fLength;
        z = z / fLength;
    }

    public Vector3d normalized
    {
        get
        {
            Vector3d v = this;
            v.Normalize();
            return v;
        }
    }

    public static Fix64 Dot(Vector3d a, Vector3d b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static Vector3d operator +(Vector3d a, Vector3d b)
    {
        return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3d operator -(Vector3d a, Vector3d b)
    {
        return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3d operator -(Vector3d a)
    {
        return new Vector3d(-a.x, -a.y, -a.z);
    }

    public static Vector3d operator *(Vector3d a, Fix64 f)
    {
        return new Vector3d(a.x * f, a.y * f, a.z * f);
    }

    public static Vector3d operator *(Fix64 f, Vector3d a)
    {
        return a * f;
    }

    public static Vector3d operator /(Vector3d a, Fix64 f)
    {
        return new Vector3d(a.x / f, a.y / f, a.z / f);
    }

    public static bool operator ==(Vector3d a, Vector3d b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    public static bool operator !=(Vector3d a, Vector3d b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is Vector3d && this == (Vector3d)obj;
    }

    public override int GetHashCode()
    {
        return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ", " + z + ")";
    }
}
