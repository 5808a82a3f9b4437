/*
 * Keeps free lists of reusable shapes (circle, rect, fan, segment) and of uint lists, so callers
 * can reuse objects instead of allocating. Init must run before any alloc call. It prefills every
 * list with PoolStepSize (20) objects. Allocation takes the front element, or creates a new one
 * when the list is empty. Deallocation clears the object and appends it, so each pool grows to the
 * peak number that were out at once. The singleton is created when the class is first used.
 */
using System.Collections.Generic;

internal class ToolKitBaseCacheManager
{
	#region 内部变量
	private static ToolKitBaseCacheManager instance = new ToolKitBaseCacheManager ();

	protected List<ToolKitShapeCircle> mb_vCirclePool;
	protected List<ToolKitShapeRect> mb_vRectPool;
	protected List<ToolKitShapeFan> mb_vFanPool;
	protected List<ToolKitShapeSegment> mb_vSegmentPool;

	protected List<List<uint>> mb_vListPool;

	/// <summary>
	/// Used only for the initial fill. The pools themselves have no size cap.
	/// </summary>
	protected static int PoolStepSize = 20;
	#endregion
	#region 外部函数
	public static ToolKitBaseCacheManager Instance
	{
		get
		{
			return instance;
		}
	}

	public void Init()
	{
		mb_vCirclePool = new List<ToolKitShapeCircle>();
		mb_vRectPool = new List<ToolKitShapeRect>();
		mb_vFanPool = new List<ToolKitShapeFan>();
		mb_vSegmentPool = new List<ToolKitShapeSegment> ();
		mb_vListPool = new List<List<uint>>();

		for (int i = 0; i < PoolStepSize; i++)
		{
			mb_vCirclePool.Add(new ToolKitShapeCircle());
			mb_vRectPool.Add(new ToolKitShapeRect());
			mb_vFanPool.Add(new ToolKitShapeFan());
			mb_vSegmentPool.Add(new ToolKitShapeSegment());
			mb_vListPool.Add(new List<uint>());
		}
	}

	public List<uint> AllocUintList()
	{
		List<uint> vList = null;

		// Takes index 0, and RemoveAt(0) shifts the remaining elements down. An empty pool makes a
		// fresh list, which later joins the pool through DeallocUintList.
		if (mb_vListPool.Count > 0)
		{
			vList = mb_vListPool[0];
			mb_vListPool.RemoveAt(0);
		}
		else
		{
			vList = new List<uint>();
		}

		return vList;
	}

	/// <summary>
	/// The list is cleared and pooled, so the caller must stop using it. Returning the same list
	/// twice puts it in the pool twice.
	/// </summary>
	public void DeallocUintList(List<uint> vList)
	{
		vList.Clear ();
		mb_vListPool.Add (vList);
	}

	/// <summary>
	/// A ShapeType outside the four cases returns null.
	/// </summary>
	public ToolKitShapeBase AllocShape(ShapeType eShapeType)
	{
		ToolKitShapeBase vShape = null;
		
		switch (eShapeType)
		{
		case ShapeType.ST_CIRCLE:
			if (mb_vCirclePool.Count > 0)
			{
				vShape = mb_vCirclePool[0];
				mb_vCirclePool.RemoveAt(0);
			}
			else
			{
				vShape = new ToolKitShapeCircle();
			}
			break;
		case ShapeType.ST_RECT:
			if (mb_vRectPool.Count > 0)
			{
				vShape = mb_vRectPool[0];
				mb_vRectPool.RemoveAt(0);
			}
			else
			{
				vShape = new ToolKitShapeRect();
			}
			break;
		case ShapeType.ST_FAN:
			if (mb_vFanPool.Count > 0)
			{
				vShape = mb_vFanPool[0];
				mb_vFanPool.RemoveAt(0);
			}
			else
			{
				vShape = new ToolKitShapeFan();
			}
			break;
		case ShapeType.ST_SEGMENT:
			if (mb_vSegmentPool.Count > 0)
			{
				vShape = mb_vSegmentPool [0];
				mb_vSegmentPool.RemoveAt (0);
			}
			else
			{
				vShape = new ToolKitShapeSegment ();
			}
			break;
		}
		
		return vShape;
	}
	
	/// <summary>
	/// Routing uses the shape's own _eShapeType. A shape of any other type is cleared but not kept.
	/// </summary>
	public void DeallocShape(ToolKitShapeBase vShape)
	{
		vShape.Clear ();

		switch (vShape._eShapeType)
		{
		case ShapeType.ST_CIRCLE:
			mb_vCirclePool.Add(vShape as ToolKitShapeCircle);
			break;
		case ShapeType.ST_RECT:
			mb_vRectPool.Add(vShape as ToolKitShapeRect);
			break;
		case ShapeType.ST_FAN:
			mb_vFanPool.Add(vShape as ToolKitShapeFan);
			break;
		case ShapeType.ST_SEGMENT:
			mb_vSegmentPool.Add(vShape as ToolKitShapeSegment);
			break;
		}
	}
	#endregion
}
