/*
 * Runs a two-tab window that switches between a battle report panel and a mail panel.
 * mb_vActivityType keeps the current tab across Show calls, starting at Report, so reopening shows
 * the last tab chosen. Refresh shows one panel and hides the other, checks the matching tab, and
 * sets the mail red-dot from the mail asset's Sign.
 */
using UnityEngine;
using Protocol;

public class GUIActivityLog : GUIBase
{
    /// <summary>
    /// GUI页面
    /// </summary>
    public enum GUIType
    {
        NONE,
        Report,
        Mail
    };
    

    private GUIType mb_vActivityType = GUIType.Report;
    public GUIActivityReportPanel mb_vReportPanel;
    public GUIActivityMailPanel mb_vMailPanel;

    public GUITab mb_vTabReport;
    public GUITab mb_vTabMail;

    public GameObject mb_vMailFlag;


    public override void Show()
    {
        base.Show();
        Refresh(mb_vActivityType);
    }
    public void OnClickClose()
    {
        ToolKitBaseAudioManager.Instance.Play(
           ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
           GameControllerHelper.AUDIO_CLICK1,
           1f);
        Hide();
    }
    public void RefreshSign()
    {
        mb_vMailFlag.SetActive(ControlCenter.Instance.mb_vPlayer.mb_vMailAsset.Sign);
    }

    public void Refresh(GUIType vGUIType)
    {
        this.RefreshSign();
        switch (vGUIType)
        {
            case GUIType.Report:
                mb_vReportPanel.Show();
                mb_vMailPanel.Hide();
                mb_vTabReport.SetChecked(true);
                mb_vTabMail.SetChecked(false);
                break;
            case GUIType.Mail:
                mb_vReportPanel.Hide();
                mb_vMailPanel.Show();
                mb_vTabReport.SetChecked(false);
                mb_vTabMail.SetChecked(true);
                break;
            // NONE only logs an error and leaves the panels and tabs as they were.
            case GUIType.NONE:
                ToolKitBaseDebugManager.LogError("GUIType in None.");
                break;
        }
    }

    public void OnClickReport()
    {       
        // Clicking the tab that is already current plays no sound and does no refresh.
        if (this.mb_vActivityType != GUIType.Report)
        {
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                GameControllerHelper.AUDIO_MAIN_TAB_CHANGE,
                1f);
            this.mb_vActivityType           = GUIType.Report;
            this.Refresh(this.mb_vActivityType);
        }
    }

    public void OnClickMail()
    {
        if (this.mb_vActivityType != GUIType.Mail)
        {
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                GameControllerHelper.AUDIO_MAIN_TAB_CHANGE,
                1f);
            this.mb_vActivityType           = GUIType.Mail;
            this.Refresh(this.mb_vActivityType);

            // This runs after Refresh, which has already drawn the red-dot from the old state. So
            // the main city dot and this window's dot are refreshed again below, after the
            // timestamp is cleared.
            ControlCenter.Instance.mb_vPlayer.mb_vMailAsset.CleanMailTimeStamp();

            //刷新Main页面小红点
            GUIMainCityManager.Instance.MainCenter.RefreshSign();

            //刷新本页面小红点
            RefreshSign();
        }
    }
}
