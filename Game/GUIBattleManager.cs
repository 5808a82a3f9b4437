/// <summary>
/// Keeps one instance of each battle screen panel in a static singleton and switches them between
/// the fight, replay, opening, tutorial and result layouts. Each property asks GUIFactory for its
/// panel the first time it is read, so showing a panel through a property creates it, while most
/// hide steps test the raw field and leave panels that were never created alone. A score change
/// goes both to the right panel and to a per-side score popup. Per-frame updates reach only the
/// bottom and top-right panels, and only while they are visible.
/// </summary>
public class GUIBattleManager
{
    private GUIBattleBottom mb_vBattleBottom;
    private GUIBattleTopLeft mb_vBattleTopLeft;
    private GUIBattleTopRight mb_vBattleTopRight;
    private GUIBattleOpening mb_vBattleOpening;
    private GUIBattleResult mb_vBattleResult;
    private GUIBattleCenter mb_vBattleCenter;
    private GUIBattleRight mb_vBattleRight;
    private GUIBattleReplayLeft mb_vBattleReplayLeft;
    private GUIBattleChat mb_vBattleChat;
    private GUIBattleChat mb_vEnemyChat;
    private GUIBattleScore mb_vBattleMyScore;
    private GUIBattleScore mb_vBattleEnemyScore;

    /// <summary>
    /// Created when the class is first used; every panel field starts null until its property is
    /// read.
    /// </summary>
    private static GUIBattleManager mb_skInstance = new GUIBattleManager();
    public static GUIBattleManager Instance
    {
        get { return mb_skInstance; }
    }

    public enum GUIType
    {
        BattleBottom = 0,
        BattleTopLeft,
        BattleTopRight,
    }

    public GUIBattleBottom BattleBottom
    {
        get
        {
            // AllocGUI is called only while the field is null, with the field passed by ref, and
            // the field is returned as it stands afterwards; once it is non-null, later reads skip
            // allocation. The other panel properties below follow the same pattern with their own
            // names.
            if (null == mb_vBattleBottom)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleBottom>("GUIBattleBottom", ref mb_vBattleBottom);
            }
            return mb_vBattleBottom;
        }
    }

    public GUIBattleTopLeft BattleTopLeft
    {
        get
        {
            if (null == mb_vBattleTopLeft)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleTopLeft>("GUIBattleTopLeft", ref mb_vBattleTopLeft);
            }
            return mb_vBattleTopLeft;
        }
    }

    public GUIBattleTopRight BattleTopRight
    {
        get
        {
            if (null == mb_vBattleTopRight)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleTopRight>("GUIBattleTopRight", ref mb_vBattleTopRight);
            }
            return mb_vBattleTopRight;
        }
    }

    public GUIBattleOpening BattleOpening
    {
        get
        {
            if (null == mb_vBattleOpening)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleOpening>("GUIBattleOpening", ref mb_vBattleOpening);
            }
            return mb_vBattleOpening;
        }
    }

    public GUIBattleResult BattleResult
    {
        get
        {
            if (null == mb_vBattleResult)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleResult>("GUIBattleResult", ref mb_vBattleResult);
            }
            return mb_vBattleResult;
        }
    }

    public GUIBattleCenter BattleCenter
    {
        get
        {
            if (null == mb_vBattleCenter)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleCenter>("GUIBattleCenter", ref mb_vBattleCenter);
            }
            return mb_vBattleCenter;
        }
    }

    public GUIBattleRight BattleRight
    {
        get
        {
            if (null == mb_vBattleRight)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleRight>("GUIBattleRight", ref mb_vBattleRight);
            }
            return mb_vBattleRight;
        }
    }

    public GUIBattleReplayLeft BattleReplayLeft
    {
        get
        {
            if (null == mb_vBattleReplayLeft)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleReplayLeft>("GUIBattleReplayLeft", ref mb_vBattleReplayLeft);
            }
            return mb_vBattleReplayLeft;
        }
    }

    public GUIBattleChat BattleChat
    {
        get
        {
            if (mb_vBattleChat == null)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleChat>("GUIBattleChat", ref mb_vBattleChat);
            }
            return mb_vBattleChat;
        }
    }

    public GUIBattleChat EnemyChat
    {
        get
        {
            // Uses the same GUIBattleChat name as BattleChat but has its own field, so the player
            // and enemy chat come from two separate AllocGUI calls.
            if (mb_vEnemyChat == null)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleChat>("GUIBattleChat", ref mb_vEnemyChat);
            }
            return mb_vEnemyChat;
        }
    }

    public GUIBattleScore BattleMyScore
    {
        get
        {
            if (mb_vBattleMyScore == null)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleScore>("GUIBattleScore", ref mb_vBattleMyScore);
            }
            return mb_vBattleMyScore;
        }
    }

    public GUIBattleScore BattleEnemyScore
    {
        get
        {
            // Same GUIBattleScore name as BattleMyScore, kept in its own field so the enemy popup
            // is allocated separately from the player's.
            if (mb_vBattleEnemyScore == null)
            {
                GUIFactory.Instance.AllocGUI<GUIBattleScore>("GUIBattleScore", ref mb_vBattleEnemyScore);
            }
            return mb_vBattleEnemyScore;
        }
    }

    /// <summary>
    /// Shows the four panels a live fight needs, creating them if needed, then hides the replay
    /// panel and both score popups only if they already exist, so entering a fight never allocates
    /// those three.
    /// </summary>
    public void ShowFight()
    {
        BattleBottom.Show();
        BattleTopLeft.Show();
        BattleCenter.Show();
        BattleRight.Show();

        // In a tutorial the top-right panel is hidden only if it was created earlier; outside one
        // it is created on demand and shown.
        if (BattleManager.Instance.Tutorial)
        {
            if (mb_vBattleTopRight != null)
            {
                mb_vBattleTopRight.Hide();
            }
        }
        else
        {
            BattleTopRight.Show();
        }

        if (mb_vBattleReplayLeft != null)
        {
            mb_vBattleReplayLeft.Hide();
        }

        if (mb_vBattleMyScore != null)
        {
            mb_vBattleMyScore.Hide();
        }

        if (mb_vBattleEnemyScore != null)
        {
            mb_vBattleEnemyScore.Hide();
        }
    }

    /// <summary>
    /// Replay layout swaps the bottom panel for the replay-left panel and shows the top-right panel
    /// without checking the tutorial flag.
    /// </summary>
    public void ShowReplay()
    {
        BattleReplayLeft.Show();
        BattleTopLeft.Show();
        BattleTopRight.Show();
        BattleCenter.Show();
        BattleRight.Show();

        if (mb_vBattleBottom != null)
        {
            mb_vBattleBottom.Hide();
        }
    }

    public void ShowOpening()
    {
        ControlCenter.Instance.mb_vCamera.PlayStart();
        BattleOpening.Show();
    }

    /// <summary>
    /// Starts the same camera move as ShowOpening but calls TutorialManager instead of showing the
    /// opening panel.
    /// </summary>
    public void ShowTutorial()
    {
        ControlCenter.Instance.mb_vCamera.PlayStart();
        TutorialManager.Instance.UpdateTutorial();
    }

    /// <summary>
    /// Each panel here is reached through its property, so one that was never created is allocated
    /// just before it is hidden; the opening panel, chat and score popups are not touched.
    /// </summary>
    public void ShowResult()
    {
        ControlCenter.Instance.mb_vCamera.PlayEnd();
        BattleBottom.Hide();
        BattleCenter.Hide();
        BattleTopLeft.Hide();
        BattleTopRight.Hide();
        BattleRight.Hide();
        BattleReplayLeft.Hide();
        BattleResult.Show();

        // Plays the battle-over sound on the default audio channel after the result panel is
        // shown.
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_OVER, 1f, 1, null);
    }

    /// <summary>
    /// The right panel gets every score update for both sides; bMine then picks which popup is
    /// initialised with the same value and shown, e.g. SetBattleScore(3, false) updates the right
    /// panel and shows the enemy popup with 3.
    /// </summary>
    public void SetBattleScore(int iScore, bool bMine)
    {
        BattleRight.SetScore(iScore, bMine);
        if (bMine)
        {
            BattleMyScore.Init(iScore, true);
            BattleMyScore.Show();
        }
        else
        {
            BattleEnemyScore.Init(iScore, false);
            BattleEnemyScore.Show();
        }
    }

    /// <summary>
    /// Hides eight panels only if they exist, so calling it before any battle UI was built
    /// allocates nothing; the chat and score panels are left as they are.
    /// </summary>
    public void Hide()
    {
        if (null != mb_vBattleBottom)
        {
            mb_vBattleBottom.Hide();
        }

        if (null != mb_vBattleTopLeft)
        {
            mb_vBattleTopLeft.Hide();
        }

        if (null != mb_vBattleTopRight)
        {
            mb_vBattleTopRight.Hide();
        }

        if (null != mb_vBattleResult)
        {
            mb_vBattleResult.Hide();
        }

        if (null != mb_vBattleOpening)
        {
            mb_vBattleOpening.Hide();
        }

        if (null != mb_vBattleCenter)
        {
            mb_vBattleCenter.Hide();
        }

        if (null != mb_vBattleRight)
        {
            mb_vBattleRight.Hide();
        }

        if (null != mb_vBattleReplayLeft)
        {
            mb_vBattleReplayLeft.Hide();
        }
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI<GUIBattleBottom>(ref mb_vBattleBottom);
        GUIFactory.Instance.DestroyGUI<GUIBattleTopLeft>(ref mb_vBattleTopLeft);
        GUIFactory.Instance.DestroyGUI<GUIBattleTopRight>(ref mb_vBattleTopRight);
        GUIFactory.Instance.DestroyGUI<GUIBattleResult>(ref mb_vBattleResult);
        GUIFactory.Instance.DestroyGUI<GUIBattleOpening>(ref mb_vBattleOpening);
        GUIFactory.Instance.DestroyGUI<GUIBattleCenter>(ref mb_vBattleCenter);
        GUIFactory.Instance.DestroyGUI<GUIBattleRight>(ref mb_vBattleRight);
        GUIFactory.Instance.DestroyGUI<GUIBattleReplayLeft>(ref mb_vBattleReplayLeft);
    }

    /// <summary>
    /// Only the bottom panel takes the fixed-point logic tick, and only while it exists and is
    /// visible; the null test comes first so IsVisibled is never read on a missing panel.
    /// </summary>
    public void UpdateLogic(Fix64 fCurrentTime)
    {
        if (null != mb_vBattleBottom && mb_vBattleBottom.IsVisibled)
        {
            mb_vBattleBottom.UpdateLogic(fCurrentTime);
        }
    }
    /// <summary>
    /// The float display update reaches the bottom and top-right panels under the same
    /// exists-and-visible rule.
    /// </summary>
    public void UpdateShow(float fCurrentTime)
    {
        if (null != mb_vBattleBottom && mb_vBattleBottom.IsVisibled)
        {
            mb_vBattleBottom.UpdateShow(fCurrentTime);
        }

        if (null != mb_vBattleTopRight && mb_vBattleTopRight.IsVisibled)
        {
            mb_vBattleTopRight.UpdateShow(fCurrentTime);
        }
    }
}
