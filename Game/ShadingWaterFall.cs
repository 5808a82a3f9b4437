/*
 * Each frame, it pushes three UV-scroll vectors into the renderer's shared material, so every
 * object using that material scrolls together. Each vector packs fixed tiling in x and y and a
 * time-driven offset in w; the three layers advance at 3, 8 and 6 times the scaled time.
 */
using UnityEngine;

/// <summary>
/// 效果抽象控制器，目前支持3层流动，UV偏移随时间推进
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class ShadingWaterFall : MonoBehaviour
{
	private float	fSpeedRatio = 1.0f;
	static private Vector2 vLayer1Scale = new Vector2( 5.0f, 9.0f ) ;
	static private Vector2 vLayer2Scale = new Vector2( 5.0f, 9.0f ) ;
	static private Vector2 vLayer3Scale = new Vector2( 2.0f, 8.0f ) ;

	void Update()
	{
		if( !renderer ) return;
		Material shaderMaterial = renderer.sharedMaterial;
		if( !shaderMaterial ) return;

		float iProcessTime = 0 ;
		if( ToolKitBaseTimeManager.Instance )
		{
			// Process time is divided by 20, so 40 gives 2 and offsets of 6, 16 and 12. Without a
			// time manager the offsets stay at 0.
			iProcessTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat() / 20.0f ;
		}

        float iTotal = iProcessTime * fSpeedRatio;
		Vector4 v1 = new Vector4( vLayer1Scale.x, vLayer1Scale.y, 0.0f, iProcessTime*3 );
		Vector4 v2 = new Vector4 (vLayer2Scale.x, vLayer2Scale.y, 0.0f, iProcessTime*8 );
		Vector4 v3 = new Vector4 (vLayer3Scale.x, vLayer3Scale.y, 0.0f, iProcessTime*6 );

		shaderMaterial.SetVector( "_Layer1UVPara", v1 );
		shaderMaterial.SetVector( "_Layer2UVPara", v2 );
		shaderMaterial.SetVector( "_Layer3UVPara", v3 );
	}
}
