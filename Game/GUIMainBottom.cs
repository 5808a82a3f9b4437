/*
 * Drives the five-tab bottom bar of the main screen. Each tab callback hides the other managers'
 * panels and shows its own. It then calls ClickBtn, which unselects the old button, selects the
 * new one and slides the highlight between fixed x positions. Shop, Clan and Existing Game are
 * refused with a warning while the tutorial training is running; Clan also needs player level 3.
 * Refresh sets the badge count from the player's card asset, and Show always opens the Battle tab.
 */
using UnityEngine;
using Protocol;

public class GUIMainBottom : GUIBase {
	/// <summary>
	/// The values double as indices into mb_vMainBottomButtons and selectedSpritePositions, so
	/// their order must match the order of the buttons.
	/// </summary>
	private enum ButtonType
	{
		Shop = 0,
		Card = 1,
		Battle = 2,
		Clan = 3,
		ExistingGame = 4
	}

	public TweenPosition mb_vSelectedSprite;
	public TweenScale mb_vLeftArrowTweenScale;
	public TweenAlpha mb_vLeftArrowTweenAlpha;
	public TweenScale mb_vRightArrowTweenScale;
	public TweenAlpha mb_vRightArrowTweenAlpha;
	public UISprite mb_vSign;
	public UILabel mb_vSignNum;

	public GUIMainBottomButton[] mb_vMainBottomButtons = new GUIMainBottomButton[5];
	/// <summary>
	/// Highlight x for each tab, spaced 120 apart, with Battle centred at 0.
	/// </summary>
	private int[] selectedSpritePositions = new int[5] { -240, -120, 0, 120, 240 };
	/// <summary>
	/// Starts at 0, so the first ClickBtn from Show unselects the Shop button and tweens from -240.
	/// </summary>
	private int selectedIndex = 0;

	#region events

	public override void Show()
	{
		base.Show();
		ClickBtn( (int)ButtonType.Battle );
	}
	#endregion

	public void Refresh()
	{
		AssetHelper.CardAsset vCardAsset = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset;
		int iNewCardCount = vCardAsset.mb_vNewCard.Count;
		int iCanLevelUpCount = vCardAsset.mb_vCanLevelUpCard.Count;
		// New cards take priority: with 2 new cards and 5 upgradable ones the badge is red and
		// reads 2. Green shows only when there are no new cards.
		if( iNewCardCount > 0 )
		{
			mb_vSign.spriteName = GUIHelper.UI_ICON_HINT_RED;
			mb_vSignNum.text = iNewCardCount.ToString();
			mb_vSign.gameObject.SetActive( true );
		}
		else if( iCanLevelUpCount > 0 )
		{
			mb_vSign.spriteName = GUIHelper.UI_ICON_HINT_GREEN;
			mb_vSignNum.text = iCanLevelUpCount.ToString();
			mb_vSign.gameObject.SetActive( true );
		}
		else
		{
			mb_vSign.gameObject.SetActive( false );
		}
	}

	private void ClickBtn( int index )
	{
		// All tweens are reset first, so a fast second click restarts the animations from their
		// start values.
		mb_vSelectedSprite.ResetToBeginning();
		mb_vLeftArrowTweenScale.ResetToBeginning();
		mb_vLeftArrowTweenAlpha.ResetToBeginning();
		mb_vRightArrowTweenScale.ResetToBeginning();
		mb_vRightArrowTweenAlpha.ResetToBeginning();

		mb_vMainBottomButtons[ selectedIndex ].Unselect();
		// from is read at the old index before selectedIndex changes; e.g. going from Battle to
		// Card tweens x from 0 to -120.
		mb_vSelectedSprite.from.x = selectedSpritePositions[ selectedIndex ];
		selectedIndex = index;
		mb_vMainBottomButtons[ selectedIndex ].Select();
		mb_vSelectedSprite.to.x = selectedSpritePositions[ selectedIndex ];
		mb_vSelectedSprite.PlayForward();

		// There is no left arrow on the first tab and no right arrow on the last, index 4.
		if( selectedIndex != 0 )
		{
			mb_vLeftArrowTweenScale.gameObject.SetActive( true );
			mb_vLeftArrowTweenScale.PlayForward();
			mb_vLeftArrowTweenAlpha.PlayForward();
		}
		else
		{
			mb_vLeftArrowTweenScale.gameObject.SetActive( false );
		}

		if( selectedIndex != 4 )
		{
			mb_vRightArrowTweenScale.gameObject.SetActive( true );
			mb_vRightArrowTweenScale.PlayForward();
			mb_vRightArrowTweenAlpha.PlayForward();
		}
		else
		{
			mb_vRightArrowTweenScale.gameObject.SetActive( false );
		}
	}

	#region UI callback

	public void OnClickShopBtn()
	{
		// Card and Battle have no such check, so they open during the tutorial.
		if( ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining() )
		{
			ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1, 1 );
			GUICommonManager.Instance.SetWarningLine(GUIHelper.FUNC_OPEN_TIP, GUIHelper.WaringType.WT_WARN);
		}
		else
		{
			GUIMainCityManager.Instance.Hide();
			GUICardManager.Instance.Hide();
			GUIExistingGameManager.Instance.Hide();
			GUIClanManager.Instance.Hide();
			GUIShopManager.Instance.Show();
            GUITopBottomManager.Instance.MainTop.Show();
			ClickBtn( (int)ButtonType.Shop );
			ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1, 1 );
		}
	}

	public void OnClickCardBtn()
	{
		GUIMainCityManager.Instance.Hide();
		GUIShopManager.Instance.Hide();
		GUIExistingGameManager.Instance.Hide();
		GUIClanManager.Instance.Hide();
		GUICardManager.Instance.Show();
		GUITopBottomManager.Instance.MainTop.Show();
		ClickBtn( (int)ButtonType.Card );
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1, 1 );
	}

	public void OnClickBattleBtn()
	{
		GUIMainCityManager.Instance.Show();
		GUITopBottomManager.Instance.MainTop.Show();
		GUIShopManager.Instance.Hide();
		GUICardManager.Instance.Hide();
		GUIClanManager.Instance.Hide();
		GUIExistingGameManager.Instance.Hide();
		ClickBtn( (int)ButtonType.Battle );
		ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1, 1 );
    }

	public void OnClickClanBtn( bool bSwitchQuietly = false )
	{
		// This check runs before the tutorial check, and this warning plays no error sound.
		if( ControlCenter.Instance.mb_vPlayer.Level < 3 )
		{
			GUICommonManager.Instance.SetWarningLine( LangLocalize.Get("联盟功能在三级时开启!"), GUIHelper.WaringType.WT_WARN );
			return;
		}

		if( ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining() )
        {
			ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1, 1 );
			GUICommonManager.Instance.SetWarningLine(GUIHelper.FUNC_OPEN_TIP, GUIHelper.WaringType.WT_WARN);
		}
		else
		{
			GUIMainCityManager.Instance.Hide();
			GUIShopManager.Instance.Hide();
			GUICardManager.Instance.Hide();
			GUIExistingGameManager.Instance.Hide();
			GUITopBottomManager.Instance.MainTop.Show();
			GUIClanManager.Instance.Show();
            ClickBtn( (int)ButtonType.Clan );
			// bSwitchQuietly only suppresses the tab-change sound; the switch itself still
			// happens.
			if(!bSwitchQuietly)
			{
				ToolKitBaseAudioManager.Instance.Play( ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1, 1 );
			}
		}
	}

	public void OnClickExistingGameBtn()
	{
        if (ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.DuringTutorialTraining())
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1, 1);
            GUICommonManager.Instance.SetWarningLine(GUIHelper.FUNC_OPEN_TIP, GUIHelper.WaringType.WT_WARN);
        }
        else
        {
            GUIMainCityManager.Instance.Hide();
            GUIShopManager.Instance.Hide();
            GUICardManager.Instance.Hide();
            GUIClanManager.Instance.Hide();
            // This is the only tab that hides the main top bar; the other tabs show it again.
            GUITopBottomManager.Instance.MainTop.Hide();
            GUIExistingGameManager.Instance.Show();
            ClickBtn((int)ButtonType.ExistingGame);
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1, 1);
        }

    }
	#endregion

	public Vector3 FindCardBtnOffset()
	{
		// Divides the world-space offset from this object to the card button by the x scale only.
		// The result is in this object's units when its scale is the same on every axis.
		return (mb_vMainBottomButtons[ (int)ButtonType.Card ].transform.position - transform.position) / transform.lossyScale.x;
	}
}
