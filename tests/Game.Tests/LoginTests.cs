using Xunit;

/// <summary>
/// Log in and register from the login screen through the game's own auth and game sessions, against the
/// server stand-in, as a player does it in the host.
/// </summary>
public class LoginTests
{
    /// <summary>A listed player logs in, the game server's pushes fill PlayerAsset and the main city shows them.</summary>
    [Fact]
    public void ListedPlayerReachesTheMainCityWithTheirAssets()
    {
        GameServerHost vServer = HostRun.StartServer();
        try
        {
            string sOut = HostRun.LoginAndRun(vServer, "tester1", "password1", "show\n");
            Assert.Contains("GUIMainTop|", sOut);
            Assert.Contains("charName  label \"Arjuna\"", sOut);
            Assert.Contains("label  label \"5000\"", sOut);
            Assert.Contains("label  label \"200\"", sOut);
            Assert.DoesNotContain("[Exception]", sOut);
        }
        finally
        {
            vServer.Stop();
        }
    }

    /// <summary>A wrong password and a taken register name get the codes the login screen shows as their errors.</summary>
    [Fact]
    public void WrongPasswordAndTakenNameAreRefused()
    {
        GameServerHost vServer = HostRun.StartServer();
        try
        {
            string sOut = HostRun.LoginAndRun(vServer, "tester1", "wrongpass", "show\n" +
                "click btnTipOK\nclick loginFrame/btnRegister\ntype registerFrame/inputUsername tester2\n" +
                "type registerFrame/inputPassword secret123\ntype registerFrame/inputRePassword secret123\nclick btnSubmit\nwait 8\nshow\n");
            Assert.Contains("Wrong password, please enter it again!", sOut);
            Assert.Contains("This username is already taken!", sOut);
            Assert.DoesNotContain("GUIMainTop|", sOut);
        }
        finally
        {
            vServer.Stop();
        }
    }
}
