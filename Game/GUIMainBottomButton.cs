/*
 * One bottom-bar tab button: Select and Unselect play its width, icon move and icon scale tweens
 * forward or back, and toggle its name label.
 */
using UnityEngine;

public class GUIMainBottomButton : GUIBase {
	public UISprite mb_vCollider;
	public UISprite mb_vIcon;
	public UILabel mb_vName;
	public TweenWidth mb_vColliderTweenScale;
	public TweenPosition mb_vIconTweenPosition;
	public TweenScale mb_vIconTweenScale;
	public TweenAlpha mb_vNameTweenAlpha;

	#region event

	public void Select()
	{
		// The selected tab stops taking clicks; Unselect turns its collider back on.
		mb_vCollider.gameObject.collider.enabled = false;
		
		mb_vColliderTweenScale.PlayForward();
		mb_vIconTweenPosition.PlayForward();
		mb_vIconTweenScale.PlayForward();
		
		// Reset so the name fades in anew each time, whereas Unselect hides it at once without a
		// fade.
		mb_vNameTweenAlpha.ResetToBeginning();
		mb_vName.gameObject.SetActive( true );
		mb_vNameTweenAlpha.PlayForward();
	}

	public void Unselect()
	{
		mb_vCollider.gameObject.collider.enabled = true;
		
		mb_vColliderTweenScale.PlayReverse();
		mb_vIconTweenPosition.PlayReverse();
		mb_vIconTweenScale.PlayReverse();
		
		mb_vName.gameObject.SetActive( false );
	}
	#endregion
}
