using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MiscUtil.Conversion;
using MiscUtil.IO;
using LuaInterface;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Code that no screen starts, run through its own API in the boot scene of BattleBoot.
/// Quick register and bind against the auth stand-in; the Google Play bridge against the
/// store stand-in; the Lua hot-fix and the LuaInterface samples.
/// </summary>
[Collection("GameRules")]
public class AccountStoreAndLuaTests : IDisposable
{
    private readonly GameServerHost mb_vHost;

    private static bool s_bDevice;

    public AccountStoreAndLuaTests()
    {
        BattleBoot.Build();
        if (!s_bDevice)
        {
            // The phone as the host program gives it: its MAC address, then the store behind Pay.
            s_bDevice = true;
            Host.Device.Install();
            GooglePlayStore.Install();
        }
        mb_vHost = new GameServerHost();
        mb_vHost.mb_bVerbose = false;
        mb_vHost.mb_sAccountsFile = Path.Combine(Path.GetDirectoryName(BattleBoot.DataDir), "stubs", "GameServer", "accounts.txt");
        mb_vHost.mb_sUpdateDir = Path.Combine(BattleBoot.DataDir, "update");
        mb_vHost.Start(GameServerPorts.Free());
    }

    public void Dispose()
    {
        NetworkManager.Instance.ExitGame();
        mb_vHost.Stop();
    }

    /// <summary>The auth session, as the login screen leaves it, sends one queued request type.</summary>
    private ToolKitNWAuthServerSession Auth(AuthMessageType eType)
    {
        NetworkManager.Instance.ExitGame();
        ToolKitNWAuthServerSession vAuth = NetworkManager.Instance.mb_vAuthServerSession;
        vAuth.mb_vAuthServerIP = "127.0.0.1";
        vAuth.mb_iAuthServerPort = mb_vHost.mb_vPorts.mb_iAuth;
        vAuth.SetSendMessageType(eType);
        vAuth.ConnectToServer();
        return vAuth;
    }

    private static string DialogText()
    {
        GUIDialog vDialog = GUICommonManager.Instance.Dialog;
        return vDialog.gameObject.activeInHierarchy ? vDialog.mb_vBody.text : null;
    }

    /// <summary>A device's quick register makes a guest; binding it gives it the chosen name and goes on to the game server.</summary>
    [OwnProcessFact]
    public void QuickRegisterMakesAGuestAndBindNamesIt()
    {
        QuickRegisterFeature vFeature = mb_vHost.Feature<QuickRegisterFeature>();
        Auth(AuthMessageType.MSG_C2A_QUICKREGISTER);
        ServerPlayer vGuest = null;
        Assert.True(BattleBoot.RunReal(() => { lock (mb_vHost.Lock) return (vGuest = vFeature.FindGuest(SystemInfo.deviceUniqueIdentifier)) != null; }, 10f));
        Assert.StartsWith(QuickRegisterFeature.GUEST_PREFIX, vGuest.mb_sUserName);
        Assert.Equal((int)GameControllerHelper.PlayerState.PS_NEW, vGuest.mb_iPlayerState);

        // The guest, remembered as the login screen remembers an account, is bound to a name.
        GUILoginManager.Instance.Login.mb_bIsDefaultPassword = true;
        UserInfo.Instance.UserName = vGuest.mb_sUserName;
        UserInfo.Instance.Password = vGuest.mb_sPasswordMD5;
        ToolKitNWAuthServerSession vAuth = NetworkManager.Instance.mb_vAuthServerSession;
        vAuth.mb_vUserName = "bound13";
        vAuth.mb_vUserPassword = "secret13";
        vAuth.mb_vServerInfo.IP = "127.0.0.1";
        vAuth.mb_vServerInfo.Port = (uint)mb_vHost.mb_vPorts.mb_iGame;
        Auth(AuthMessageType.MSG_C2A_BINDACCOUNT);
        // The reply's session key logs the same player in at the game server.
        Assert.True(BattleBoot.RunReal(() => NetworkManager.Instance.mb_vGameServerSession.mb_uiUserID == vGuest.mb_uiUID, 10f));
        lock (mb_vHost.Lock)
        {
            Assert.Same(vGuest, mb_vHost.Players.FindByName("bound13"));
            Assert.False(vFeature.IsGuest(vGuest));
            Assert.Equal(MD5Algorithm.Encrypt("secret13"), vGuest.mb_sPasswordMD5);
        }
    }

    /// <summary>Bind refusals: binding an account that is no guest, or with a wrong password, shows the client's lines.</summary>
    [OwnProcessFact]
    public void BindRefusalsShowTheirDialogs()
    {
        GUILoginManager.Instance.Login.mb_bIsDefaultPassword = true;
        UserInfo.Instance.UserName = "tester1";
        UserInfo.Instance.Password = MD5Algorithm.Encrypt("password1");
        NetworkManager.Instance.mb_vAuthServerSession.mb_vUserName = "taken13";
        NetworkManager.Instance.mb_vAuthServerSession.mb_vUserPassword = "secret13";
        Auth(AuthMessageType.MSG_C2A_BINDACCOUNT);
        Assert.True(BattleBoot.RunReal(() => DialogText() == "用户不是游客，不能绑定！", 10f));
        GUICommonManager.Instance.Dialog.Hide();

        UserInfo.Instance.Password = MD5Algorithm.Encrypt("not-the-password");
        Auth(AuthMessageType.MSG_C2A_BINDACCOUNT);
        Assert.True(BattleBoot.RunReal(() => DialogText() == "用户密码错误，请重新输入！", 10f));
        GUICommonManager.Instance.Dialog.Hide();
        lock (mb_vHost.Lock)
        {
            Assert.Null(mb_vHost.Players.FindByName("taken13"));
        }
    }

    /// <summary>A Google product row: the shipped one if there is one, else one for this test.</summary>
    private static ConfigShopDiamond.DataEntry GoogleProduct()
    {
        Hashtable vTable = ToolKitBaseDBManager.Instance.ConfigInfoShopDiamond.mb_vDataEntryTable;
        foreach (ConfigShopDiamond.DataEntry vEntry in vTable.Values)
        {
            if (vEntry.mb_iChannelID == (int)GameControllerHelper.RechargeChannelID.RCID_GOOGLE && vEntry.mb_vProductID.Length > 0)
                return vEntry;
        }
        ConfigShopDiamond.DataEntry vAdded = new ConfigShopDiamond.DataEntry { mb_iID = 91301, mb_iChannelID = (int)GameControllerHelper.RechargeChannelID.RCID_GOOGLE, mb_iIndex = 1, mb_vProductID = "diamond.test13", mb_vBuyPrice = 99, mb_iRecharge = 60 };
        vTable[vAdded.mb_iID] = vAdded;
        return vAdded;
    }

    /// <summary>PaySDK reaches the store through the Android bridge; the store answers unpaid and nothing goes to the game server.
    /// Only after the test sets the store paid does MSG_C2S_SDK_RECHARGE carry the purchase.</summary>
    [OwnProcessFact]
    public void GooglePlayPayIsAnsweredUnpaid()
    {
        // In arena 1, as the sync leaves a player, so the shop's chest rows have their prices.
        BattleBoot.NewPlayer(10013, 7).mb_vBattleAsset.mb_iArenaLevel = 1;
        ConfigShopDiamond.DataEntry vProduct = GoogleProduct();
        GUIShopManager.Instance.vCurPayChannelID = GameControllerHelper.RechargeChannelID.RCID_GOOGLE;
        // The bridge sits on the pooled shop screen, open as the diamond pack is bought.
        GUIShopManager.Instance.Show();
        AndrGooglePlay vBridge = GUIShopManager.Instance.AndrGooglePlay;

        // A listener stands for the game server: the session is connected and has its user id.
        TcpListener vListener = new TcpListener(IPAddress.Loopback, 0);
        vListener.Start();
        ToolKitNWGameServerSession vGame = NetworkManager.Instance.mb_vGameServerSession;
        vGame.ConnectToServer("127.0.0.1", ((IPEndPoint)vListener.LocalEndpoint).Port);
        vGame.mb_uiUserID = 10013;
        using (TcpClient vServer = vListener.AcceptTcpClient())
        {
            vListener.Stop();
            NetworkStream vStream = vServer.GetStream();
            Assert.True(BattleBoot.RunReal(() => vGame.mb_bConnected && vServer.Available >= 4, 5f));
            Read(vStream, 4);

            int iAsked = GooglePlayStore.PayRequests.Count;
            Assert.True(vBridge.PaySDK(new MSG_S2C_PreRecharge_PB { ProductId = vProduct.mb_vProductID, CPOrderID = "order-13", Amount = vProduct.mb_vBuyPrice, TransactionID = 1 }));
            Assert.Equal(iAsked + 1, GooglePlayStore.PayRequests.Count);
            Assert.Contains("\"orderId\":\"order-13\"", GooglePlayStore.PayRequests[iAsked]);
            Assert.Contains("\"userId\":\"10013\"", GooglePlayStore.PayRequests[iAsked]);
            Assert.True(BattleBoot.RunReal(() => DialogText() == LangLocalize.Get("充值失败，提示:") + GooglePlayStore.UNPAID_INFO, 5f));
            GUICommonManager.Instance.Dialog.Hide();
            vServer.Client.Poll(100000, SelectMode.SelectRead);
            Assert.Equal(0, vServer.Available);

            GooglePlayStore.SetPaid("token-13", "signature-13");
            Assert.True(vBridge.PaySDK(new MSG_S2C_PreRecharge_PB { ProductId = vProduct.mb_vProductID, CPOrderID = "order-13b", Amount = vProduct.mb_vBuyPrice, TransactionID = 2 }));
            Assert.True(BattleBoot.RunReal(() => vServer.Available > 0, 5f));
            EndianBinaryReader vReader = new EndianBinaryReader(EndianBitConverter.Big, new MemoryStream(Read(vStream, 12)));
            CS_MG_HEAD vHead = new CS_MG_HEAD();
            vHead.CSDecode(vReader);
            Assert.Equal((ushort)GameServerMessageType.MSG_C2S_SDK_RECHARGE, vHead.mb_usMsgType);
            Assert.Equal(10013u, vHead.mb_uiUserID);
            MSG_C2S_SDKRecharge_PB vRecharge = new GamePBSerializer().Deserialize(new MemoryStream(Read(vStream, vHead.mb_usSize - 12)), null, typeof(MSG_C2S_SDKRecharge_PB)) as MSG_C2S_SDKRecharge_PB;
            Assert.Equal("order-13b", vRecharge.CPOrderID);
            Assert.Equal((int)GameControllerHelper.RechargeChannelID.RCID_GOOGLE, vRecharge.ChannelID);
            Assert.Equal(1, vRecharge.ResultCode);
            Assert.Equal(vProduct.mb_vBuyPrice, vRecharge.Amount);
            Assert.Equal(vProduct.mb_vProductID, vRecharge.ProductID);
            Assert.Equal("signature-13", vRecharge.ChannelOrderID);
            Assert.Equal("token-13", vRecharge.PurchaseID);
        }
    }

    private static byte[] Read(NetworkStream vStream, int iCount)
    {
        byte[] b = new byte[iCount];
        int iRead = 0;
        while (iRead < iCount)
        {
            int n = vStream.Read(b, iRead, iCount - iRead);
            if (n <= 0)
                throw new EndOfStreamException();
            iRead += n;
        }
        return b;
    }

    /// <summary>LauncherConstants.LUAFIXSET_FILE (internal to the game).</summary>
    private const string LUAFIXSET_FILE = "luafixsetting.txt";

    /// <summary>The hot-fix files the updater delivers (encrypted) are loaded, a Class.Function line registers it, and it runs.</summary>
    [OwnProcessFact]
    public void LuaFixFunctionIsRegisteredAndCalled()
    {
        string sLuaDir = Path.Combine(Application.persistentDataPath, "Lua");
        Directory.CreateDirectory(sLuaDir);
        File.WriteAllBytes(Path.Combine(sLuaDir, "GUIShopFix.lua"), Encryptor.EncodeBytes(System.Text.Encoding.UTF8.GetBytes("GUIShopFix = {}\nfunction GUIShopFix.Price(n)\n    return n * 2 + 1\nend\nfunction GUIShopFix.Tax(n)\n    return n + 1\nend\n")));
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, LUAFIXSET_FILE), Encryptor.EncodeBytes(System.Text.Encoding.UTF8.GetBytes("GUIShopFix.Price\nnot a line\nGUIShopFix.Tax\r\nGUIShopFix.Missing\n")));
        try
        {
            IEnumerator vLoad = LuaLoader.Instance.Init();
            while (vLoad.MoveNext()) { }
            Assert.True(LuaLoader.Instance.IsDone);
            // LuaFixSetting is internal to the game: its Instance.Init is called as the updater's caller would.
            Type vSetting = typeof(LuaFixMananger).Assembly.GetType("LuaFixSetting");
            object vInstance = vSetting.GetProperty("Instance").GetValue(null);
            vSetting.GetMethod("Init").Invoke(vInstance, null);
            LuaFunction vFunction = LuaFixMananger.Instance.mb_vTable["GUIShopFix.Price"];
            Assert.Equal(43.0, vFunction.Call(21)[0]);
            // a line ended by CR LF, as a settings file written on Windows has
            Assert.Equal(22.0, LuaFixMananger.Instance.mb_vTable["GUIShopFix.Tax"].Call(21)[0]);
            Assert.False(LuaFixMananger.Instance.mb_vTable.ContainsKey("GUIShopFix.Missing"));
        }
        finally
        {
            Directory.Delete(sLuaDir, true);
            File.Delete(Path.Combine(Application.persistentDataPath, LUAFIXSET_FILE));
        }
    }

    /// <summary>The LuaInterface samples as components: a script file runs, a function is called, a coroutine resumes each frame until it ends.</summary>
    [OwnProcessFact]
    public void LuaSamplesRunAsComponents()
    {
        string sMark = Path.Combine(Application.persistentDataPath, "lua-script-ran.txt");
        File.Delete(sMark);
        GameObject vObject = new GameObject("LuaSamples13");
        vObject.SetActive(false);
        ScriptsFromFile vFromFile = vObject.AddComponent<ScriptsFromFile>();
        // The script file the inspector would give it.
        vFromFile.scriptFile = new TextAsset();
        typeof(TextAsset).GetProperty("text").SetValue(vFromFile.scriptFile, "local f = io.open('" + sMark.Replace("\\", "/") + "', 'w')\nf:write('ran')\nf:close()\n");
        vObject.AddComponent<CallLuaFunction>();
        LuaCoroutines vCoroutines = vObject.AddComponent<LuaCoroutines>();
        System.Reflection.FieldInfo vCo = typeof(LuaCoroutines).GetField("co", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        int iErrors = BattleBoot.Errors.Count;
        vObject.SetActive(true);
        PlayerLoop.RunFrame();
        Assert.Equal("ran", File.ReadAllText(sMark));
        Assert.NotNull(vCo.GetValue(vCoroutines));
        // waitSeconds(1) eleven times: the coroutine ends after about 11 seconds of game time.
        Assert.False(BattleBoot.RunUntil(() => vCo.GetValue(vCoroutines) == null, 5f));
        Assert.True(BattleBoot.RunUntil(() => vCo.GetValue(vCoroutines) == null, 10f));
        Assert.DoesNotContain(BattleBoot.Errors.GetRange(iErrors, BattleBoot.Errors.Count - iErrors), e => e.Contains("NLua") || e.Contains("LuaInterface"));
        UnityEngine.Object.Destroy(vObject);
        File.Delete(sMark);
    }
}
