/// <summary>
/// Lazily creates the top and bottom main-screen panels through GUIFactory on first property access
/// and drives them as a pair through one shared static instance. Show goes through the properties,
/// so it allocates both panels if needed, then calls Refresh to update those that are visible.
/// Hide, Refresh and GUIVisible read the fields directly, so they never allocate a panel and treat
/// a panel not yet created as hidden. Destroy hands both fields to GUIFactory by reference; the
/// next property read allocates again whenever its field is null.
/// </summary>
public class GUITopBottomManager
{
    private GUIMainTop mb_vMainTop;
    private GUIMainBottom mb_vMainBottom;
    private GUIBase mb_vCurShowedGUI;
    public GUITopBottomManager() { }


    public enum GUIType
    {
        NONE = 0,
        MainTop,
        MainBottom,
        
    }

    private GUITopBottomManager.GUIType mb_vCurGUIType;

    /// <summary>
    /// Built by the static initializer, so Instance is never null; the public constructor still
    /// allows separate instances with their own panels.
    /// </summary>
    static private GUITopBottomManager mb_skInstance = new GUITopBottomManager();
    static public GUITopBottomManager Instance
    {
        get { return mb_skInstance; }
    }


    
    /// <summary>
    /// Allocates only while the field is null, so repeated reads return the same panel until
    /// Destroy changes the field.
    /// </summary>
    public GUIMainTop MainTop
    {
        get 
        {
            if (mb_vMainTop == null)
            {
                GUIFactory.Instance.AllocGUI<GUIMainTop>("GUIMainTop", ref mb_vMainTop);
            }
            return mb_vMainTop; 
        }
    }

    public GUIMainBottom MainBottom
    {
        get 
        { 
            if(mb_vMainBottom == null)
            {
                GUIFactory.Instance.AllocGUI<GUIMainBottom>("GUIMainBottom", ref mb_vMainBottom);
            }
            return mb_vMainBottom;
        }
    }


    /// <summary>
    /// Returns false for NONE and for any panel not yet allocated, without creating it.
    /// </summary>
    public bool GUIVisible(GUITopBottomManager.GUIType eType)
    {
        switch (eType)
        {
            case GUITopBottomManager.GUIType.MainBottom:
                {
                    if (mb_vMainBottom != null && mb_vMainBottom.IsVisibled)
                    {
                        return true; 
                    }
                    break;
                }
            case GUITopBottomManager.GUIType.MainTop:
                {
                    if (mb_vMainTop != null && mb_vMainTop.IsVisibled)
                    {
                        return true; 
                    }
                    break;
                }
        }

        return false;
    }

    public void Show()
    {
        MainTop.Show();
        MainBottom.Show();
        // Refresh comes after both Show calls because it skips panels that are not visible.
        Refresh();
    }

    public void Hide() 
    {
        if (null != mb_vMainTop)
        {
            mb_vMainTop.Hide();
        }

        if (null != mb_vMainBottom)
        {
            mb_vMainBottom.Hide();
        }
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI<GUIMainTop>(ref mb_vMainTop);
        GUIFactory.Instance.DestroyGUI<GUIMainBottom>(ref mb_vMainBottom);
    }

    public void Refresh()
    {
        if (mb_vMainTop != null && mb_vMainTop.IsVisibled)
        {
            mb_vMainTop.Refresh();
        }

        if (mb_vMainBottom != null && mb_vMainBottom.IsVisibled)
        {
            mb_vMainBottom.Refresh();
        }
    }

    /// <summary>
    /// Refreshes the whole top panel only; the bottom panel is not touched.
    /// </summary>
    public void RefreshLevel() 
    {
        if (mb_vMainTop != null && mb_vMainTop.IsVisibled)
        {
            mb_vMainTop.Refresh();
        }
    }

    public void RefreshCash() 
    {
        if (mb_vMainTop != null && mb_vMainTop.IsVisibled)
        {
            mb_vMainTop.Refresh();
        }
    }
}
