/*
 * Panel whose training click opens the main city's training dialog.
 */
using UnityEngine;

public class GUIMainRight : GUIBase 
{
	public override void Show ()
	{
		base.Show();
	}

	public void OnClickTrain()
	{
		GUIMainCityManager.Instance.ShowTrainingDialog();
	}
}
