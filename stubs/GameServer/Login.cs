// Stand-in for the game's game server (log in, heartbeats, leaving), not the server itself.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// Game server LOGIC_START on connect, REQ_LOGIN checked against the auth server's session key,
/// heartbeats, and a clean end when a game connection closes.
/// </summary>
public class LoginFeature : IServerFeature
{
    /// <summary>Seconds between MSG_S2C_HEARTBEAT pushes (the client answers each one).</summary>
    public const int HEARTBEAT_SECONDS = 5;
    /// <summary>Any non-zero code makes the client exit to the login screen.</summary>
    public const uint LOGIN_BAD_SESSION_KEY = 1;

    /// <summary>Whether a player logs in with a battle to go back to (set by the battle feature).</summary>
    public Func<ServerPlayer, bool> RecoverOffLine = p => false;

    private GameServerHost mb_vHost;
    private int mb_iTick;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        // The client answers with MSG_C2S_REQ_LOGIN carrying its session key.
        vHost.OnConnect(ServerSessionKind.Game, s => s.SendGame(GameServerMessageType.MSG_S2C_LOGIC_START, null));
        vHost.Register(GameServerMessageType.MSG_C2S_REQ_LOGIN, _login);
        vHost.Register(GameServerMessageType.MSG_C2S_HEARTBEAT, _heartbeat);
        vHost.OnTick(_tick);
        vHost.OnClose(s =>
        {
            if (s.mb_eKind == ServerSessionKind.Game && s.mb_vPlayer != null)
                mb_vHost.Log(s + ": left");
        });
    }

    private void _login(ServerSession vSession, byte[] bBody)
    {
        MSG_C2S_Login_PB vRequest = vSession.Read<MSG_C2S_Login_PB>(bBody);
        ServerPlayer vPlayer = mb_vHost.CheckSessionKey(vRequest.SessionKey);
        MSG_S2C_Login_PB vReply = new MSG_S2C_Login_PB();
        if (vPlayer == null)
        {
            vReply.ResultCode = LOGIN_BAD_SESSION_KEY;
            mb_vHost.Log(vSession + ": game log in with an unknown session key");
            vSession.SendGame(GameServerMessageType.MSG_S2C_REQ_LOGIN, vReply);
            return;
        }
        // One game connection per player: an older one is closed.
        foreach (ServerSession vOther in mb_vHost.Sessions(ServerSessionKind.Game))
        {
            if (vOther != vSession && vOther.mb_vPlayer == vPlayer)
                vOther.Close();
        }
        vSession.mb_vPlayer = vPlayer;
        vReply.ResultCode = 0;
        vReply.UserID = vPlayer.mb_uiUID;
        vReply.RecoverOffLine = RecoverOffLine(vPlayer);
        vReply.PlayerState = vPlayer.mb_iPlayerState;
        mb_vHost.Log(vSession + ": game log in, uid " + vPlayer.mb_uiUID + ", state " + (GameControllerHelper.PlayerState)vPlayer.mb_iPlayerState);
        vSession.SendGame(GameServerMessageType.MSG_S2C_REQ_LOGIN, vReply);
        mb_vHost.Feature<SyncFeature>().Begin(vSession);
    }

    private void _heartbeat(ServerSession vSession, byte[] bBody)
    {
    }

    private void _tick()
    {
        if (++mb_iTick % HEARTBEAT_SECONDS != 0)
            return;
        foreach (ServerSession vSession in mb_vHost.Sessions(ServerSessionKind.Game))
        {
            if (vSession.mb_vPlayer != null)
                vSession.SendGame(GameServerMessageType.MSG_S2C_HEARTBEAT, null);
        }
    }
}
