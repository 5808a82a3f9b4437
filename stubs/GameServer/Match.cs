// Stand-in for the game's game server (matchmaking and battle results), not the server itself:
// players who ask for a battle at the same time are paired; one left alone for a few seconds meets
// an opponent who places no cards. The result of a battle is applied to the players' assets, which
// the sync shows when they log back in.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_C2S_BEGIN_BATTLE → MSG_S2C_START_MATCH, then MSG_S2C_TRANSFER2BATTLESERVER once paired;
/// MSG_C2S_CANCEL_BATTLE → MSG_S2C_CANCEL_BATTLE. A player whose battle still runs logs in with
/// RecoverOffLine and is transferred back with Recovery at the end of the sync.
/// </summary>
public class MatchFeature : IServerFeature
{
    /// <summary>Seconds a player waits for another before meeting the no-card opponent.</summary>
    public static int SOLO_WAIT_SECONDS = 5;
    public const int WIN_HONOR = 30;
    public const int LOSE_HONOR = 20;
    public const int WIN_GOLD_BASE = 10;
    public const int WIN_GOLD_PER_ARENA = 5;
    /// <summary>The chest a win gives (a ChestInfo id), when the player has energy left.</summary>
    public const int WIN_CHEST_TYPE = 1;
    public const int MAX_CHESTS = 4;

    /// <summary>One player waiting for an opponent.</summary>
    private class Waiting
    {
        public ServerSession mb_vSession;
        public ServerPlayer mb_vPlayer;
        public int mb_iMode;
        public bool mb_bRobot;
        public long mb_lSince;
    }

    private GameServerHost mb_vHost;
    private BattleFeature mb_vBattles;
    private readonly List<Waiting> mb_vQueue = new List<Waiting>();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        mb_vBattles = vHost.Feature<BattleFeature>();
        vHost.Register(GameServerMessageType.MSG_C2S_BEGIN_BATTLE, _begin);
        vHost.Register(GameServerMessageType.MSG_C2S_CANCEL_BATTLE, _cancel);
        vHost.OnTick(() => Tick(BattleFeature.NowMs()));
        vHost.OnClose(s => mb_vQueue.RemoveAll(w => w.mb_vSession == s));
        mb_vBattles.Ended += _applyResult;
        vHost.Feature<LoginFeature>().RecoverOffLine = p => mb_vBattles.LiveBattle(p.mb_uiUID) != null;
        // The last sync step: the battle lists, then back to a battle that still runs.
        vHost.Feature<SyncFeature>().Steps.Add((s, p) =>
        {
            vHost.Feature<ReplayFeature>().PushRecords(s, p);
            TransferIfInBattle(s, p, true);
        });
    }

    private void _begin(ServerSession vSession, byte[] bBody)
    {
        ServerPlayer vPlayer = vSession.mb_vPlayer;
        if (vPlayer == null)
            return;
        MSG_C2S_BeginBattle_PB vRequest = vSession.Read<MSG_C2S_BeginBattle_PB>(bBody);
        if (mb_vQueue.Exists(w => w.mb_vPlayer == vPlayer) || mb_vBattles.LiveBattle(vPlayer.mb_uiUID) != null)
        {
            mb_vHost.Log(vSession + ": asks for a battle while in one");
            return;
        }
        vSession.SendGame(GameServerMessageType.MSG_S2C_START_MATCH, null);
        Waiting vMe = new Waiting { mb_vSession = vSession, mb_vPlayer = vPlayer, mb_iMode = vRequest.Mode, mb_bRobot = vRequest.Robot, mb_lSince = BattleFeature.NowMs() };
        Waiting vOther = mb_vQueue.Find(w => w.mb_iMode == vMe.mb_iMode);
        if (vOther == null)
        {
            mb_vQueue.Add(vMe);
            mb_vHost.Log(vSession + ": matching (mode " + vRequest.Mode + ")");
            return;
        }
        mb_vQueue.Remove(vOther);
        ServerBattle vBattle = mb_vBattles.Create(vOther.mb_vPlayer, vOther.mb_bRobot, vPlayer, vMe.mb_bRobot, vMe.mb_iMode);
        _transfer(vOther.mb_vSession, vBattle, false);
        _transfer(vSession, vBattle, false);
    }

    private void _cancel(ServerSession vSession, byte[] bBody)
    {
        if (mb_vQueue.RemoveAll(w => w.mb_vSession == vSession) > 0)
        {
            mb_vHost.Log(vSession + ": stopped matching");
            vSession.SendGame(GameServerMessageType.MSG_S2C_CANCEL_BATTLE, null);
        }
    }

    /// <summary>Pairs the players who waited long enough with the no-card opponent.</summary>
    public void Tick(long lNow)
    {
        foreach (Waiting w in new List<Waiting>(mb_vQueue))
        {
            if (lNow - w.mb_lSince < SOLO_WAIT_SECONDS * 1000L)
                continue;
            mb_vQueue.Remove(w);
            ServerBattle vBattle = mb_vBattles.Create(w.mb_vPlayer, w.mb_bRobot, null, false, w.mb_iMode);
            _transfer(w.mb_vSession, vBattle, false);
        }
    }

    private void _transfer(ServerSession vSession, ServerBattle vBattle, bool bRecovery)
    {
        MSG_S2C_Transfer2BattleServer_PB m = new MSG_S2C_Transfer2BattleServer_PB();
        m.BattleServerIP = "127.0.0.1";
        m.BattleServerPort = mb_vHost.mb_vPorts.mb_iBattle;
        m.SceneLogicID = vBattle.mb_iID;
        m.Recovery = bRecovery;
        vSession.SendGame(GameServerMessageType.MSG_S2C_TRANSFER2BATTLESERVER, m);
    }

    /// <summary>
    /// The last sync step: a player whose battle still runs is sent back to it (Recovery).
    /// </summary>
    public void TransferIfInBattle(ServerSession vSession, ServerPlayer vPlayer, bool bRecovery)
    {
        ServerBattle vBattle = mb_vBattles.LiveBattle(vPlayer.mb_uiUID);
        if (vBattle != null)
        {
            mb_vHost.Log(vSession + ": back to battle " + vBattle.mb_iID);
            _transfer(vSession, vBattle, bRecovery);
        }
    }

    /// <summary>
    /// A win gives honor, gold and (with energy left, for one energy) a chest; a loss costs honor.
    /// </summary>
    private void _applyResult(ServerBattle vBattle)
    {
        // A clan friendly battle (BattleManager.BattleResultMode.BRM_CLANFRIENDLY) or a tournament one
        // (BRM_TOURNAMENT: TournamentFeature takes its result) changes nothing here.
        if (vBattle.mb_iResultMode == (int)BattleManager.BattleResultMode.BRM_CLANFRIENDLY || vBattle.mb_iResultMode == (int)BattleManager.BattleResultMode.BRM_TOURNAMENT)
            return;
        for (int i = 0; i < 2; ++i)
        {
            ServerBattleSide vSide = vBattle.mb_vSides[i];
            ServerPlayer p = vSide.mb_vPlayer;
            if (p == null)
                continue;
            if (vBattle.mb_iWinner == i)
            {
                p.mb_iHonor += vSide.mb_vEntry.WinHonor;
                p.mb_iHighestHonor = Math.Max(p.mb_iHighestHonor, p.mb_iHonor);
                p.mb_ulGold += (ulong)vSide.mb_vEntry.CanGetBattleGold;
                ++p.mb_iWinCount;
                if (vBattle.Crowns(vSide) == BattleFeature.FULL_CROWN)
                    ++p.mb_iThreeCrownWinCount;
                if (p.mb_iEnergy > 0 && p.mb_vChests.Count < MAX_CHESTS)
                {
                    --p.mb_iEnergy;
                    p.mb_vChests.Add(new ServerChest { mb_iType = vSide.mb_vEntry.WinChestType, mb_iLevel = Math.Max(1, vBattle.mb_iArenaLevel) });
                }
            }
            else if (vBattle.mb_iWinner >= 0)
            {
                p.mb_iHonor = Math.Max(0, p.mb_iHonor + vSide.mb_vEntry.LoseHonor);
            }
            int iArena = ProgressionFeature.ArenaFor(p.mb_iHonor);
            if (iArena != p.mb_iArenaLevel)
            {
                if (p.mb_iArenaChangeFrom == 0)
                    p.mb_iArenaChangeFrom = p.mb_iArenaLevel;
                p.mb_iArenaLevel = iArena;
            }
        }
    }
}
