/*
 * Holds a lazily allocated GUIExistingGame panel and a flag marking that an existing game is being
 * processed. Show and ResumeExistingGame both clear the flag, and ResumeExistingGame then passes
 * control to the main bottom bar.
 */
using UnityEngine;

public class GUIExistingGameManager
{
    private static GUIExistingGameManager mb_skInstance = new GUIExistingGameManager();
    public static GUIExistingGameManager Instance { get { return mb_skInstance; } }

    private bool mb_bExistingGameProcessing = false;

    private GUIExistingGame mb_vExistingGame;
    public GUIExistingGame ExistingGame
    {
        get
        {
            if (mb_vExistingGame == null)
            {
                GUIFactory.Instance.AllocGUI<GUIExistingGame>("GUIExistingGame", ref mb_vExistingGame);
            }
            return mb_vExistingGame;
        }
    }

    public bool ExistingGameProcessing
    {
        set { mb_bExistingGameProcessing = value;}
        get { return mb_bExistingGameProcessing;}
    }

    public void ResumeExistingGame()
    {
        ExistingGameProcessing = false;
        GUITopBottomManager.Instance.MainBottom.OnClickExistingGameBtn();
    }

    public void Show()
    {
        ExistingGameProcessing = false;
        ExistingGame.Show();
    }

    /// <summary>
    /// Hide and Refresh read the field directly, so neither creates the panel, and Refresh only
    /// acts on a panel that is visible.
    /// </summary>
    public void Hide()
    {
        if (null != mb_vExistingGame)
        {
            mb_vExistingGame.Hide();
        }
    }

    public void Destroy()
    {
        // The panel is released through the factory instead of just being hidden.
        GUIFactory.Instance.DestroyGUI<GUIExistingGame>(ref mb_vExistingGame);
    }

    public void Refresh()
    {
        if(mb_vExistingGame != null && mb_vExistingGame.IsVisibled)
        {
            mb_vExistingGame.Refresh();
        }
    }

    public enum GUIType
    {
        NONE = 0,
        ExistingGame = 1,
    }
}
