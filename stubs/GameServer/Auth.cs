// Stand-in for the game's auth server, not the server itself: LOGIC_START on connect, the server
// list, log in (GETUID) against the stored accounts, and register.
using System;
using Protocol;

/// <summary>
/// Auth server messages (AuthMessageType). Result codes are the ones ToolKitNWAuthServerSession
/// shows: login 0 success, 1 no such user, 2 wrong password; register 0 success, 4 name used.
/// </summary>
public class AuthFeature : IServerFeature
{
    public const uint LOGIN_SUCCESS = 0;
    public const uint LOGIN_NO_USER = 1;
    public const uint LOGIN_ERROR_PWD = 2;
    public const uint REGISTER_SUCCESS = 0;
    public const uint REGISTER_USED_USERNAME = 4;
    /// <summary>Not a code the client names: it shows "error: 7" for it.</summary>
    public const uint REGISTER_BAD_INPUT = 7;
    public const int GAME_SERVER_ID = 1;

    private GameServerHost mb_vHost;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        // The client sends its queued request (GETSERVER, GETUID or REGISTER) once this arrives.
        vHost.OnConnect(ServerSessionKind.Auth, s => s.SendAuth(AuthMessageType.MSG_A2C_LOGIC_START, null));
        vHost.Register(AuthMessageType.MSG_C2A_GETSERVER, _getServer);
        vHost.Register(AuthMessageType.MSG_C2A_GETUID, _getUID);
        vHost.Register(AuthMessageType.MSG_C2A_REGISTER, _register);
    }

    /// <summary>
    /// The one game server this stand-in runs (the client drops the reply).
    /// </summary>
    private void _getServer(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_ServerList_PB vRequest = vSession.Read<MSG_C2A_ServerList_PB>(bBody);
        ST_ServerList_PB vReply = new ST_ServerList_PB();
        ST_ServerInfo_PB vInfo = new ST_ServerInfo_PB();
        vInfo.ServerId = GAME_SERVER_ID;
        vInfo.ServerName = "127.0.0.1:" + mb_vHost.mb_vPorts.mb_iGame;
        vInfo.ServerIp1 = "127.0.0.1";
        vInfo.ServerIp2 = "127.0.0.1";
        vInfo.ServerState = 1;
        vInfo.ServerPort = (uint)mb_vHost.mb_vPorts.mb_iGame;
        vInfo.ServerTag = vRequest != null ? (uint)vRequest.ChannelMask : 0;
        vReply.EntryList.Add(vInfo);
        vReply.ServerSize = vReply.EntryList.Count;
        vReply.RecommendServerID = GAME_SERVER_ID;
        vSession.SendAuth(AuthMessageType.MSG_A2C_GETSERVER, vReply);
    }

    private void _getUID(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_Login_PB vRequest = vSession.Read<MSG_C2A_Login_PB>(bBody);
        MSG_A2C_Login_PB vReply = EmptyLogin();
        ServerPlayer vPlayer = mb_vHost.Players.FindByName(vRequest.UserName);
        if (vPlayer == null)
        {
            vReply.ResultCode = LOGIN_NO_USER;
        }
        else if (!string.Equals(vPlayer.mb_sPasswordMD5, vRequest.SessionKey, StringComparison.OrdinalIgnoreCase))
        {
            vReply.ResultCode = LOGIN_ERROR_PWD;
        }
        else
        {
            vReply.ResultCode = LOGIN_SUCCESS;
            Admit(vReply, vPlayer);
        }
        mb_vHost.Log(vSession + ": log in " + vRequest.UserName + " -> " + vReply.ResultCode);
        vSession.SendAuth(AuthMessageType.MSG_A2C_GETUID, vReply);
    }

    /// <summary>A login reply that lets no one in yet.</summary>
    public static MSG_A2C_Login_PB EmptyLogin()
    {
        MSG_A2C_Login_PB vReply = new MSG_A2C_Login_PB();
        vReply.SessionKey = new byte[0];
        vReply.GameServerIP = "";
        return vReply;
    }

    /// <summary>Lets the player in: a new session key and the game server's address.</summary>
    public void Admit(MSG_A2C_Login_PB vReply, ServerPlayer vPlayer)
    {
        vReply.SessionKey = mb_vHost.NewSessionKey(vPlayer);
        vReply.GameServerIP = "127.0.0.1";
        vReply.GameServerPort = mb_vHost.mb_vPorts.mb_iGame;
        vReply.GameServerID = GAME_SERVER_ID;
    }

    private void _register(ServerSession vSession, byte[] bBody)
    {
        MSG_C2A_Register_PB vRequest = vSession.Read<MSG_C2A_Register_PB>(bBody);
        MSG_A2C_Register_PB vReply = new MSG_A2C_Register_PB();
        if (string.IsNullOrEmpty(vRequest.UserName) || string.IsNullOrEmpty(vRequest.Password))
        {
            vReply.ResultCode = REGISTER_BAD_INPUT;
        }
        else if (mb_vHost.Players.FindByName(vRequest.UserName) != null)
        {
            vReply.ResultCode = REGISTER_USED_USERNAME;
        }
        else
        {
            // The client sends the password in plain text here and its MD5 when it logs in.
            ServerPlayer vPlayer = mb_vHost.Players.CreateNew(vRequest.UserName, MD5Algorithm.Encrypt(vRequest.Password));
            vReply.ResultCode = REGISTER_SUCCESS;
            vReply.UserID = vPlayer.mb_uiUID;
        }
        mb_vHost.Log(vSession + ": register " + vRequest.UserName + " -> " + vReply.ResultCode);
        vSession.SendAuth(AuthMessageType.MSG_A2C_REGISTER, vReply);
    }
}
