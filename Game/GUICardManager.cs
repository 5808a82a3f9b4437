/// <summary>
/// Keeps the card, card info and card upgrade panels in a static singleton and creates each one
/// through GUIFactory the first time its property is read. ShowGUI and HideGUI pick a panel by
/// GUIType, Show opens the card panel, and Hide and Refresh act only on panels that already exist.
/// </summary>
public class GUICardManager
{
    private GUICard mb_vCard;
    private GUICardInfo mb_vCardInfo;
    private GUICardUpgrade mb_vCardUpgrade;
    private GUIBase mb_vCurShowedGUI;
    private GUICardManager.GUIType mb_vCurGUIType;
    private static GUICardManager mb_skInstance = new GUICardManager();

    public static GUICardManager Instance
    {
        get { return mb_skInstance; }
    }

    public enum GUIType
    {
        NONE = 0,
        Card,
        CardInfo,
        CardUpgrade,
    }

    public GUICard Card
    {
        get
        {
            // AllocGUI runs only while the field is null; CardInfo and CardUpgrade use the same
            // pattern.
            if (null == mb_vCard)
            {
                GUIFactory.Instance.AllocGUI<GUICard>("GUICard", ref mb_vCard);
            }
            return mb_vCard;
        }
    }

    public GUICardInfo CardInfo
    {
        get
        {
            if (null == mb_vCardInfo)
            {
                GUIFactory.Instance.AllocGUI<GUICardInfo>("GUICardInfo", ref mb_vCardInfo);
            }
            return mb_vCardInfo;
        }
    }

    public GUICardUpgrade CardUpgrade
    {
        get
        {
            if (null == mb_vCardUpgrade)
            {
                GUIFactory.Instance.AllocGUI<GUICardUpgrade>("GUICardUpgrade", ref mb_vCardUpgrade);
            }
            return mb_vCardUpgrade;
        }
    }

    /// <summary>
    /// Only CardInfo and CardUpgrade are handled: each is shown, created if needed, then refreshed;
    /// NONE and Card match no case and do nothing.
    /// </summary>
    public void ShowGUI(GUICardManager.GUIType eType)
    {
        switch (eType)
        {
            case GUICardManager.GUIType.CardInfo:
                {
                    CardInfo.Show();
                    CardInfo.Refresh();
                    break;
                }
            case GUICardManager.GUIType.CardUpgrade:
                {
                    CardUpgrade.Show();
                    CardUpgrade.Refresh();
                    break;
                }
        }
    }

    /// <summary>
    /// Only CardInfo is handled, through its property, so hiding it before it was ever shown first
    /// creates it; other types are ignored.
    /// </summary>
    public void HideGUI(GUICardManager.GUIType eType)
    {
        switch (eType)
        {
            case GUICardManager.GUIType.CardInfo:
                {
                    CardInfo.Hide();
                    break;
                }
        }
    }

    /// <summary>
    /// Unlike ShowGUI with CardUpgrade, this shows the upgrade panel without calling Refresh on it.
    /// </summary>
    public void ShowCardUpgrade()
    {
        CardUpgrade.Show();
    }

    public void Show()
    {
        Card.Show();
    }

    /// <summary>
    /// The null checks keep Hide from creating panels that were never opened.
    /// </summary>
    public void Hide()
    {
        if (null != mb_vCard)
        {
            mb_vCard.Hide();
        }
        if (null != mb_vCardInfo)
        {
            mb_vCardInfo.Hide();
        }
        if (null != mb_vCardUpgrade)
        {
            mb_vCardUpgrade.Hide();
        }
    }

    public void Destroy()
    {
        GUIFactory.Instance.DestroyGUI<GUICard>(ref mb_vCard);
        GUIFactory.Instance.DestroyGUI<GUICardInfo>(ref mb_vCardInfo);
        GUIFactory.Instance.DestroyGUI<GUICardUpgrade>(ref mb_vCardUpgrade);
    }

    /// <summary>
    /// Refreshes only panels that exist and are visible; the upgrade panel is not included here.
    /// </summary>
    public void Refresh()
    {
        if (null != mb_vCard && mb_vCard.IsVisibled)
        {
            mb_vCard.Refresh();
        }
        if (null != mb_vCardInfo && mb_vCardInfo.IsVisibled)
        {
            mb_vCardInfo.Refresh();
        }
    }
}
