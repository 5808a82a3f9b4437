/*
 * Builds a flat rectangle, a flat fan or ellipse sector, or a curved cylinder band into mb_vMesh,
 * chosen by mb_iType. The five generic float arguments are reinterpreted per shape by the Args2
 * methods, and each generator then fills vertices, colours, UVs, optional normals and triangle
 * indices. GenMesh clears the mesh and dispatches. The rectangle and cylinder index buffers come
 * from the static strip-to-list helper GenTriList.
 */
using UnityEngine;

[System.Serializable]
public class ShadingGeometry
{
	/// <summary>
	/// Shape selector stored as an int in mb_iType and compared against these values in GenMesh.
	/// </summary>
	public enum GeometryType
	{
		RECT		=	0,
		ECLIPSE		=	1,
		CYLINDER	=	2,
	}

	/// <summary>
	/// XZ_PLANE_PATCH lays flat shapes on the ground with a +Y normal; XY_PLANE_PATCH stands them
	/// upright with a +Z normal.
	/// </summary>
	public enum GeometryConst
	{
		DEFAULT_SEC_ARC		=	5,
		XZ_PLANE_PATCH		=	1,
		XY_PLANE_PATCH		=	2,
	}

	public const float MIN_RADIUS_LEN	=	0.1f;
	public const float MAX_RADIUS_LEN	=	10.0f;
	public const float MIN_ANGLE		=	1.0f;
	/// <summary>
	/// MAX_ANGLE also serves as the degrees in a full turn inside AngleToRadians.
	/// </summary>
	public const float MAX_ANGLE		=	360.0f;
	public const float MIN_HEIGHT		=	0.0f;
	public const float MAX_HEIGHT		=	10.0f;
	public const float DEF_PER_SEC_ARC	=	5.0f;

	public Mesh	mb_vMesh	=	null;
	public int	mb_iType;

	/// <summary>
	/// Shape parameters whose meaning depends on mb_iType; see the Args2 methods for each mapping.
	/// </summary>
	public float	_fArg1;
	public float	_fArg2;
	public float	_fArg3;
	public float	_fArg4;
	public float	_fArg5;

	public RectArgs Args2RectArgs()
	{
		RectArgs kArgs;
		kArgs._fWidth	=	_fArg1;
		kArgs._fHeight	=	_fArg2;
		return kArgs;
	}

	public EclipseArgs Args2EclipseArgs()
	{
		EclipseArgs kArgs;
		kArgs._fRadius			=	_fArg1;
		kArgs._fLangAxisRatio	=	_fArg2;
		kArgs._fAngle			=	_fArg3;
		kArgs._fSecArc			=	_fArg4;
		return kArgs;
	}

	public CylindicArgs Args2CylinderArgs()
	{
		CylindicArgs kArgs;
		kArgs._fTopRadius	=	_fArg1;
		kArgs._fBtRadius	=	_fArg2;
		kArgs._fHeight		=	_fArg3;
		kArgs._fAngle		=	_fArg4;
		kArgs._fSecArc		=	_fArg5;
		return kArgs;
	}

	/// <summary>
	/// mb_vMesh must already exist, since it is cleared before any shape is built. An unknown type
	/// leaves it empty, and the cylinder ignores iPlaneType.
	/// </summary>
	public void GenMesh(int iPlaneType = (int)GeometryConst.XZ_PLANE_PATCH)
	{
		mb_vMesh.Clear();
		switch (mb_iType)
		{
			case (int)GeometryType.RECT:
				{
					GenRectMesh(iPlaneType, true);
				}
				break;
			case (int)GeometryType.ECLIPSE:
				{
					GenEclipseFanMesh(iPlaneType, true);
				}
				break;
			case (int)GeometryType.CYLINDER:
				{
					GenCylindicPatchMesh(true);
				}
				break;
			default:
				break;
		}
	}

	/*
	 *	立体矩形的顶点定义为：
	 *  3 --- 1
	 *  |     |
	 *	2 --- 0
	*/
	public void GenRectMesh(	int iPlaneOption = (int)GeometryConst.XZ_PLANE_PATCH, 
								bool bNeedNormals = false )
	{
		// Width and height are centred on the origin, so a 2 by 4 rectangle spans x from -1 to 1
		// and the other axis from -2 to 2.
		RectArgs kRectArgs = Args2RectArgs();
		int		iPtNum		=	4;
		int[]	kPIndices	=	new int[4];	/* 顶点的索引缓冲 */
		
		float	fHalfWidth	=	kRectArgs._fWidth * 0.5f;
		float	fHalfHeight	=	kRectArgs._fHeight * 0.5f;

		Vector3[] kPVtxs	=	new Vector3[iPtNum];
		Vector3[] kPNormals	=	new Vector3[iPtNum];
		Color32[] kPColors	=	new Color32[iPtNum];
		Vector2[] kPUVs		=	new Vector2[iPtNum];

		// A plane option other than these two leaves all four vertices at the origin and the
		// normals zero.
		if ( iPlaneOption == (int)GeometryConst.XZ_PLANE_PATCH )
		{
			kPVtxs[0] = new Vector3(-fHalfWidth, 0.0f, fHalfHeight);
			kPVtxs[1] = new Vector3(-fHalfWidth, 0.0f, -fHalfHeight);
			kPVtxs[2] = new Vector3(fHalfWidth, 0.0f, fHalfHeight);
			kPVtxs[3] = new Vector3(fHalfWidth, 0.0f, -fHalfHeight);
			for (int i = 0; i < iPtNum; ++i)
			{
				kPNormals[i] = new Vector3(0.0f, 1.0f, 0.0f);
			}
		}
		else if ( iPlaneOption == (int)GeometryConst.XY_PLANE_PATCH )
		{
			kPVtxs[0] = new Vector3(-fHalfWidth, fHalfHeight, 0.0f);
			kPVtxs[1] = new Vector3(-fHalfWidth, -fHalfHeight, 0.0f);
			kPVtxs[2] = new Vector3(fHalfWidth, fHalfHeight, 0.0f);
			kPVtxs[3] = new Vector3(fHalfWidth, -fHalfHeight, 0.0f);
			for (int i = 0; i < iPtNum; ++i)
			{
				kPNormals[i] = new Vector3(0.0f, 0.0f, 1.0f);
			}
		}

		// UVs follow the vertex layout, so vertex 1 at the negative corner gets UV (0,0) and
		// vertex 2 gets (1,1).
		kPUVs[0] = new Vector2(0.0f, 1.0f);
		kPUVs[1] = new Vector2(0.0f, 0.0f);
		kPUVs[2] = new Vector2(1.0f, 1.0f);
		kPUVs[3] = new Vector2(1.0f, 0.0f);

		for (int i = 0; i < iPtNum; ++i)
		{
			kPColors[i] = new Color32(255, 255, 255, 255);
			kPIndices[i] = i;
		}

		mb_vMesh.vertices = kPVtxs;
		mb_vMesh.colors32 = kPColors;
		mb_vMesh.uv = kPUVs;

		if ( bNeedNormals )
		{
			mb_vMesh.normals = kPNormals;
		}

		// GenTriList(4, true) gives triangles (0,2,1) and (1,2,3), covering the quad as a strip.
		mb_vMesh.SetTriangles(GenTriList(iPtNum, true), 0);
		
		mb_vMesh.RecalculateBounds();
	}

	/*
	 *	立体扇形（只有铺面）的顶点定义为：
	 *  1 - 2 - ... - N
	 *  |  /  |       /
	 *	| /   |      /
	 *	0 -----------
	*/
	public void GenEclipseFanMesh(	int iPlaneOption = (int)GeometryConst.XZ_PLANE_PATCH, 
									bool bNeedNormals = false )
	{
		EclipseArgs	kEclipseArgs = Args2EclipseArgs();
		// Number of fan slices; e.g. angle 90 with step 7 gives ceil(12.86) = 13 slices, each then
		// narrowed to 90/13 degrees so the fan still spans the full angle.
		int iTriNum = (int)Mathf.Ceil(kEclipseArgs._fAngle / kEclipseArgs._fSecArc);
		// Centre plus one rim point per slice edge: 13 slices need 14 rim points and 15 vertices
		// in all.
		int iPtNum = iTriNum + 2;
		int[]	kTIndices	= new int[iTriNum * 3];		/* 三角形的索引缓冲 */

		Vector3[] kPVtxs	=	new Vector3[iPtNum];
		Vector3[] kPNormals	=	new Vector3[iPtNum];
		Color32[] kPColors	=	new Color32[iPtNum];
		Vector2[] kPUVs		=	new Vector2[iPtNum];

		kPUVs[0] = new Vector2(0.5f, 0.5f);
		for (int i = 0; i < iPtNum; ++i)
		{
			if ( iPlaneOption == (int)GeometryConst.XZ_PLANE_PATCH )
			{
				kPNormals[i] = new Vector3(0.0f, 1.0f, 0.0f);
			}
			if ( iPlaneOption == (int)GeometryConst.XY_PLANE_PATCH )
			{
				kPNormals[i] = new Vector3(0.0f, 0.0f, 1.0f);
			}
		}

		kPVtxs[0] = new Vector3(0.0f, 0.0f, 0.0f);
		kPColors[0] = new Color32(255, 255, 255, 255);
		float fRadiansPerSecPhase = AngleToRadians(kEclipseArgs._fAngle) / iTriNum;
		// Starts half the angle to the left of the forward axis so the sector is symmetric about
		// it.
		float fBaseRadians = AngleToRadians(-kEclipseArgs._fAngle * 0.5f);
		for (int i = 1; i < iPtNum; ++i)
		{
			// The loop starts at i = 1 and offsets by i - 1 steps, so the first rim point is at
			// -angle/2 and the last lands at +angle/2.
			float fRadians = fBaseRadians + (i - 1) * fRadiansPerSecPhase;
			float fSinR = Mathf.Sin(fRadians);
			float fCosR = Mathf.Cos(fRadians);
			if ( iPlaneOption == (int)GeometryConst.XZ_PLANE_PATCH )
			{
				// Angle 0 points along +Z. Only the forward component is scaled by
				// _fLangAxisRatio, so a ratio of 2 stretches the sector to twice the radius ahead
				// while its width stays the radius.
				kPVtxs[i] = new Vector3(kEclipseArgs._fRadius * fSinR, 0.0f, kEclipseArgs._fRadius * fCosR * kEclipseArgs._fLangAxisRatio);
			}
			if ( iPlaneOption == (int)GeometryConst.XY_PLANE_PATCH )
			{
				kPVtxs[i] = new Vector3(kEclipseArgs._fRadius * fSinR, kEclipseArgs._fRadius * fCosR * kEclipseArgs._fLangAxisRatio, 0.0f);
			}
			kPColors[i] = new Color32(255, 255, 255, 255);
			// UVs map the unit circle onto the texture around the centre UV (0.5,0.5) and ignore
			// the radius and axis ratio, so the texture stretches with the shape.
			kPUVs[i] = new Vector2((1 + fSinR)/2, (1 + fCosR)/2);
		}

		// Each slice is a triangle from the centre to two neighbouring rim points, e.g. slice 0 is
		// (0,1,2).
		for (int i = 0; i < iTriNum; ++i)
		{
			kTIndices[i * 3] = 0;
			kTIndices[i * 3 + 1] = i + 1;
			kTIndices[i * 3 + 2] = i + 2;
		}

		mb_vMesh.vertices = kPVtxs;
		mb_vMesh.colors32 = kPColors;
		mb_vMesh.uv = kPUVs;

		if ( bNeedNormals )
		{
			mb_vMesh.normals = kPNormals;
		}

		mb_vMesh.SetTriangles(kTIndices, 0);
		
		mb_vMesh.RecalculateBounds();
	}

	/*
	 *	立体扇柱面的顶点定义为：
	 *  1 - 3 - 5 - 7- ... - (N - 1)
	 *  | / | / | / | / ...  / |
	 *	0 - 2 - 4 - 6 - ... - (N - 2)
	 * 注意每两个点都有相同的法线，可以让渲染器认为是于两个面，方便添加材质。
	 * 因为三角形是跨边的，所以要开胶三角形贴图坐标的算法。
	*/
	public void GenCylindicPatchMesh(bool bNeedNormals = false)
	{
		CylindicArgs	kCylindicArgs	=	Args2CylinderArgs();
		// Number of curved segments, computed as in the fan, e.g. angle 90 with step 45 gives 2.
		int				iTriNum			=	(int)Mathf.Ceil(kCylindicArgs._fAngle / kCylindicArgs._fSecArc);
		// Two vertices per segment edge: 2 segments need 3 edges and 6 vertices.
		int				iPtNum			=	iTriNum * 2 + 2;

		Vector3[] kPVtxs	=	new Vector3[iPtNum];
		Vector3[] kPNormals	=	new Vector3[iPtNum];
		Color32[] kPColors	=	new Color32[iPtNum];
		Vector2[] kPUVs		=	new Vector2[iPtNum];

		for (int k = 0; k < iPtNum; k++)
		{
			kPUVs[k] = new Vector2(0.5f, 0.0f);
		}

		kPVtxs[0] = new Vector3(0.0f, 0.0f, 0.0f);
		float fRadiansPerSecPhase = AngleToRadians(kCylindicArgs._fAngle) / iTriNum;
		float fBaseRadians = AngleToRadians(-kCylindicArgs._fAngle * 0.5f);
		// Each step writes an even-odd pair for one edge angle: the even vertex at _fHeight with
		// the top radius, the odd one at y = 0 with the bottom radius.
		for (int i = 0; i < iPtNum; i += 2)
		{
			float fRadians = fBaseRadians + (i / 2) * fRadiansPerSecPhase;
			float fSinR = Mathf.Sin(fRadians);
			float fCosR = Mathf.Cos(fRadians);
			kPVtxs[i] = new Vector3(kCylindicArgs._fTopRadius * fSinR, kCylindicArgs._fHeight, kCylindicArgs._fTopRadius * fCosR);
			kPVtxs[i + 1] = new Vector3(kCylindicArgs._fBtRadius * fSinR, 0.0f, kCylindicArgs._fBtRadius * fCosR);
			// Both vertices of a pair share the horizontal outward normal of their angle, so the
			// sloped band is lit as if it were vertical.
			Vector3 kNormal = Vector3.Normalize(new Vector3(fSinR, 0.0f, fCosR));
			kPNormals[i] = kNormal;
			kPNormals[i + 1] = kNormal;
			kPColors[i] = new Color32(255, 255, 255, 255);
			kPColors[i + 1] = new Color32(255, 255, 255, 255);
			// U runs 0 to 1 across the arc by segment index, e.g. 0, 0.5 and 1 for 2 segments; V
			// is 1 on the top edge and 0 on the bottom.
			float fU = (i / 2) / (float)iTriNum;
			kPUVs[i].x = fU;
			kPUVs[i + 1].x = fU;
			kPUVs[i].y = 1.0f;		// 法线不同，需要重复点
			kPUVs[i + 1].y = 0.0f;	// 法线不同，需要重复点
		}

		mb_vMesh.vertices = kPVtxs;
		mb_vMesh.colors32 = kPColors;
		mb_vMesh.uv = kPUVs;

		if ( bNeedNormals )
		{
			mb_vMesh.normals = kPNormals;
		}

		// For 6 vertices this yields (0,2,1), (1,2,3), (2,4,3) and (3,4,5), two triangles per
		// segment.
		mb_vMesh.SetTriangles(GenTriList(iPtNum, true), 0);
		
		mb_vMesh.RecalculateBounds();
	}

	public void ClearArgs()
	{
		_fArg1	=	0.0f;
		_fArg2	=	0.0f;
		_fArg3	=	0.0f;
		_fArg4	=	0.0f;
		_fArg5	=	0.0f;
	}

	/// <summary>
	/// Converts a triangle strip of iPtNum vertices into an explicit list of iPtNum - 2 triangles.
	/// When bOrientationAdjust is set, triangles starting on an even vertex swap their last two
	/// indices to keep the winding consistent along the strip.
	/// </summary>
	public static int[] GenTriList(int iPtNum, bool bOrientationAdjust = false)
	{
		int iTriNum = iPtNum - 2;
		int iIndicesNum = iTriNum * 3;
		int[] kIndices = new int[iIndicesNum];
		int iPtIndex = 0;
		for (int i = 0; i < iIndicesNum; i += 3)
		{
			kIndices[i] = iPtIndex;
			// E.g. iPtIndex 0 gives (0,2,1) when adjusting and (0,1,2) when not; odd starts are
			// never swapped.
			if ((iPtIndex % 2 == 0) && bOrientationAdjust)
			{
				kIndices[i + 1] = iPtIndex + 2;
				kIndices[i + 2] = iPtIndex + 1;
			}
			else
			{
				kIndices[i + 1] = iPtIndex + 1;
				kIndices[i + 2] = iPtIndex + 2;
			}
			++iPtIndex;
		}
		return kIndices;
	}

	/// <summary>
	/// Degrees to radians via the 360-degree full turn, e.g. 90 becomes PI/2.
	/// </summary>
	public static float AngleToRadians(float fAngle)
	{
		return (fAngle / MAX_ANGLE) * (2 * (float)System.Math.PI);
	}

	/// <summary>
	/// Returns the existing mb_vMesh object itself (or null when unset), so callers share that mesh
	/// and see later regenerations.
	/// </summary>
	public Mesh CloneMesh()
	{
		Mesh kMesh	=	null;
		if (null == mb_vMesh)
		{
			return kMesh;
		}

		return mb_vMesh;
	}
}
