/*
 * Keeps the main-match panel, built lazily through GUIFactory, together with the battle mode
 * chosen for it in one shared singleton. Show builds the panel, shows it, then refreshes it.
 */
using UnityEngine;

public class GUIMainMatchManager
{
    private GUIMainMatch mb_vMainMatch = null;

    /// <summary>
    /// Stored here for other code to read. Nothing in this class uses it.
    /// </summary>
    private GameControllerHelper.BattleMode mb_eMode;

    private static GUIMainMatchManager mb_skInstance = new GUIMainMatchManager();


    public static GUIMainMatchManager Instance
    {
        get
        {
            return mb_skInstance;
        }
    }

    public GUIMainMatch MainMatch
    {
        get
        {
            if (mb_vMainMatch == null)
                GUIFactory.Instance.AllocGUI<GUIMainMatch>("GUIMainMatch", ref mb_vMainMatch);

            return mb_vMainMatch;
        }
    }

    public GameControllerHelper.BattleMode Mode
    {
        get
        {
            return mb_eMode;
        }
        set
        {
            mb_eMode = value;
        }
    }

    /// <summary>
    /// Refresh runs after Show because it skips a hidden panel.
    /// </summary>
    public void Show()
    {
        MainMatch.Show();
        Refresh();
    }

    public void Hide()
    {
        if (null != mb_vMainMatch )
        {
            mb_vMainMatch.Hide();
        }
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI<GUIMainMatch>(ref mb_vMainMatch);
    }

    /// <summary>
    /// Skips a panel that has not been built or is hidden, so no panel is created here.
    /// </summary>
    public void Refresh()
    {
        if (mb_vMainMatch != null && mb_vMainMatch.IsVisibled)
            MainMatch.Refresh();
    }

}
