/*
 * Scrolls announcement text across a bar one message at a time. AddRollingInfo keeps up to five
 * pending messages sorted by priority, highest first. While nothing is rolling, UpdateLogic takes
 * the first message and Show tweens the label from right to left. Hide is registered on the
 * tween's finish, so bRolling clears and the next UpdateLogic call can start the following
 * message.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class GUILamp : GUIBase {
	public class RollingInfo
	{
		public int iPriority;
		public string vInfo;
	}
	public UILabel mb_vShowLabel;
	public TweenPosition twPosition;

	private List<RollingInfo> mb_vRollingInfo = new List<RollingInfo>();
	private bool bRolling;

	#region override method

	public override void Show()
	{
		base.Show();
		bRolling = true;
		twPosition.ResetToBeginning();
		Vector3 vFrom = new Vector3(340,0,0);
		twPosition.from = vFrom;
		Vector3 vTo = new Vector3(-340, 0, 0);
		int sLabelWidth = mb_vShowLabel.width;
		// The end point lies past the left edge by the label's width, so the text fully leaves
		// view.
		vTo.x = vTo.x - sLabelWidth;
		twPosition.to = vTo;
		// width / 200 is integer division, so a 450-wide label scrolls for 3 + 2 = 5 seconds.
		twPosition.duration = 3+mb_vShowLabel.width/200;
		EventDelegate vDelegate = new EventDelegate(this,"Hide");
		twPosition.AddOnFinished(vDelegate);
		twPosition.PlayForward();
	}

	public override void Hide()
	{
		base.Hide();
		bRolling = false;
	}
	#endregion

	public void UpdateLogic()
	{
		if( bRolling ) return;
		if( SetCurrentRollingInfo() )
		{
			Show();
		}
	}


	public static int CompareLampInfo(RollingInfo vEntry1, RollingInfo vEntry2)
	{
		// Returning -1 for the higher priority sorts the list in descending order.
		if( vEntry1 != vEntry2 && vEntry1 != null && vEntry2 != null )
		{
			if( vEntry1.iPriority > vEntry2.iPriority )
			{
				return -1;
			}
			else if( vEntry1.iPriority < vEntry2.iPriority )
			{
				return 1;
			}
		}
		return 0;
	}

	public void AddRollingInfo( ST_Lamp_PB vInfoPB )
	{
		if( mb_vRollingInfo.Count > 0 )
		{
			bool bPushLamp = false;
			foreach( RollingInfo vExisting in mb_vRollingInfo )
			{
				// A new message is accepted only if some queued entry has a priority no higher
				// than its own.
				if( vExisting.iPriority <= vInfoPB.Priority )
				{
					bPushLamp = true;
				}
			}
			if( !bPushLamp ) return;
		}

		if( mb_vRollingInfo.Count >= 5 )
		{
			// The list is sorted in descending order, so the dropped entry is one of lowest
			// priority.
			mb_vRollingInfo.RemoveAt( mb_vRollingInfo.Count - 1 );
		}

		RollingInfo vInfo = new RollingInfo();
		vInfo.iPriority = vInfoPB.Priority;
		vInfo.vInfo = GUIHelper.TransWord( vInfoPB.RetWoring );
		mb_vRollingInfo.Add( vInfo );
		mb_vRollingInfo.Sort( CompareLampInfo );
	}

	private bool SetCurrentRollingInfo()
	{
		if( mb_vRollingInfo.Count == 0 )
		{
			Hide();
			return false;
		}
		RollingInfo vInfo = mb_vRollingInfo[ 0 ];
		mb_vShowLabel.text = vInfo.vInfo;
		mb_vRollingInfo.RemoveAt( 0 );
		return true;
	}
}
