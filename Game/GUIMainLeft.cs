/*
 * Adds nothing to GUIBase; Show only calls the base Show.
 */
using UnityEngine;

public class GUIMainLeft : GUIBase 
{
	public override void Show ()
	{
		base.Show();
	}
}
