/*
 * Runs the account login screen, which has login, registration and forgot-password frames. Init
 * scales the background, fills the login fields from saved user info and shows the version. The
 * click handlers validate input and show a fading tip on failure. On success they copy the
 * credentials into the auth server session, set the message type and connect. Login and
 * registration differ in the message type sent, and a hidden debug button toggles the white-user
 * flag after repeated clicks and reloads the server list.
 */
using System;
using UnityEngine;
using Protocol;
using System.Timers;


public class GUILoginScene : GUIBase
{
    public UIInput mb_vUsername;
    public UIInput mb_vPassword;

    public UIInput mb_vRGUsername; // mb_vRGXXX 指 Register Game Username RegidterGamePassword
    public UIInput mb_vRGPassword;
    public UIInput mb_vRGRePassword;

    public GameObject mb_vLoadingIcon;
    public GameObject mb_vLoginFrame;
    public GameObject mb_vRegisterFrame;
    public GameObject mb_vFullScreenMask;
    public GameObject mb_vForgetPasswordFrame;

    public UILabel mb_vTips;
    public TweenAlpha mb_vTipsAlpha;
    public UILabel mb_vSDKTip;
    public UITexture mb_vBG;
    public UITexture mb_vLogo;
    public UILabel mb_vVersion;
    public UISprite mb_vAgeLimit;

    private System.Timers.Timer mb_tLoginFlagTimer;

    /// <summary>
    /// Static flag read by SetFullScreenMask to decide whether the mask is shown.
    /// </summary>
    public static bool mb_bSDKLogined = false;
    /// <summary>
    /// True after Init fills in the saved password; OnChangePassword clears it once the user edits
    /// the field.
    /// </summary>
    public bool mb_bIsDefaultPassword = false;
    private int mb_iDebugCount = 0;

    private bool mb_bSDK;

    public void Init()
    {
        float fBGWidth = mb_vBG.width;
        float fBGHeight = mb_vBG.height;
        // Multiplies the background's current size each time Init runs, unlike the loading screen,
        // which scales from a size stored once.
        mb_vBG.width = (int)(fBGWidth * GUIFactory.Instance.CoverScreenScale.x);
        mb_vBG.height = (int)(fBGHeight * GUIFactory.Instance.CoverScreenScale.y);

        //年龄限制图标设置
        mb_vAgeLimit.spriteName = LangLocalize.Get("UI_图标_年龄限制");
        
        mb_vLoginFrame.SetActive(true);
        mb_vRegisterFrame.SetActive(false);
        mb_vForgetPasswordFrame.SetActive(false);

        
        mb_vUsername.value = UserInfo.Instance.UserName;
        mb_vPassword.value = UserInfo.Instance.Password;
        mb_bIsDefaultPassword = true;

        mb_vLoginFrame.SetActive(true);

        // A trailing asterisk marks a white user; OnClickDebug adds or strips it when the flag is
        // toggled.
        string sVersion = "v" + GameSetting.Instance.GameVersionObj.VersionString;
        if (UserInfo.Instance.WhiteUser)
        {
            mb_vVersion.text = sVersion + "*";
        }else
        {
            mb_vVersion.text = sVersion;
        }
    }

    public void Refresh()
    {
    }

    public void OnClick()
    {
        // Each failure sets the tip text, restarts the alpha tween from its beginning so the tip
        // fades in again even if it is already shown, and plays the error sound.
        if (mb_vUsername.value == string.Empty)
        {
            mb_vTips.text = LangLocalize.Get("用户名不能为空！");
            mb_vTipsAlpha.ResetToBeginning();
            mb_vTipsAlpha.PlayForward();
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1, null);
            return;
        }

        if (mb_vPassword.value == string.Empty)
        {
            mb_vTips.text = LangLocalize.Get("密码不能为空！");
            mb_vTipsAlpha.ResetToBeginning();
            mb_vTipsAlpha.PlayForward();
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1, null);
            return;
        }

        Debug.LogError("Usernmae = " + mb_vUsername.value);
        // The login is submitted before the click sound plays.
        OnSubmitLogin();
        ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK3, 1.0f, 1, null);
    }

    public void OnClickSubmit()
    {
        // Rules are checked in order: username length, then password length, then password match,
        // so only the first failing rule is shown. Only the minimum of 6 characters is checked
        // here.
        if(mb_vRGUsername.value.Length < 6)
        {
            mb_vTips.text = LangLocalize.Get("用户名长度必须为6-20位！");
            mb_vTipsAlpha.ResetToBeginning();
            mb_vTipsAlpha.PlayForward();
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1, null);
        }
        else if (mb_vRGPassword.value.Length < 6)
        {
            mb_vTips.text = LangLocalize.Get("密码长度必须为6-20位！");
            mb_vTipsAlpha.ResetToBeginning();
            mb_vTipsAlpha.PlayForward();
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1, null);
        }
        else if (mb_vRGPassword.value != mb_vRGRePassword.value)
        {
            mb_vTips.text = LangLocalize.Get("两次输入的密码不相同，请检查！");
            mb_vTipsAlpha.ResetToBeginning();
            mb_vTipsAlpha.PlayForward();
            ToolKitBaseAudioManager.Instance.Play(
                ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f, 1, null);
        }
        else
        {
            // Symbols are stripped and illegal text processed, and the result is written back, so
            // the field shows exactly the name that is sent.
            string vFreeName = NGUIText.StripSymbols(mb_vRGUsername.value);
            GameControllerHelper.ProcessllegalStr(ref vFreeName);
            mb_vRGUsername.value = vFreeName;

            NetworkManager.Instance.mb_vAuthServerSession.mb_vUserName = mb_vRGUsername.value;
            NetworkManager.Instance.mb_vAuthServerSession.mb_vUserPassword = mb_vRGPassword.value;
            
            // Registration uses the same auth session as login; only this message type differs.
            NetworkManager.Instance.mb_vAuthServerSession.SetSendMessageType(AuthMessageType.MSG_C2A_REGISTER);
            NetworkManager.Instance.mb_vAuthServerSession.ConnectToServer();

            ToolKitBaseAudioManager.Instance.Play(
                    ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK3, 1.0f, 1, null);
        }
    }

    public void OnClickRegister()
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);

        mb_vRGPassword.value = string.Empty;
        mb_vRGRePassword.value = string.Empty;
        mb_vRGUsername.value = string.Empty;

        mb_vRegisterFrame.SetActive(true);
        mb_vLoginFrame.SetActive(false);
    }

    public void OnClickBack()
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);

        mb_vRegisterFrame.SetActive(false);
        mb_vLoginFrame.SetActive(true);
    }

    public void OnClickDebug()
    {
        // The post-increment compares the old count: clicks 1 to 11 see 0 to 10 and do nothing,
        // and the 12th sees 11 and toggles. The count is then reset, so the next toggle needs
        // another 12 clicks.
        if (mb_iDebugCount++ > 10)
        {
            UserInfo.Instance.WhiteUser = !UserInfo.Instance.WhiteUser;
            if (UserInfo.Instance.WhiteUser)
            {
                mb_vVersion.text += "*";
            }else
            {
                // Replace removes every asterisk in the version text, not just the trailing one.
                mb_vVersion.text = mb_vVersion.text.Replace("*", string.Empty);
            }
            mb_iDebugCount = 0;
            // Reloads the server list after the white-user flag changes.
            ToolKitNWHelper.Instance.LoadServerList();
        }
    }

    public void IlegalStrFilter()
    {
        string vFreeName = NGUIText.StripSymbols(mb_vUsername.value);
        GameControllerHelper.ProcessllegalStr(ref vFreeName);
        mb_vUsername.value = vFreeName;
    }

    public void OnSubmitLogin()
    {
        // Cleans the username field first, so the cleaned name is what gets copied into the
        // session.
        IlegalStrFilter();
        NetworkManager.Instance.mb_vAuthServerSession.mb_vUserName = mb_vUsername.value;
        NetworkManager.Instance.mb_vAuthServerSession.mb_vUserPassword = mb_vPassword.value;
        // This message type is what marks the connection as a login rather than a registration.
        NetworkManager.Instance.mb_vAuthServerSession.SetSendMessageType(AuthMessageType.MSG_C2A_GETUID);
        NetworkManager.Instance.mb_vAuthServerSession.ConnectToServer();
    }

    public void StartLoadingIcon()
    {
        if( (null != mb_vLoadingIcon)  )
        {
            mb_vLoadingIcon.SetActive(true);
        }
    }

    public void FinishLoadingIcon()
    {
        if ((null != mb_vLoadingIcon))
        {
            mb_vLoadingIcon.SetActive(false);
        }
    }

    public void OnChangePassword()
    {
        mb_bIsDefaultPassword = false;
    }

    /// <summary>
    /// Clears the username for registration and otherwise restores the saved name.
    /// </summary>
    private void ResetInput(bool bRegister)
    {
        if(bRegister)
        {
            mb_vUsername.value = string.Empty;
        }
        else
        {
            mb_vUsername.value = UserInfo.Instance.UserName;
        }

    }

    /// <summary>
    /// Its signature matches the System.Timers elapsed event; the mask stays visible until the SDK
    /// login flag is set.
    /// </summary>
    private void SetFullScreenMask(object source, ElapsedEventArgs e)
    {   
        if(mb_bSDKLogined)
        {
            mb_vFullScreenMask.SetActive(false);
        }
        else
        {
            mb_vFullScreenMask.SetActive(true);
        }
    }

    public void OnClickForgetPassword()
    {
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f, 1, null);
        // Each click flips the forget-password frame between shown and hidden.
        mb_vForgetPasswordFrame.SetActive(!mb_vForgetPasswordFrame.activeSelf);
    }

    private bool CheckThirdPartyLogin()
    {
        return true;
    }
}
