/*
 * Shows the matching screen: each Show rescales the background, refreshes the tip, plays the panel
 * animation and sets the arena label from the battle mode stored on GUIMainMatchManager. Cancel
 * sends a cancel-battle request.
 */
using UnityEngine;

public class GUIMainMatch : GUIBase 
{
	public UILabel mb_vTip;
	public UISprite mb_vArenaIcon;
	public UILabel mb_vArenaName;
	public TweenScale mb_vTipFrame;
	public UITexture mb_vBG;
	public BoxCollider mb_vBottom;
	//动画组件
	protected Animation mb_vAnimationComponent;
	//背景原始尺寸
	private bool mb_bBGSizeSaved = false;
	private int mb_iBGWidth;
	private int mb_iBGHeight;

	public override void Show ()
	{
		base.Show();

		//背景图
		if (!mb_bBGSizeSaved)
		{
			mb_iBGWidth = mb_vBG.width;
			mb_iBGHeight = mb_vBG.height;
			mb_bBGSizeSaved = true;
		}
		float origionalWidth = mb_iBGWidth;
		float origionalHeight = mb_iBGHeight;
		// The background is scaled from the size it had before the first Show, so each Show
		// gives the same size.
		mb_vBG.width = (int)(origionalWidth * GUIFactory.Instance.CoverScreenScale.x);
		mb_vBG.height = (int)(origionalHeight * GUIFactory.Instance.CoverScreenScale.y);
		
		OnClickTipRefresh();

		// Expects an Animation component holding a clip named "GUIMainMatch".
		mb_vAnimationComponent = GetComponent<Animation>();
		mb_vAnimationComponent.Play("GUIMainMatch");

		mb_vArenaIcon.spriteName = GameControllerHelper.GetCurArenaIcon();
		if (GUIMainMatchManager.Instance.Mode == GameControllerHelper.BattleMode.FM_NORMAL)
		{
			mb_vArenaName.text = GameControllerHelper.GetCurArenaName();
			// The bottom collider takes touches only in normal mode; in fun mode it is disabled.
			mb_vBottom.enabled = true;
        }
		else 
		{
			mb_vArenaName.text = GUIHelper.FUN_MODE;
			mb_vBottom.enabled = false;
        }

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MATCHING);
	}
	
	public void OnClickCancel()
	{
		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
		ToolKitNWHelper.Instance.RequestCancelBattle();
	}

	public void Refresh()
	{
	}

	/// <summary>
	/// Normal mode gets a random tip from ConfigHelper, fun mode a fixed hint; the tip frame tween
	/// restarts from its beginning so each refresh replays it, and the click sound also plays when
	/// Show calls this.
	/// </summary>
	public void OnClickTipRefresh()
	{
		if (GUIMainMatchManager.Instance.Mode == GameControllerHelper.BattleMode.FM_NORMAL)
		{
			mb_vTip.text = ConfigHelper.GetRandomTip(0, 0);
        }
		else 
		{
			mb_vTip.text = GUIHelper.FUN_MODE_HINT;
        }		
		mb_vTipFrame.ResetToBeginning();
		mb_vTipFrame.PlayForward();

		ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2); 
	}
}
