/*
 * Bakes per-vertex alpha into a child mesh by raycasting straight down from each vertex onto
 * layer-8 colliders, so vertices close to the ground become transparent. The result is written to
 * the shared mesh, so every user of that mesh sees it.
 */
using UnityEngine;

/// <summary>
/// 透明化平面的，用于页岩水面处理，这样切地图的时候不会穿帮
/// </summary>
[ExecuteInEditMode]
public class ShadingWaterPlanAlpha : MonoBehaviour
{
	public float DistanceBias = 1;
	public float DistanceNeedAlpha = 1;
	public float DistanceNoNeedAlpha = 0.2f;
	
	void  Start()
	{
	}

	/// <summary>
	/// Returns false when there is no child MeshFilter or mesh, leaving the colors unchanged.
	/// </summary>
	bool InitAlphaWithTerrain()
	{
		MeshFilter mf = transform.GetComponentInChildren<MeshFilter>();
		
		if(null==mf)
			return false;
		Mesh m = mf.sharedMesh;

		if(null==m)
			return false;
		
		RaycastHit hit = new RaycastHit();

		int iLayerMask = 1 << 8;
		int vertexCount = m.vertexCount;
		Color32[] colors = new Color32[vertexCount];
		for (int i = 0 ; i < vertexCount ; i++)
		{
			Vector3 vP = m.vertices[i];
			Vector3 vWorldPos = transform.TransformPoint(vP);
			
			colors[i].r = 255;
			colors[i].g = 255;
			colors[i].b = 255;

			// The ray checks only layer 8 and reaches at most 500 units; a miss leaves the vertex
			// fully transparent.
			bool bGround = Physics.Raycast( vWorldPos, new Vector3(0,-1,0), out hit, 500, iLayerMask );
			if( bGround )
			{
				float iDistance = hit.distance;
				if( iDistance<=DistanceNoNeedAlpha )
				{
					colors[i].a = 0;
                }
                else if (iDistance >= DistanceNeedAlpha)
                {
                    colors[i].a = 255 ;
                }
				else
				{
					// Between the two thresholds, alpha scales with distance. With the defaults, a
					// hit at 0.5 gives (byte)(1*0.5*255) = 127.
					colors[i].a = (byte)(DistanceBias*iDistance*255);
				}
			}
			else
			{
				colors[i].a = 0 ;
			}

		}
		
		m.colors32 = colors ;
		m.MarkDynamic();
		m.Optimize();

		return true ;

	}
}
