using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using MiscUtil.Conversion;
using MiscUtil.IO;
using ProtoBuf;
using Protocol;
using Xunit;

/// <summary>
/// The server stand-in (stubs/GameServer) started in-process on free ports, spoken to with the
/// client's own frame heads (TMP_MG_HEAD, CA_MG_HEAD, CS_MG_HEAD), Protocol classes and
/// GamePBSerializer, the way ToolKitNWAuthServerSession and ToolKitNWGameServerSession do.
/// </summary>
public class ServerLoginTests : IDisposable
{
    private readonly GameServerHost mb_vHost;

    public ServerLoginTests()
    {
        mb_vHost = new GameServerHost();
        mb_vHost.mb_bVerbose = false;
        string sRoot = GameServerHost.FindRepoRoot(AppDomain.CurrentDomain.BaseDirectory) ?? GameServerHost.FindRepoRoot(Directory.GetCurrentDirectory());
        mb_vHost.mb_sAccountsFile = Path.Combine(sRoot, "stubs", "GameServer", "accounts.txt");
        mb_vHost.mb_sUpdateDir = Path.Combine(sRoot, "data", "update");
        mb_vHost.Start(GameServerPorts.Free());
    }

    public void Dispose()
    {
        mb_vHost.Stop();
    }

    /// <summary>A client connection: the session head on connect, then framed messages.</summary>
    private class Client : IDisposable
    {
        private readonly TcpClient mb_vTcp;
        private readonly NetworkStream mb_vStream;
        private readonly bool mb_bAuth;
        private readonly GamePBSerializer mb_vSerializer = new GamePBSerializer();
        public uint mb_uiUserID;

        public Client(int iPort, ToolKitNWHelper.NetSessionType eType)
        {
            mb_vTcp = new TcpClient("127.0.0.1", iPort);
            mb_vTcp.ReceiveTimeout = 10000;
            mb_vStream = mb_vTcp.GetStream();
            mb_bAuth = eType == ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_LOGIN;
            MemoryStream vOut = new MemoryStream();
            EndianBinaryWriter vWriter = new EndianBinaryWriter(EndianBitConverter.Big, vOut);
            TMP_MG_HEAD vHead = new TMP_MG_HEAD { mb_usSize = 4, mb_usSesstionType = (ushort)eType };
            vHead.TmpEncode(vWriter);
            vWriter.Flush();
            mb_vStream.Write(vOut.ToArray(), 0, (int)vOut.Length);
        }

        public void Send(ushort usType, IExtensible vBody)
        {
            MemoryStream vBodyStream = new MemoryStream();
            if (vBody != null)
                mb_vSerializer.Serialize(vBodyStream, vBody);
            MemoryStream vOut = new MemoryStream();
            EndianBinaryWriter vWriter = new EndianBinaryWriter(EndianBitConverter.Big, vOut);
            if (mb_bAuth)
                new CA_MG_HEAD { mb_usSize = (ushort)(8 + vBodyStream.Length), mb_usMsgType = usType }.CAEncode(vWriter);
            else
                new CS_MG_HEAD { mb_usSize = (ushort)(12 + vBodyStream.Length), mb_usMsgType = usType, mb_uiUserID = mb_uiUserID }.CSEncode(vWriter);
            vWriter.Flush();
            vBodyStream.WriteTo(vOut);
            mb_vStream.Write(vOut.ToArray(), 0, (int)vOut.Length);
        }

        /// <summary>The next frame: its message id and body.</summary>
        public KeyValuePair<ushort, byte[]> Receive()
        {
            int iHead = mb_bAuth ? 8 : 12;
            EndianBinaryReader vReader = new EndianBinaryReader(EndianBitConverter.Big, new MemoryStream(_read(iHead)));
            ushort usSize;
            ushort usType;
            if (mb_bAuth)
            {
                CA_MG_HEAD vHead = new CA_MG_HEAD();
                vHead.CADecode(vReader);
                usSize = vHead.mb_usSize;
                usType = vHead.mb_usMsgType;
            }
            else
            {
                CS_MG_HEAD vHead = new CS_MG_HEAD();
                vHead.CSDecode(vReader);
                usSize = vHead.mb_usSize;
                usType = vHead.mb_usMsgType;
                Assert.Equal(0u, vHead.mb_uiSeq);
            }
            return new KeyValuePair<ushort, byte[]>(usType, _read(usSize - iHead));
        }

        public T Read<T>(byte[] bBody) where T : class
        {
            return mb_vSerializer.Deserialize(new MemoryStream(bBody), null, typeof(T)) as T;
        }

        /// <summary>Frames until one of the given id; returns its body.</summary>
        public byte[] ReceiveUntil(ushort usType, List<ushort> vSeen = null)
        {
            for (int i = 0; i < 100; ++i)
            {
                KeyValuePair<ushort, byte[]> vFrame = Receive();
                if (vSeen != null)
                    vSeen.Add(vFrame.Key);
                if (vFrame.Key == usType)
                    return vFrame.Value;
            }
            throw new Exception("no message " + usType);
        }

        private byte[] _read(int iCount)
        {
            byte[] b = new byte[iCount];
            int iRead = 0;
            while (iRead < iCount)
            {
                int n = mb_vStream.Read(b, iRead, iCount - iRead);
                if (n <= 0)
                    throw new EndOfStreamException();
                iRead += n;
            }
            return b;
        }

        public void Dispose()
        {
            mb_vTcp.Close();
        }
    }

    private MSG_A2C_Login_PB AuthLogin(string sName, string sPassword)
    {
        using (Client vAuth = new Client(mb_vHost.mb_vPorts.mb_iAuth, ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_LOGIN))
        {
            Assert.Equal((ushort)AuthMessageType.MSG_A2C_LOGIC_START, vAuth.Receive().Key);
            vAuth.Send((ushort)AuthMessageType.MSG_C2A_GETUID, new MSG_C2A_Login_PB { UserName = sName, Version = 1, SessionKey = MD5Algorithm.Encrypt(sPassword) });
            return vAuth.Read<MSG_A2C_Login_PB>(vAuth.ReceiveUntil((ushort)AuthMessageType.MSG_A2C_GETUID));
        }
    }

    private uint Register(string sName, string sPassword)
    {
        using (Client vAuth = new Client(mb_vHost.mb_vPorts.mb_iAuth, ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_LOGIN))
        {
            Assert.Equal((ushort)AuthMessageType.MSG_A2C_LOGIC_START, vAuth.Receive().Key);
            vAuth.Send((ushort)AuthMessageType.MSG_C2A_REGISTER, new MSG_C2A_Register_PB { UserName = sName, Password = sPassword });
            return vAuth.Read<MSG_A2C_Register_PB>(vAuth.ReceiveUntil((ushort)AuthMessageType.MSG_A2C_REGISTER)).ResultCode;
        }
    }

    [Fact]
    public void LogInThenSyncAllFillsTheAssets()
    {
        MSG_A2C_Login_PB vLogin = AuthLogin("tester1", "password1");
        Assert.Equal(0u, vLogin.ResultCode);
        Assert.Equal("127.0.0.1", vLogin.GameServerIP);
        Assert.Equal(mb_vHost.mb_vPorts.mb_iGame, vLogin.GameServerPort);

        using (Client vGame = new Client(vLogin.GameServerPort, ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_GAMESERVER))
        {
            Assert.Equal((ushort)GameServerMessageType.MSG_S2C_LOGIC_START, vGame.Receive().Key);
            vGame.Send((ushort)GameServerMessageType.MSG_C2S_REQ_LOGIN, new MSG_C2S_Login_PB { SessionKey = vLogin.SessionKey });
            MSG_S2C_Login_PB vReply = vGame.Read<MSG_S2C_Login_PB>(vGame.ReceiveUntil((ushort)GameServerMessageType.MSG_S2C_REQ_LOGIN));
            Assert.Equal(0u, vReply.ResultCode);
            Assert.Equal(10001u, vReply.UserID);
            Assert.Equal((int)GameControllerHelper.PlayerState.PS_AFTER_NAME, vReply.PlayerState);
            vGame.mb_uiUserID = vReply.UserID;

            // The client's step echo until SYNCALLINFO_END, keeping the pushes.
            Dictionary<ushort, byte[]> vPushes = new Dictionary<ushort, byte[]>();
            while (true)
            {
                KeyValuePair<ushort, byte[]> vFrame = vGame.Receive();
                if (vFrame.Key == (ushort)GameServerMessageType.MSG_S2C_SYNCALLINFO_END)
                    break;
                if (vFrame.Key == (ushort)GameServerMessageType.MSG_S2C_SYNCALLINFO)
                {
                    int iStep = vGame.Read<MSG_S2C_SyncAllInfo_PB>(vFrame.Value).Step;
                    vGame.Send((ushort)GameServerMessageType.MSG_C2S_SYNCALLINFO, new MSG_C2S_SyncAllInfo_PB { Step = iStep + 1 });
                    continue;
                }
                vPushes[vFrame.Key] = vFrame.Value;
            }

            MSG_S2C_Player_Property_PB vProperty = vGame.Read<MSG_S2C_Player_Property_PB>(vPushes[(ushort)GameServerMessageType.MSG_S2C_PLAYER_PROPERTY]);
            Assert.Equal("Arjuna", vProperty.CharName);
            Assert.Equal(3, vProperty.PlayerLevel);
            MSG_S2C_CashAssetInfo_PB vCash = vGame.Read<MSG_S2C_CashAssetInfo_PB>(vPushes[(ushort)GameServerMessageType.MSG_S2C_CASH_ASSET_INFO]);
            Assert.Contains(vCash.CashList, c => c.CashType == (int)AssetHelper.CurrencyEnum.MONEY && c.Count == 5000);
            Assert.Contains(vCash.CashList, c => c.CashType == (int)AssetHelper.CurrencyEnum.DIAMOND && c.Count == 200);
            MSG_S2C_CardAsset_PB vCards = vGame.Read<MSG_S2C_CardAsset_PB>(vPushes[(ushort)GameServerMessageType.MSG_S2C_CARD_ASSET_INFO]);
            Assert.Equal(8, vCards.CardList.Count);
            Assert.Contains(vCards.CardList, c => c.CardType == 101 && c.CardLevel == 2 && c.CardFragment == 5);
            Assert.Equal(PlayerStore.DECK_COUNT, vCards.BattleDeckList.Count);
            Assert.Equal(8, vCards.BattleDeckList[0].CardTypeList.Count);
            MSG_S2C_ChestAsset_PB vChests = vGame.Read<MSG_S2C_ChestAsset_PB>(vPushes[(ushort)GameServerMessageType.MSG_S2C_CHEST_ASSET_INFO]);
            Assert.Single(vChests.ChestList);
            Assert.True(vPushes.ContainsKey((ushort)GameServerMessageType.MSG_S2C_ENERGY_ASSET_INFO));
            Assert.True(vPushes.ContainsKey((ushort)GameServerMessageType.MSG_S2C_SHOP_ASSET_INFO));

            // The client answers heartbeats; the server sends them every few seconds.
            vGame.ReceiveUntil((ushort)GameServerMessageType.MSG_S2C_HEARTBEAT);
            vGame.Send((ushort)GameServerMessageType.MSG_C2S_HEARTBEAT, null);
        }
    }

    [Fact]
    public void WrongPasswordUnknownNameAndTakenNameGiveTheirCodes()
    {
        Assert.Equal(AuthFeature.LOGIN_ERROR_PWD, AuthLogin("tester1", "not-the-password").ResultCode);
        Assert.Equal(AuthFeature.LOGIN_NO_USER, AuthLogin("nobody-here", "password1").ResultCode);
        Assert.Equal(AuthFeature.REGISTER_USED_USERNAME, Register("tester2", "whatever1"));

        // A new name is stored, logs in with the password it registered, and starts as a new player.
        Assert.Equal(AuthFeature.REGISTER_SUCCESS, Register("newcomer1", "secret123"));
        Assert.Equal(AuthFeature.REGISTER_USED_USERNAME, Register("newcomer1", "secret123"));
        MSG_A2C_Login_PB vLogin = AuthLogin("newcomer1", "secret123");
        Assert.Equal(0u, vLogin.ResultCode);
        using (Client vGame = new Client(vLogin.GameServerPort, ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_GAMESERVER))
        {
            vGame.Send((ushort)GameServerMessageType.MSG_C2S_REQ_LOGIN, new MSG_C2S_Login_PB { SessionKey = vLogin.SessionKey });
            MSG_S2C_Login_PB vReply = vGame.Read<MSG_S2C_Login_PB>(vGame.ReceiveUntil((ushort)GameServerMessageType.MSG_S2C_REQ_LOGIN));
            Assert.Equal((int)GameControllerHelper.PlayerState.PS_NEW, vReply.PlayerState);
        }

        // A session key the auth server never gave is refused.
        using (Client vGame = new Client(vLogin.GameServerPort, ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_GAMESERVER))
        {
            vGame.Send((ushort)GameServerMessageType.MSG_C2S_REQ_LOGIN, new MSG_C2S_Login_PB { SessionKey = new byte[] { 1, 2, 3 } });
            Assert.NotEqual(0u, vGame.Read<MSG_S2C_Login_PB>(vGame.ReceiveUntil((ushort)GameServerMessageType.MSG_S2C_REQ_LOGIN)).ResultCode);
        }
    }

    [Fact]
    public void UpdateFolderAndReportSink()
    {
        using (System.Net.WebClient vWeb = new System.Net.WebClient())
        {
            string sBase = "http://127.0.0.1:" + mb_vHost.mb_vPorts.mb_iHttp;
            Assert.Contains("|", vWeb.DownloadString(sBase + "/android/versionfile?random=1"));
            UnityEngine.WWWForm vForm = new UnityEngine.WWWForm();
            vForm.AddBinaryData("TYPE", BitConverter.GetBytes(3));
            vForm.AddBinaryData("IDFA", new byte[] { 65 });
            vForm.AddBinaryData("LOG", System.Text.Encoding.UTF8.GetBytes("an error"));
            vForm.AddBinaryData("STACK", System.Text.Encoding.UTF8.GetBytes("at here"));
            vWeb.Headers["Content-Type"] = vForm.headers["Content-Type"];
            vWeb.UploadData(sBase + mb_vHost.mb_sReportPath, vForm.data);
        }
        Assert.Equal(1, mb_vHost.Http.ReportCount);
        Assert.Equal(3, mb_vHost.Http.Reports[0].mb_iType);
        Assert.Equal("an error", mb_vHost.Http.Reports[0].mb_sLog);
    }
}
