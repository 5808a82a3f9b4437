/*
 * Plain fixed-point shape records (circle, fan, rectangle, segment) that share a height range from
 * ToolKitShapeBase and are tagged with a ShapeType in each constructor. Clone copies fields into
 * an instance the caller already holds, and Clear zeroes them, so objects handed out by
 * ToolKitBaseCacheManager.AllocShape can be reused. A rectangle's corners are computed by
 * UpdatePoints, and GetEdges reads those cached corners, so UpdatePoints must run after the
 * rectangle's fields change.
 */
using System;
using UnityEngine;

[Serializable]
public class ToolKitShapeBase
{
	public ShapeType _eShapeType;
	public Vector2d vHeight;	//z最小值记录在VectorX中，z最大值记录在VectorY中(无旋转绕Y轴)

	public ToolKitShapeBase()
	{
		
	}

	public void Clear()
	{
		vHeight = Vector2d.zero;
	}
}

[Serializable]
public class ToolKitShapeCircle : ToolKitShapeBase
{
    public Vector3d vCenter;
    public Fix64 fRadius;

    public ToolKitShapeCircle()
    {
        _eShapeType = ShapeType.ST_CIRCLE;
    }

	public void Clone(ToolKitShapeCircle vShape)
	{
		vShape._eShapeType = _eShapeType;
		vShape.vCenter = vCenter;
		vShape.fRadius = fRadius;
		vShape.vHeight = vHeight;
	}

	public new void Clear()
	{
		vCenter = Vector3d.zero;
		fRadius = Fix64.Zero;
		base.Clear();
	}
}

[Serializable]
public class ToolKitShapeFan : ToolKitShapeBase
{
    public Vector3d vCenter;
    public Vector3d vAxis;
    public Fix64 fRadius;
	public Fix64 fAngle;		//扇形张角
	public Fix64 fRotWithY;		//相对于Y轴旋转的角度

    public ToolKitShapeFan()
    {
        _eShapeType = ShapeType.ST_FAN;
    }

	public void Clone(ToolKitShapeFan vShape)
	{
		vShape._eShapeType = _eShapeType;
		vShape.vCenter = vCenter;
		vShape.vAxis = vAxis;
		vShape.fRadius = fRadius;
		vShape.fAngle = fAngle;
		vShape.fRotWithY = fRotWithY;
		vShape.vHeight = vHeight;
	}

	public new void Clear()
	{
		vCenter = Vector3d.zero;
		fRadius = Fix64.Zero;
		vAxis = Vector3d.zero;
		fAngle = Fix64.Zero;
		fRotWithY = Fix64.Zero;
		base.Clear();
	}
}

[Serializable]
public class ToolKitShapeRect : ToolKitShapeBase
{
    public Vector3d vBase;
    public Vector3d vAxis;
	public Fix64 fHalfWidth;
	public Fix64 fHalfLength;
	public Fix64 fRotWithY;		//旋转轴绕Y轴旋转的角度
	/// <summary>
	/// Corner cache filled by UpdatePoints, in the order the edges are walked around the rectangle.
	/// </summary>
	public Vector3d[] vPts = new Vector3d[4];

    public ToolKitShapeRect()
    {
        _eShapeType = ShapeType.ST_RECT;
    }

	public void Clone(ToolKitShapeRect vShape)
	{
		vShape._eShapeType = _eShapeType;
		vShape.vBase = vBase;
		vShape.vAxis = vAxis;
		vShape.fHalfWidth = fHalfWidth;
		vShape.fHalfLength = fHalfLength;
		vShape.fHalfLength = fHalfLength;
		vShape.fRotWithY = fRotWithY;
		vShape.vHeight = vHeight;
	}

	/// <summary>
	/// vBase is the midpoint of one short edge, and the rectangle runs 2*fHalfLength along vAxis
	/// from it. For example, vAxis=(0,0,1), vBase=0, fHalfWidth=1 and fHalfLength=2 give
	/// vX=(-1,0,0) and corners (-1,0,0), (-1,0,4), (1,0,4), (1,0,0).
	/// </summary>
	public void UpdatePoints()
	{
		// Normalizes the stored field in place, so vAxis stays unit length after this call.
		vAxis.Normalize();
		Vector3d vX = new Vector3d(-vAxis.z, vAxis.y, vAxis.x);
		vPts[0] = vBase + vX * fHalfWidth;
        vPts[1] = vPts[0] + vAxis * 2 * fHalfLength;
        vPts[2] = vPts[1] + (-vX) * 2 * fHalfWidth;
		vPts[3] = vBase + (-vX) * fHalfWidth;
	}

	/// <summary>
	/// Both segments come fresh from the cache and replace whatever the refs held. Align type 1
	/// yields the far and near short edges. Any other value yields the two long sides.
	/// </summary>
	public void GetEdges(ref ToolKitShapeSegment vFront, ref ToolKitShapeSegment vBack, int iAlignType)
	{
		vFront = (ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_SEGMENT)) as ToolKitShapeSegment;
		vBack = (ToolKitBaseCacheManager.Instance.AllocShape(ShapeType.ST_SEGMENT)) as ToolKitShapeSegment;
		if (iAlignType == 1)
		{
			vFront.vPt1 = vPts[1];
			vFront.vPt2 = vPts[2];
			vBack.vPt1 = vPts[0];
			vBack.vPt2 = vPts[3];
		} else
		{
			vFront.vPt1 = vPts[0];
			vFront.vPt2 = vPts[1];
			vBack.vPt1 = vPts[2];
			vBack.vPt2 = vPts[3];
		}
	}

	public new void Clear()
	{
		vBase = Vector3d.zero;
		fHalfWidth = Fix64.Zero;
		vAxis = Vector3d.zero;
		fHalfLength = Fix64.Zero;
		fRotWithY = Fix64.Zero;

		for (int i = vPts.Length; i > 0; i--)
			vPts[i - 1] = Vector3d.zero;
		base.Clear();
	}
}

[Serializable]
public class ToolKitShapeSegment : ToolKitShapeBase
{
    public Vector3d vPt1;
    public Vector3d vPt2;

    public ToolKitShapeSegment()
    {
        _eShapeType = ShapeType.ST_SEGMENT;
    }

	/// <summary>
	/// Returns (dz, 0, -dx), which is not normalized. Its length equals the segment's XZ length.
	/// For example, (0,0,0)-&gt;(1,0,0) gives (0,0,-1).
	/// </summary>
	public Vector3d NormalInXZPlane()
	{
		return new Vector3d(vPt2.z - vPt1.z, Fix64.Zero, vPt1.x - vPt2.x);
	}

	public new void Clear()
	{
		vPt1 = Vector3d.zero;
		vPt2 = Vector3d.zero;
		base.Clear();
	}
}
