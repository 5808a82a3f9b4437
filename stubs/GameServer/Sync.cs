// Stand-in for the game's game server (the sync after log in), not the server itself.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// The server-driven sync: after REQ_LOGIN the server pushes step 1's assets and
/// MSG_S2C_SYNCALLINFO {Step 1}; each MSG_C2S_SYNCALLINFO {Step n} is answered with step n's
/// assets and {Step n}, until no step is left, then MSG_S2C_SYNCALLINFO_END.
/// </summary>
public class SyncFeature : IServerFeature
{
    /// <summary>
    /// The pushes of each step, in order. A later feature may append a step of its own
    /// (e.g. clan or mail assets) from its Register, through vHost.Feature&lt;SyncFeature&gt;().
    /// </summary>
    public readonly List<Action<ServerSession, ServerPlayer>> Steps = new List<Action<ServerSession, ServerPlayer>>
    {
        (s, p) => { AssetPushes.PlayerProperty(s, p); AssetPushes.Cash(s, p); AssetPushes.SystemConfig(s); },
        (s, p) => { AssetPushes.Cards(s, p); AssetPushes.Battle(s, p); AssetPushes.Training(s, p); },
        (s, p) => { AssetPushes.Chests(s, p); AssetPushes.Energy(s, p); AssetPushes.BuyAsset(s, p); },
    };

    public void Register(GameServerHost vHost)
    {
        vHost.Register(GameServerMessageType.MSG_C2S_SYNCALLINFO, _step);
    }

    /// <summary>
    /// Starts the sync of a player who has just logged in on this session.
    /// </summary>
    public void Begin(ServerSession vSession)
    {
        _push(vSession, 1);
    }

    private void _step(ServerSession vSession, byte[] bBody)
    {
        if (vSession.mb_vPlayer == null)
            return;
        MSG_C2S_SyncAllInfo_PB vRequest = vSession.Read<MSG_C2S_SyncAllInfo_PB>(bBody);
        _push(vSession, vRequest.Step);
    }

    private void _push(ServerSession vSession, int iStep)
    {
        if (iStep < 1 || iStep > Steps.Count)
        {
            vSession.SendGame(GameServerMessageType.MSG_S2C_SYNCALLINFO_END, null);
            return;
        }
        Steps[iStep - 1](vSession, vSession.mb_vPlayer);
        MSG_S2C_SyncAllInfo_PB vReply = new MSG_S2C_SyncAllInfo_PB();
        vReply.Step = iStep;
        vSession.SendGame(GameServerMessageType.MSG_S2C_SYNCALLINFO, vReply);
    }
}
