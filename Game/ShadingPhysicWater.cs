/*
 * Makes a reflection texture for a water mesh once per enable: OnEnable creates a 512×512 render
 * texture and renders it from a temporary camera placed at mb_vPos and turned to face up. That
 * texture is set on the shared material's _ReflectionTex, so every user of that material sees it.
 * OnDisable releases the texture, and OnWillRenderObject asks each rendering camera for a depth
 * texture.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class ShadingPhysicWater : MonoBehaviour {
    public MeshRenderer mb_vRender;
    public RenderTexture mb_vRdTex;
    public Transform mb_vCamPos;
    public GameObject mb_vCam;
    public Vector3 mb_vPos = new Vector3(0, 2, 0);

	void OnEnable ()
    {
        mb_vRender =  transform.GetComponent<MeshRenderer>();
        mb_vRdTex = new RenderTexture(512, 512, 24);
        RenderReflectTex();

    }
    void OnDisable ()
    {
        if (mb_vRdTex != null)
        {
            mb_vRdTex.Release();
            Destroy(mb_vRdTex);
            mb_vRdTex = null;
        }
    }
    public void RenderReflectTex()
    {
        GameObject vCam = new GameObject("ReflectCamera", typeof(Camera));
        vCam.transform.parent = transform;
        vCam.transform.localPosition = mb_vPos;
        vCam.camera.fieldOfView = 172;
        // Rotating -90 degrees about X turns the camera's forward from +Z to +Y, so with the 172
        // degree view it captures nearly the whole space above the water.
        vCam.transform.Rotate(new Vector3(-90, 0, 0));
        vCam.camera.targetTexture = mb_vRdTex;
        vCam.camera.Render();
        SetReflectTex();
        // The camera only exists for this single Render call; the texture is not refreshed
        // afterwards.
        Destroy(vCam);
    }
    void OnWillRenderObject()
    {
        Camera.current.depthTextureMode |= DepthTextureMode.Depth;
    }
	
    public void SetReflectTex()
    {
        Debug.Log("set ok");
        transform.GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_ReflectionTex", mb_vRdTex);
    }
}
