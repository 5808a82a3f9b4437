/// <summary>
/// Deterministic geometry of the battle logic: the skill shape tests on the x-z plane, the
/// projectile arc and an integer square root.
/// A shape's height range is vHeight read as (extent, base): it runs from vHeight.y to
/// vHeight.y + vHeight.x, as NPCManager and SkillHelper build it. A shape whose extent is zero has
/// no height limit. Shapes touching at an edge count as a hit, and a null shape never hits.
/// </summary>
public static class ToolKitBaseMath
{
    /// <summary>Largest integer whose square is not above lValue; 0 for lValue below 1.</summary>
    public static long ISqrt(long lValue)
    {
        if (lValue <= 0)
        {
            return 0;
        }
        ulong ulValue = (ulong)lValue;
        ulong ulRoot = 0;
        ulong ulBit = 1UL << 62;
        while (ulBit > ulValue)
        {
            ulBit >>= 2;
        }
        while (ulBit != 0)
        {
            if (ulValue >= ulRoot + ulBit)
            {
                ulValue -= ulRoot + ulBit;
                ulRoot = (ulRoot >> 1) + ulBit;
            }
            else
            {
                ulRoot >>= 1;
            }
            ulBit >>= 2;
        }
        return (long)ulRoot;
    }

    public static bool TestShapeCollision(ToolKitShapeCircle vCircle1, ToolKitShapeCircle vCircle2)
    {
        if (vCircle1 == null || vCircle2 == null || !HeightsMeet(vCircle1.vHeight, vCircle2.vHeight))
        {
            return false;
        }
        Fix64 fDx = vCircle2.vCenter.x - vCircle1.vCenter.x;
        Fix64 fDz = vCircle2.vCenter.z - vCircle1.vCenter.z;
        Fix64 fReach = vCircle1.fRadius + vCircle2.fRadius;
        return fDx * fDx + fDz * fDz <= fReach * fReach;
    }

    /// <summary>
    /// The rectangle starts at vBase (middle of its near edge) and runs 2 * fHalfLength along
    /// vAxis, fHalfWidth to each side. A zero vAxis is taken as forward turned by fRotWithY.
    /// </summary>
    public static bool TestShapeCollision(ToolKitShapeRect vRect, ToolKitShapeCircle vCircle)
    {
        if (vRect == null || vCircle == null || !HeightsMeet(vRect.vHeight, vCircle.vHeight))
        {
            return false;
        }
        Vector3d vAxis = RectAxis(vRect);
        Vector3d vRight = new Vector3d(vAxis.z, Fix64.Zero, -vAxis.x);
        Vector3d vOffset = Flat(vCircle.vCenter - vRect.vBase);
        Fix64 fAlong = Vector3d.Dot(vOffset, vAxis);
        Fix64 fSide = Vector3d.Dot(vOffset, vRight);
        Fix64 fNearAlong = Clamp(fAlong, Fix64.Zero, vRect.fHalfLength * 2);
        Fix64 fNearSide = Clamp(fSide, -vRect.fHalfWidth, vRect.fHalfWidth);
        Fix64 fDa = fAlong - fNearAlong;
        Fix64 fDs = fSide - fNearSide;
        return fDa * fDa + fDs * fDs <= vCircle.fRadius * vCircle.fRadius;
    }

    /// <summary>
    /// Separating-axis test of two rectangles on the x-z plane.
    /// </summary>
    public static bool TestShapeCollision(ToolKitShapeRect vRect1, ToolKitShapeRect vRect2)
    {
        if (vRect1 == null || vRect2 == null || !HeightsMeet(vRect1.vHeight, vRect2.vHeight))
        {
            return false;
        }
        Vector3d vAxis1 = RectAxis(vRect1);
        Vector3d vAxis2 = RectAxis(vRect2);
        Vector3d[] avCorners1 = RectCorners(vRect1, vAxis1);
        Vector3d[] avCorners2 = RectCorners(vRect2, vAxis2);
        Vector3d[] avAxes =
        {
            vAxis1, new Vector3d(vAxis1.z, Fix64.Zero, -vAxis1.x),
            vAxis2, new Vector3d(vAxis2.z, Fix64.Zero, -vAxis2.x),
        };
        for (int i = 0; i < avAxes.Length; i++)
        {
            Fix64 fMin1, fMax1, fMin2, fMax2;
            Project(avCorners1, avAxes[i], out fMin1, out fMax1);
            Project(avCorners2, avAxes[i], out fMin2, out fMax2);
            if (fMax1 < fMin2 || fMax2 < fMin1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The fan is the sector of radius fRadius around vCenter, fAngle degrees wide in all, centred
    /// on vAxis (a zero vAxis is taken as forward turned by fRotWithY).
    /// </summary>
    public static bool TestShapeCollision(ToolKitShapeFan vFan, ToolKitShapeCircle vCircle)
    {
        if (vFan == null || vCircle == null || !HeightsMeet(vFan.vHeight, vCircle.vHeight))
        {
            return false;
        }
        Vector3d vOffset = Flat(vCircle.vCenter - vFan.vCenter);
        Fix64 fDistSqr = vOffset.SqrMagnitude();
        Fix64 fReach = vFan.fRadius + vCircle.fRadius;
        if (fDistSqr > fReach * fReach)
        {
            return false;
        }
        Fix64 fHalfAngle = vFan.fAngle * Fix64.Half;
        if (fHalfAngle >= (Fix64)180 || fDistSqr <= vCircle.fRadius * vCircle.fRadius)
        {
            return true;
        }
        Vector3d vAxis = Flat(vFan.vAxis);
        if (!vAxis.NotZero())
        {
            vAxis = Vector3d.RotateWithY(Vector3d.forward, vFan.fRotWithY);
        }
        vAxis.Normalize();
        // Within the opening (angle to the axis at most half the fan, compared through the cosine:
        // dot >= |offset| * cos(half)) the nearest sector point is on the arc, in reach already.
        Fix64 fDot = Vector3d.Dot(vOffset, vAxis);
        if (fDot >= Fix64.Sqrt(fDistSqr) * Fix64.Cos(fHalfAngle * Fix64.Deg2Rad))
        {
            return true;
        }
        // Outside the opening the circle must reach one of the two straight edges.
        Fix64 fRadiusSqr = vCircle.fRadius * vCircle.fRadius;
        Vector3d vEdge1 = Vector3d.RotateWithY(vAxis, fHalfAngle) * vFan.fRadius;
        Vector3d vEdge2 = Vector3d.RotateWithY(vAxis, -fHalfAngle) * vFan.fRadius;
        return PointSegmentDistanceSqr(vOffset, vEdge1) <= fRadiusSqr || PointSegmentDistanceSqr(vOffset, vEdge2) <= fRadiusSqr;
    }

    /// <summary>
    /// Arc from vFrom to vTo rising fHeight above the straight line at half way: y(x) = a x^2 + b x
    /// over the horizontal distance x from vFrom, returned as (a, b, 0). Equal ground points give
    /// zero.
    /// </summary>
    public static Vector3d ComputeParabolaParameter(Vector3d vFrom, Vector3d vTo, Fix64 fHeight)
    {
        Fix64 fDistance = Flat(vTo - vFrom).Magnitude();
        if (fDistance == Fix64.Zero)
        {
            return Vector3d.zero;
        }
        Fix64 fA = -(fHeight * 4) / (fDistance * fDistance);
        Fix64 fB = (vTo.y - vFrom.y + fHeight * 4) / fDistance;
        return new Vector3d(fA, fB, Fix64.Zero);
    }

    /// <summary>Height of the arc above its start after fX horizontally.</summary>
    public static Fix64 ComputeParabolaY(Vector3d vParameter, Fix64 fX)
    {
        return vParameter.x * fX * fX + vParameter.y * fX + vParameter.z;
    }

    // ---- helpers ----

    private static bool HeightsMeet(Vector2d vHeight1, Vector2d vHeight2)
    {
        if (vHeight1.x == Fix64.Zero || vHeight2.x == Fix64.Zero)
        {
            return true;
        }
        Fix64 fLow1 = Fix64.Min(vHeight1.y, vHeight1.y + vHeight1.x);
        Fix64 fHigh1 = Fix64.Max(vHeight1.y, vHeight1.y + vHeight1.x);
        Fix64 fLow2 = Fix64.Min(vHeight2.y, vHeight2.y + vHeight2.x);
        Fix64 fHigh2 = Fix64.Max(vHeight2.y, vHeight2.y + vHeight2.x);
        return fLow1 <= fHigh2 && fLow2 <= fHigh1;
    }

    private static Vector3d Flat(Vector3d v)
    {
        return new Vector3d(v.x, Fix64.Zero, v.z);
    }

    private static Fix64 Clamp(Fix64 f, Fix64 fMin, Fix64 fMax)
    {
        return Fix64.Max(fMin, Fix64.Min(fMax, f));
    }

    private static Vector3d RectAxis(ToolKitShapeRect vRect)
    {
        Vector3d vAxis = Flat(vRect.vAxis);
        if (!vAxis.NotZero())
        {
            vAxis = Vector3d.RotateWithY(Vector3d.forward, vRect.fRotWithY);
        }
        vAxis.Normalize();
        return vAxis;
    }

    private static Vector3d[] RectCorners(ToolKitShapeRect vRect, Vector3d vAxis)
    {
        Vector3d vBase = Flat(vRect.vBase);
        Vector3d vSide = new Vector3d(vAxis.z, Fix64.Zero, -vAxis.x) * vRect.fHalfWidth;
        Vector3d vLength = vAxis * (vRect.fHalfLength * 2);
        return new Vector3d[] { vBase - vSide, vBase + vSide, vBase + vSide + vLength, vBase - vSide + vLength };
    }

    private static void Project(Vector3d[] avPoints, Vector3d vAxis, out Fix64 fMin, out Fix64 fMax)
    {
        fMin = Fix64.MaxValue;
        fMax = Fix64.MinValue;
        for (int i = 0; i < avPoints.Length; i++)
        {
            Fix64 f = Vector3d.Dot(avPoints[i], vAxis);
            fMin = Fix64.Min(fMin, f);
            fMax = Fix64.Max(fMax, f);
        }
    }

    /// <summary>Squared distance from vPoint to the segment from the origin to vEnd.</summary>
    private static Fix64 PointSegmentDistanceSqr(Vector3d vPoint, Vector3d vEnd)
    {
        Fix64 fLengthSqr = vEnd.SqrMagnitude();
        Fix64 t = fLengthSqr == Fix64.Zero ? Fix64.Zero : Clamp(Vector3d.Dot(vPoint, vEnd) / fLengthSqr, Fix64.Zero, Fix64.One);
        return (vPoint - vEnd * t).SqrMagnitude();
    }
}
