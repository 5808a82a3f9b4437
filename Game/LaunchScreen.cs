/*
 * Immediate-mode GUI loading screen. Its progress value rises a fixed step every physics tick
 * until it reaches 1. OnGUI draws a cover-scaled background, an optional tip line and a modal
 * dialog. The dialog's two invisible buttons sit over the dialog texture. The buttons either quit
 * the application or tell Updater to continue and check the remote version again. Showing a dialog
 * pauses the progress, and closing it resumes the progress. Sizes scale from a 720 by 1281
 * reference layout.
 */
using UnityEngine;
using System.Collections.Generic;


public class LaunchScreen : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Reference layout size; Adapter divides the screen size by these to get the UI scales.
    /// </summary>
    private const int mb_iConfigWidth = 720;
    private const int mb_iConfigHeight = 1281;
    /// <summary>
    /// Native size of the background art, used only for the cover scaling in OnGUI.
    /// </summary>
    private const int mb_iBgWidth = 961;
    private const int mb_iBgHeight = 1281;
    private const float mb_fProgressBgEndSize = 128.0f;
    private const float mb_fProgressBgCenterSize = 64.0f;
    private const float mb_fProgressCenterSize = 64.0f;
    private const float mb_fProgressEndSize = 64.0f;
    private const float mb_fProgressOffset = 10.0f;
    private const float mb_fButtonWidth = 120.0f;
    private const float mb_fButtonHeight = 60.0f;
    private const float mb_fDialogWidth = 512.0f;
    private const float mb_fDialogHeight = 512.0f;
    private const float mb_fCenterRatio = 0.4f;
    private const float mb_fLeftRatio = 0.3f;
    private const float mb_fHeightRatio = 0.8f;
    private const float mb_fRightRatio = 0.7f;

    #endregion


    #region Private Variables

    private static LaunchScreen instance;
    /// <summary>
    /// Static, so textures loaded by one instance are reused by later instances without another
    /// Resources.Load.
    /// </summary>
    private static Texture2D mb_vBackground = null;
    private static Texture2D mb_vProgressBar1 = null;
    private static Texture2D mb_vProgressBar2 = null;
    private static Texture2D mb_vProgressBar3 = null;
    private static Texture2D mb_vProgressBg1 = null;
    private static Texture2D mb_vProgressBg2 = null;
    private static Texture2D mb_vProgressBg3 = null;
    private static Texture2D mb_vDialog = null;
    private static List<Texture2D> mb_vAnimation = null;
    private float mb_fMaxScale;
    private float mb_fMinScale;
    private float mb_fThreshold1;
    private float mb_fThreshold2;
    private float mb_fProgress;
    private string mb_vChanelID = string.Empty;
    private string mb_vShowTip;
    private bool mb_bNeedShowReinstallBtn;
    private string mb_vTip2;
    private static Rect mb_vRect = new Rect();
    private static GUIStyle mb_vTextStyle = new GUIStyle();
    private string mb_vDialogContent;
    private bool mb_bSpecialShowTip;
    private static int mb_iFrameCount = 0;
    /// <summary>
    /// Amount added each FixedUpdate; at 0.0016 the bar goes from 0 to 1 in 625 fixed steps.
    /// </summary>
    private float mb_fIncrement = 0.0016f;
    private bool mb_bAutoIncrement = true;
    private bool mb_bUpdate;
    private bool mb_bShowDialog;
    private bool mv_BgNeedAlwaysPaint;

    #endregion


    #region Properties

    static public LaunchScreen Instance
    {
        get
        {
            if (null == instance)
            {
                instance = GameObject.FindObjectOfType(typeof(LaunchScreen)) as LaunchScreen;
            }
            return instance;
        }
    }

    #endregion


    #region Public Methods

    public void SetSpecialShowTip()
    {
        mb_bSpecialShowTip = true;
    }

    public void SetDialog(string value)
    {
        mb_vDialogContent = value;
        ShowDialog = true;
    }

    public void SetShowTip(string value)
    {
        mb_vShowTip = value;
    }

    public void SetChanelIDForTip(int iID)
    {
        // Ids of zero or below are ignored, so the reinstall dialog stays off; once set, nothing
        // here turns it off again.
        if (iID > 0)
        {
            mb_bNeedShowReinstallBtn = true;

            mb_vChanelID = iID.ToString();
        }
    }

    public void SetTip2(string value)
    {
        mb_vTip2 = value;
    }

    public void SetIncrement(float value)
    {
        mb_fIncrement = value;
    }

    public bool IsFinish()
    {
        // Exact equality works because FixedUpdate clamps to exactly 1.0 and the Progress setter
        // caps at 0.999, so only auto-increment can finish the screen.
        return 1.0f == mb_fProgress;
    }

    #endregion


    #region Unity Draw Methods live

    private void FixedUpdate()
    {
        if (!mb_bAutoIncrement)
        { return; }

        // The overshoot clamp keeps the value at exactly 1.0, which IsFinish depends on.
        if (mb_fProgress <= 1.0f)
        {
            mb_fProgress += mb_fIncrement;
            if (mb_fProgress > 1.0f)
            {
                mb_fProgress = 1.0f;
            }
        }
    }

    public float Progress
    {
        set
        {
            // Any externally set value of 1 or more becomes 0.999, so outside code can move the
            // bar but cannot complete it.
            mb_fProgress = value >= 1.0f ? 0.999f : value;
        }
    }

    public bool AutoIncrement
    {
        set
        {
            mb_bAutoIncrement = value;
        }
    }

    /// <summary>
    /// Turns on update mode as well as the dialog; DrawButton reads mb_bUpdate to choose the label
    /// and to set Updater.BeCommit on confirm.
    /// </summary>
    public bool ShowUpdate
    {
        set
        {
            mb_bShowDialog = value;
            mb_bUpdate = value;
            mb_bAutoIncrement = !value;
        }
    }

    public bool ShowDialog
    {
        // Unlike ShowUpdate this leaves mb_bUpdate unchanged, so a pending update dialog keeps its
        // update label.
        set
        {
            mb_bShowDialog = value;
            mb_bAutoIncrement = !value;
        }
    }

    private void OnGUI()
    {
        if (!LoadResource())
        { return; }

        // One-way latch: once a tip or dialog has appeared, the background keeps being painted
        // after they are cleared.
        if (mb_vShowTip != null || mb_bShowDialog)
        {
            mv_BgNeedAlwaysPaint = true;
        }

        if (mv_BgNeedAlwaysPaint)
        {
            // Uses the larger scale so the art covers the screen and is cropped. For example, on
            // 1080x1920 the scales are 1.124 and 1.499. It is drawn 1441x1920 at x = -180.5.
            float fWidthScale = Screen.width / (float)mb_iBgWidth;
            float fHeightScale = Screen.height / (float)mb_iBgHeight;
            float fMaxScale = Mathf.Max(fWidthScale, fHeightScale);
            mb_vRect.x = Screen.width / 2 - mb_iBgWidth * fMaxScale / 2.0f;
            mb_vRect.y = Screen.height / 2 - mb_iBgHeight * fMaxScale / 2.0f;
            mb_vRect.width = mb_iBgWidth * fMaxScale;
            mb_vRect.height = mb_iBgHeight * fMaxScale;
            GUI.DrawTexture(mb_vRect, mb_vBackground);
        }

        if (mb_vShowTip != null)
        {
            // The reinstall dialog replaces everything else, and the early return also skips the
            // normal dialog.
            if (mb_bNeedShowReinstallBtn && mb_vChanelID != string.Empty)
            {
                DrawReinstallButton();
                return;
            }
            else
            {
                if (mb_bSpecialShowTip)
                {
                    // Both branches use the same font size and differ only in text colour.
                    mb_vTextStyle.fontSize = Mathf.RoundToInt(30 * mb_fMinScale);
                    mb_vTextStyle.normal.textColor = Color.red;
                }
                else
                {
                    mb_vTextStyle.fontSize = Mathf.RoundToInt(30 * mb_fMinScale);
                    mb_vTextStyle.normal.textColor = Color.white;
                }

                // Placed by screen fractions rather than the reference layout; the width reuses
                // mb_fHeightRatio, 0.8 of the screen.
                mb_vRect.x = Screen.width * 0.17f;
                mb_vRect.y = Screen.height * 0.76f;
                mb_vRect.width = Screen.width * mb_fHeightRatio;
                mb_vRect.height = Screen.height * 0.05f;

                GUI.Label(mb_vRect, mb_vShowTip, mb_vTextStyle);
            }
        }

        if (mb_bShowDialog)
        {
            DrawButton();
        }
    }

    /// <summary>
    /// Draws the forced-reinstall dialog. The left button quits. The right button opens the
    /// download page built from the channel id, then quits. Buttons use GUIStyle.none, so they are
    /// invisible hit areas over the dialog art.
    /// </summary>
    private void DrawReinstallButton()
    {
        mb_vRect.x = (Screen.width - mb_fDialogWidth * mb_fMinScale) * 0.5f;
        mb_vRect.y = (Screen.height - mb_fDialogHeight * mb_fMinScale) * 0.5f;
        mb_vRect.width = mb_fDialogWidth * mb_fMinScale;
        mb_vRect.height = mb_fDialogHeight * mb_fMinScale;
        GUI.DrawTexture(mb_vRect, mb_vDialog);

        // At scale 1 the left button spans from W/2-156 to W/2-36, and the right one starts at
        // W/2+32, where W is the screen width.
        mb_vRect.x = (Screen.width - 312.0f * mb_fMinScale) * 0.5f;
        mb_vRect.y = Screen.height * 0.5f + mb_fDialogHeight * mb_fMinScale * 0.17f;
        mb_vRect.width = mb_fButtonWidth * mb_fMinScale;
        mb_vRect.height = mb_fButtonHeight * mb_fMinScale;
        if (GUI.Button(mb_vRect, string.Empty, GUIStyle.none))
        {
            //关闭客户端
            Application.Quit();
        }

        mb_vRect.x = Screen.width * 0.5f + 20.0f * mb_fMinScale + 12f;
        mb_vRect.y = Screen.height * 0.5f + mb_fDialogHeight * mb_fMinScale * 0.17f;
        mb_vRect.width = mb_fButtonWidth * mb_fMinScale;
        mb_vRect.height = mb_fButtonHeight * mb_fMinScale;
        if (GUI.Button(mb_vRect, string.Empty, GUIStyle.none))
        {
            //打开Channel绑定的下载链接
            Application.OpenURL("http://update.cn.nordarel.cn/update/" + mb_vChanelID + "/");

            //关闭客户端
            Application.Quit();
        }
        
        //提示文字
        mb_vTextStyle.fontSize = Mathf.RoundToInt(26 * mb_fMinScale);
        mb_vRect.x = Screen.width * 0.5f - mb_fDialogWidth * mb_fMinScale * 0.38f;
        mb_vRect.y = Screen.height * 0.5f - mb_fDialogHeight * mb_fMinScale * 0.125f;
        mb_vRect.width = mb_fDialogWidth * mb_fMinScale * 0.75f;
        mb_vRect.height = mb_fDialogHeight * mb_fMinScale * 0.2f;
        GUI.Label(mb_vRect, "Versi telah di update, silakan klik Ok untuk download ulang!", mb_vTextStyle);
    }

    /// <summary>
    /// Draws the standard dialog. The left button quits. The right button commits a pending update
    /// if one exists, asks Updater to check the remote version again, hides the dialog and resumes
    /// auto-increment.
    /// </summary>
    private void DrawButton()
    {
        mb_vRect.x = (Screen.width - mb_fDialogWidth * mb_fMinScale) * 0.5f;
        mb_vRect.y = (Screen.height - mb_fDialogHeight * mb_fMinScale) * 0.5f;
        mb_vRect.width = mb_fDialogWidth * mb_fMinScale;
        mb_vRect.height = mb_fDialogHeight * mb_fMinScale;
        GUI.DrawTexture(mb_vRect, mb_vDialog);

        mb_vRect.x = (Screen.width - 312.0f * mb_fMinScale) * 0.5f;
        mb_vRect.y = Screen.height * 0.5f + mb_fDialogHeight * mb_fMinScale * 0.17f;
        mb_vRect.width = mb_fButtonWidth * mb_fMinScale;
        mb_vRect.height = mb_fButtonHeight * mb_fMinScale;
        if (GUI.Button(mb_vRect, string.Empty, GUIStyle.none))
        {
            Application.Quit();
        }

        mb_vRect.x = Screen.width * 0.5f + 20.0f * mb_fMinScale + 12f;
        mb_vRect.y = Screen.height * 0.5f + mb_fDialogHeight * mb_fMinScale * 0.17f;
        mb_vRect.width = mb_fButtonWidth * mb_fMinScale;
        mb_vRect.height = mb_fButtonHeight * mb_fMinScale;
        if (GUI.Button(mb_vRect, string.Empty, GUIStyle.none))
        {
            if (mb_bUpdate)
            {
                Updater.Instance.BeCommit = true;
                // Clearing the flag here makes the label switch from the update tip to the dialog
                // content if the dialog is shown again.
                mb_bUpdate = false;
            }

            Updater.Instance.CheckRemoteVersionAgain = true;

            mb_bShowDialog = false;
            mb_bAutoIncrement = true;
        }
        mb_vTextStyle.fontSize = Mathf.RoundToInt(26 * mb_fMinScale);
        mb_vRect.x = Screen.width * 0.5f - mb_fDialogWidth * mb_fMinScale * 0.38f;
        mb_vRect.y = Screen.height * 0.5f - mb_fDialogHeight * mb_fMinScale * 0.125f;
        mb_vRect.width = mb_fDialogWidth * mb_fMinScale * 0.75f;
        mb_vRect.height = mb_fDialogHeight * mb_fMinScale * 0.2f;
        // mb_bUpdate is read after the button handling, so on the frame of a confirm click the
        // plain dialog text is drawn.
        if (mb_bUpdate)
        {
            GUI.Label(mb_vRect, ProgressController.Instance.UpdateTip, mb_vTextStyle); 
        }
        else
        {
            GUI.Label(mb_vRect, mb_vDialogContent, mb_vTextStyle);
        }
    }

    #endregion


    #region Common Methods

    /// <summary>
    /// mb_fMinScale fits elements within both screen dimensions. For example, 1080x1920 gives 1.5
    /// and 1.499, so the min is 1.499. Threshold1 divides the scaled 64-unit centre piece by a
    /// width of 0.4W + 236*min. Threshold2 is that width minus 118*min, over the same width.
    /// </summary>
    private void Adapter()
    {
        float fWidthScale = Screen.width / (float)mb_iConfigWidth;
        float fHeightScale = Screen.height / (float)mb_iConfigHeight;
        mb_fMaxScale = Mathf.Max(fWidthScale, fHeightScale);
        mb_fMinScale = Mathf.Min(fWidthScale, fHeightScale);

        float fActualWidth = Screen.width * mb_fCenterRatio + (118.0f * mb_fMinScale * 2);
        mb_fThreshold1 = mb_fProgressCenterSize * mb_fMinScale / fActualWidth;
        mb_fThreshold2 = (fActualWidth - 118.0f * mb_fMinScale) / fActualWidth;
    }

    bool LoadResource()
    {
        // A min scale of zero marks the scales as not yet computed.
        if (0.0f == mb_fMinScale)
        {
            // Adapter runs once per instance, so the scales reflect the screen size at its first
            // draw.
            Adapter();
        }

        if (null == mb_vBackground)
        {
            // Loaded from Resources by path; if the asset is missing the field stays null and the
            // load is retried on every draw.
            mb_vBackground = Resources.Load("Texture/BgLoading") as Texture2D;
        }

        if (null == mb_vDialog)
        {
            mb_vDialog = Resources.Load("Texture/UI_更新提示") as Texture2D;
        }

        // Only the background gates drawing; a missing dialog texture does not stop OnGUI.
        return null != mb_vBackground;
    }

    #endregion
}
