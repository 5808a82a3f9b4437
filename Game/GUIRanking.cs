/*
 * Switches a ranking window between player, clan and friend lists, each shown by its own panel,
 * with a second global/local tab row for the player and clan lists. A single ranking-type field
 * holds the current choice. Each tab handler changes that field and calls Refresh, which shows the
 * matching panel, hides the others and sets the checked state of both tab rows from the type. The
 * type survives Hide, so reopening the window returns to the last list shown.
 */
using UnityEngine;
using Protocol;

public class GUIRanking : GUIBase
{
    public GUIRankingPanel mb_vGUIPlayerRanking;
    public GUIRankingClan mb_vGUIClansRanking;
    public GUIRankingPanel mb_vGUIFriendsRanking;
	public GUITab mb_vTabPlayers;
    public GUITab mb_vTabClans;
    public GUITab mb_vTabFriends;

    public GameObject mb_vTabL2;
    public GUITab mb_vTabGlobal;
    public GUITab mb_vTabLocal;

    /// <summary>
    /// Starts at PlayersWorld, and the initial tab checks set in Awake match it.
    /// </summary>
    private GUIRankingManager.GUIType mb_vRankingType = GUIRankingManager.GUIType.PlayersWorld;

    public void Awake()
    {
        mb_vTabPlayers.SetChecked(true);
        mb_vTabClans.SetChecked(false);
        mb_vTabFriends.SetChecked(false);

        mb_vTabGlobal.SetChecked(true);
        mb_vTabLocal.SetChecked(false);
    }

    public override void Show() 
	{
		base.Show();

        Refresh();
	}

    /// <summary>
    /// Uses two independent switches: the first chooses the panel and the top tab, the second the
    /// global/local row. Friends passes its type to a GUIRankingPanel, whose Refresh handles only
    /// the two player types and returns after resetting its scroll position. For Friends the second
    /// row is hidden and its checked state is left as it was.
    /// </summary>
    public void Refresh()
    {
        switch (mb_vRankingType)
        {
            case GUIRankingManager.GUIType.PlayersWorld:
            case GUIRankingManager.GUIType.PlayersLocal:
                mb_vGUIPlayerRanking.Show();
                mb_vGUIPlayerRanking.Refresh(mb_vRankingType);

                mb_vGUIClansRanking.Hide();
                mb_vGUIFriendsRanking.Hide();

                mb_vTabPlayers.SetChecked(true);
                mb_vTabClans.SetChecked(false);
                mb_vTabFriends.SetChecked(false);
                break;
            case GUIRankingManager.GUIType.ClansWorld:
            case GUIRankingManager.GUIType.ClansLocal:
                mb_vGUIPlayerRanking.Hide();

                mb_vGUIClansRanking.Show();
                mb_vGUIClansRanking.Refresh(mb_vRankingType);

                mb_vGUIFriendsRanking.Hide();

                mb_vTabPlayers.SetChecked(false);
                mb_vTabClans.SetChecked(true);
                mb_vTabFriends.SetChecked(false);
                break;
            case GUIRankingManager.GUIType.Friends:
                mb_vGUIPlayerRanking.Hide();
                mb_vGUIClansRanking.Hide();

                mb_vGUIFriendsRanking.Show();
                mb_vGUIFriendsRanking.Refresh(mb_vRankingType);

                mb_vTabPlayers.SetChecked(false);
                mb_vTabClans.SetChecked(false);
                mb_vTabFriends.SetChecked(true);
                break;
            default:
                break;
        }

        switch (mb_vRankingType)
        {
            case GUIRankingManager.GUIType.PlayersWorld:
            case GUIRankingManager.GUIType.ClansWorld:
                mb_vTabL2.SetActive(true);
                mb_vTabGlobal.SetChecked(true);
                mb_vTabLocal.SetChecked(false);
                break;
            case GUIRankingManager.GUIType.PlayersLocal:
            case GUIRankingManager.GUIType.ClansLocal:
                mb_vTabL2.SetActive(true);
                mb_vTabGlobal.SetChecked(false);
                mb_vTabLocal.SetChecked(true);
                break;
            case GUIRankingManager.GUIType.Friends:
                mb_vTabL2.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The child panels are hidden explicitly, which also runs their DelRankingItems.
    /// </summary>
    public override void Hide() 
	{
        mb_vGUIPlayerRanking.Hide();
        mb_vGUIClansRanking.Hide();
        mb_vGUIFriendsRanking.Hide();

		base.Hide();
	}

    public void OnCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f, 1, null);
        Hide();
    }

    /// <summary>
    /// Always returns to the world list, so clicking Players while on PlayersLocal switches to
    /// PlayersWorld. Clicking it again while already on PlayersWorld does nothing and plays no
    /// sound.
    /// </summary>
    public void OnPlayersBtnClick()
    {
        if (mb_vRankingType != GUIRankingManager.GUIType.PlayersWorld)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.PlayersWorld;
            Refresh();
        }
    }

    /// <summary>
    /// Follows the same rule as Players: any state other than ClansWorld, including ClansLocal,
    /// switches to ClansWorld.
    /// </summary>
    public void OnClansBtnClick()
    {
        if (mb_vRankingType != GUIRankingManager.GUIType.ClansWorld)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.ClansWorld;
            Refresh();
        }
    }

    public void OnFriendsBtnClick()
    {
        if (mb_vRankingType != GUIRankingManager.GUIType.Friends)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.Friends;
            Refresh();
        }
    }

    /// <summary>
    /// Only the two local types have a world counterpart; from a world type or Friends the click is
    /// ignored, with no sound and no refresh.
    /// </summary>
    public void OnGlobalBtnClick()
    {
        if( mb_vRankingType == GUIRankingManager.GUIType.PlayersLocal )
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.PlayersWorld;
        }
        else if(mb_vRankingType == GUIRankingManager.GUIType.ClansLocal)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.ClansWorld;
        }
        else
        {
            return;
        }

        Refresh();
    }

    /// <summary>
    /// Mirrors OnGlobalBtnClick: PlayersWorld goes to PlayersLocal, ClansWorld goes to ClansLocal,
    /// and any other type returns early.
    /// </summary>
    public void OnLocalBtnClick()
    {
        if (mb_vRankingType == GUIRankingManager.GUIType.PlayersWorld)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.PlayersLocal;
        }
        else if (mb_vRankingType == GUIRankingManager.GUIType.ClansWorld)
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_MAIN_TAB_CHANGE, 1.0f, 1, null);
            this.mb_vRankingType = GUIRankingManager.GUIType.ClansLocal;
        }
        else
        {
            return;
        }

        Refresh();
    }
}
