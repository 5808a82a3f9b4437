/*
 * Declares only empty Start and Update methods, adding no behaviour.
 */
using UnityEngine;

public class GUIClanScrollingRecord : GUIBase
{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
}
