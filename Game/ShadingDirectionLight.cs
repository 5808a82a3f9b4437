/*
 * Copies the attached Light's colour, forward direction and intensity into a ShadingLightInfo
 * every frame. Start creates that object from the light unless one is already assigned, and Update
 * relies on it existing.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Light))]
public class ShadingDirectionLight : MonoBehaviour {
	public Color mb_vColor;
	public Vector3 mb_vDirection;
	public float mb_fIntensity;
	
	public ShadingLightInfo mb_vLightInfo;
	
	public ShadingDirectionLight () {
		mb_vDirection = new Vector3(0, 0, 0); mb_vColor = new Color(0,0,0);
		mb_fIntensity = 0;
	}
	
	// Use this for initialization
	public void Start () {
		if(mb_vLightInfo != null) {
			return ;
		}
		mb_vLightInfo = new ShadingLightInfo(light.color, transform.forward, light.intensity);
	}
	
	// Update is called once per frame
	public void Update () {
		mb_vLightInfo.mb_vCol = light.color;
		mb_vLightInfo.mb_vPos = transform.forward;
		mb_vLightInfo.mb_fIntensity = light.intensity;
	}
}
