/// <summary>
/// 用来显示顶部消息的管理器
/// </summary>
public class GUINotificationManager
{
    /// <summary>
    /// Created on first access through the Notify property, which allocates it from the GUI factory
    /// under the name "GUINotify"; this manager never releases it.
    /// </summary>
    private GUINotify mb_vNotify;

    private static GUINotificationManager instance = null;
    public static GUINotificationManager Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new GUINotificationManager();
            }
            return instance;
        }
    }

    public GUINotify Notify
    {
        get
        {
            if (mb_vNotify == null)
            {
                GUIFactory.Instance.AllocGUI("GUINotify", ref mb_vNotify);
            }
            return mb_vNotify;
        }
    }

    /// <summary>
    /// True between a start and an end call, so NotifyRunningHintEnd does nothing, and never
    /// touches the panel, when no hint is running.
    /// </summary>
    protected bool mb_bRunning;
    /// <summary>
    /// Localises the key, shows it and turns on the running indicator; a second start just
    /// overwrites the text.
    /// </summary>
    public void NotifyRunningHintStart(string vHint)
    {
        Notify.mb_vRunningHint.text = LangLocalize.Get(vHint);
        Notify.PlayRunning();
        mb_bRunning = true;
    }
    public void NotifyRunningHintEnd()
    {
        if (mb_bRunning)
        {
            Notify.mb_vRunningHint.text = LangLocalize.Get(string.Empty);
            Notify.StopPlayRunning();
            mb_bRunning = false;
        }
    }
}
