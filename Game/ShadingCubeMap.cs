/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class ShadingCubeMap : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
