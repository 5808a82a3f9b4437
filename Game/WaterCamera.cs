/*
 * Keeps this camera's depth texture on, reapplying the flag every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterCamera : MonoBehaviour
{
	void  Start()
	{
		camera.depthTextureMode = DepthTextureMode.Depth ;
	}

	void Update()
	{
		camera.depthTextureMode |= DepthTextureMode.Depth;
	}
}
