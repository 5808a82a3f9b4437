/*
 * Shows a reward popup with up to four item icons joined by separator objects, with a pickup sound
 * on open and a click sound on close. mb_vVectorList must be filled before Show is called. Show
 * then calls ResetRewardList, which first hides every slot. It then turns on one icon per entry,
 * plus the separator before it, and shifts the whole row to a fixed x offset chosen by how many
 * entries were shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class GUIGetReward : GUIBase {
	public UILabel mb_vTitle;
	public UILabel mb_vTitleShadow;

	// Reward List
	public GameObject mb_vRewardList;
	/// <summary>
	/// Each entry describes one reward and is handed to GUIItemIcon.Refresh; only the first four
	/// entries are displayed.
	/// </summary>
	public List<ST_Vector3Int_PB> mb_vVectorList;
	public GUIItemIcon mb_vItem1;
	public GameObject mb_vAdd1;
	public GUIItemIcon mb_vItem2;
	public GameObject mb_vAdd2;
	public GUIItemIcon mb_vItem3;
	public GameObject mb_vAdd3;
	public GUIItemIcon mb_vItem4;

	#region events

	public override void Show()
	{
		base.Show();
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_GETSTUFF, 1, 1 );
		ResetRewardList();
	}

	#endregion

	public void ResetRewardList()
	{
		HideRewardList();
		// Ends as the number of entries, which picks the row offset below; e.g. three rewards turn
		// on Item1, Add1, Item2, Add2 and Item3 and move the row to x = -116.
		int iIndex = 0;
		foreach(ST_Vector3Int_PB vVec in mb_vVectorList)
		{
			++iIndex;
			if(iIndex == 1)
			{
				mb_vItem1.gameObject.SetActive(true);
				mb_vItem1.Refresh(vVec);
			}
			else if(iIndex == 2)
			{
				mb_vAdd1.SetActive(true);
				mb_vItem2.gameObject.SetActive(true);
				mb_vItem2.Refresh(vVec);
			}
			else if(iIndex == 3)
			{
				mb_vAdd2.SetActive(true);
				mb_vItem3.gameObject.SetActive(true);
				mb_vItem3.Refresh(vVec);
			}
			else if(iIndex == 4)
			{
				mb_vAdd3.SetActive(true);
				mb_vItem4.gameObject.SetActive(true);
				mb_vItem4.Refresh(vVec);
			}
		}
		// An empty list, or a list of more than four entries, matches no case and leaves the row
		// where it was last placed.
		switch(iIndex)
		{
		case 1:
			mb_vRewardList.transform.localPosition = new Vector3(18, 0, 0);
			break;
		case 2:
			mb_vRewardList.transform.localPosition = new Vector3(-50, 0, 0);
			break;	
		case 3:
			mb_vRewardList.transform.localPosition = new Vector3(-116, 0, 0);
			break;
		case 4:
			mb_vRewardList.transform.localPosition = new Vector3(-190, 0, 0);
			break;
		}
	}

	#region UI callback

	public void OnCloseClick()
	{
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1, 1 );
		Hide();
	}
	#endregion

	/// <summary>
	/// The mb_vAdd fields are GameObjects already, so .gameObject on them returns the same object.
	/// </summary>
	private void HideRewardList()
	{
		mb_vItem1.gameObject.SetActive(false);
		mb_vAdd1.gameObject.SetActive(false);
		mb_vItem2.gameObject.SetActive(false);
		mb_vAdd2.gameObject.SetActive(false);
		mb_vItem3.gameObject.SetActive(false);
		mb_vAdd3.gameObject.SetActive(false);
		mb_vItem4.gameObject.SetActive(false);
	}
}
