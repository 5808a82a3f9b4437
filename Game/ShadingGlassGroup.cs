using UnityEngine;

/// <summary>
/// Has no behaviour of its own; both methods are empty.
/// </summary>
public class ShadingGlassGroup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
