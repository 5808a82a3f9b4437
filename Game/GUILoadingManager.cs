/*
 * Keeps one loading screen and exposes show, hide, progress and teardown for it through
 * GUIFactory. Hide keeps the instance for later reuse, while Destroy releases it and clears the
 * field.
 */
using UnityEngine;

public class GUILoadingManager
{
    private static GUILoadingManager mb_skInstance = new GUILoadingManager();
    public static GUILoadingManager Instance
    {
        get
        {
            return mb_skInstance;
        }
    }

    public GUILoadingScene mb_vLoading;

    public void Show()
    {
        // "GUILoading" is both the pool key and a name that _initGrid maps to the center anchor.
        GUIFactory.Instance.AllocGUI<GUILoadingScene>("GUILoading", ref mb_vLoading);
        if (mb_vLoading != null)
        {
            mb_vLoading.Show();
        }
    }

    public void Hide()
    {
        if (null != mb_vLoading)
        {
            mb_vLoading.Hide();
        }
    }

    public bool IsVisible()
    {
        if ((null != mb_vLoading) && (mb_vLoading.IsVisibled))
        {
            return true;
        }
        return false;
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI<GUILoadingScene>(ref mb_vLoading);
    }

    public int Progress
    {
        // Write-only. Show must have allocated the screen first, because the field is used
        // directly.
        set { mb_vLoading.Progress = value; }
    }
}
