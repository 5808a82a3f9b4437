/*
 * Shows the login screen through GUIFactory and, after a successful login, stores the credentials
 * in UserInfo. Hide destroys the screen rather than hiding it, so each Show allocates a fresh
 * instance and calls Init on it.
 */
using UnityEngine;

public class GUILoginManager
{
    private static GUILoginManager mb_skInstance = new GUILoginManager();
    public static GUILoginManager Instance
    {
        get
        {
            return mb_skInstance;
        }
    }
    
    GUILoginScene mb_vLogin = null;

    public void Show()
    {
        GUIFactory.Instance.AllocGUI<GUILoginScene>("GUILogin", ref mb_vLogin);
        if (mb_vLogin != null)
        {
            mb_vLogin.Init();
            mb_vLogin.Show();
        }
    }

    public void Hide()
    {
        GUIFactory.Instance.DestroyGUI<GUILoginScene>(ref mb_vLogin);
    }

    public void Refresh()
    {
        // Uses the screen directly, so it needs a prior Show.
        mb_vLogin.Refresh();
    }

    public GUILoginScene Login
    {
        get { return mb_vLogin; }
    }

    public void LoginSuccess()
    {
        // Reads the username and password inputs from the live screen, so it must run before Hide
        // destroys that screen.
        SaveUserInfo(mb_vLogin.mb_vUsername.value, mb_vLogin.mb_vPassword.value);
    }

    public void ThirdPartyLoginSuccess(string vAccount)
    {
        // Stores a fixed string as the password next to the third-party account.
        SaveUserInfo(vAccount, "thirdpartyquick");
    }

    public void ShowLoginFailTips()
    {
        // The text is a localization key passed to LangLocalize.Get, and the dialog uses the tip
        // style.
        string txt = LangLocalize.Get("服务器正在维护，请选择其他服务器或稍后重试！");
        GUICommonManager.Instance.ShowGameDialog(txt, GUIHelper.GameDialogType.GDT_TIP);
    }

    void SaveUserInfo(string vUsername, string vPassword)
    {
        UserInfo.Instance.UserName = vUsername;
        UserInfo.Instance.Password = vPassword;
        UserInfo.Instance.SaveInfo();
    }
}
