/*
 * Holds one lazily allocated tournament panel behind a static instance and exposes show, refresh,
 * hide and destroy operations on it. Only ShowTournament goes through the property and so may
 * allocate; the other methods check the field and do nothing when the panel does not exist.
 */
using UnityEngine;


public class GUITournamentManager
{
    private GUITournament mb_vTournament;

    public GUITournamentManager() { }

    public enum GUIType
    {
        TOURNAMENT = 0,
    }


    static private GUITournamentManager mb_skInstance = new GUITournamentManager();
    static public GUITournamentManager Instance
    {
        get { return mb_skInstance; }
    }


    public GUITournament Tournament
    {
        get
        {
            if (mb_vTournament == null)
            {
                GUIFactory.Instance.AllocGUI<GUITournament>("GUITournament", ref mb_vTournament);
            }
            return mb_vTournament;
        }
    }

    /// <summary>
    /// Reads the panel's mb_bVisibled field; an unallocated panel counts as not visible.
    /// </summary>
    public bool GUIVisible(GUITournamentManager.GUIType eType)
    {
        switch (eType)
        {
            case GUITournamentManager.GUIType.TOURNAMENT:
                if (mb_vTournament != null && mb_vTournament.mb_bVisibled)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    public void ShowTournament()
    {
        Tournament.Show();
    }

    public void Refresh()
    {
        if (null != mb_vTournament)
        {
            if (mb_vTournament.IsVisibled)
            {
                mb_vTournament.Refresh();
            }
        }
    }

    public void Hide()
    {
        if (null != mb_vTournament)
        {
            mb_vTournament.Hide();
        }
    }

    public void Destroy()
    {
        // The field is passed by reference so the factory can change what it holds; Tournament
        // allocates a new panel whenever the field is null.
        GUIFactory.Instance.DestroyGUI<GUITournament>(ref mb_vTournament);

    }
}
