// Stand-in for the game's game server (battle log, replay and Battle TV), not the server itself:
// every battle that ended is kept with its seed and key-frame log; the lists go out with the sync
// and a replay sends the log back for the client to run again.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// A finished battle: what a replay needs (seed, key-frame step, events) and what the lists show.
/// </summary>
public class ServerBattleRecord
{
    public int mb_iRecordID;
    public int mb_iSeed;
    public int mb_iArenaLevel;
    public int mb_iFightTime;
    public int mb_iResultMode;
    public int mb_iWinner;
    public int mb_iWatchCount;
    public ST_BattelePlayerEntry_PB[] mb_vEntries = new ST_BattelePlayerEntry_PB[2];
    public int[] mb_vCrowns = new int[2];
    public int[] mb_vHonorChange = new int[2];
    public List<ST_KeyFrameEvent_PB> mb_vEvents = new List<ST_KeyFrameEvent_PB>();

    public int Seat(uint uiUID)
    {
        for (int i = 0; i < 2; ++i)
        {
            if (mb_vEntries[i].UID == (int)uiUID)
                return i;
        }
        return -1;
    }

    /// <summary>The replay message: the seed, the key-frame step and the log for the client to run again.</summary>
    public MSG_S2C_PlayRecord_PB ToPlayRecord()
    {
        MSG_S2C_PlayRecord_PB m = new MSG_S2C_PlayRecord_PB();
        m.RecordID = mb_iRecordID;
        m.RandomSeed = mb_iSeed;
        m.KeyFrameStep = BattleFeature.KEY_FRAME_STEP;
        m.EventList.AddRange(mb_vEvents);
        return m;
    }

    /// <summary>The record as seat iSeat sees it (MyInfo its own entry).</summary>
    public ST_Record_PB ToPB(int iSeat)
    {
        int iOpp = 1 - iSeat;
        ST_Record_PB r = new ST_Record_PB();
        r.RecordID = mb_iRecordID;
        r.MyInfo = mb_vEntries[iSeat];
        r.OppInfo = mb_vEntries[iOpp];
        r.Result = (int)(mb_iWinner < 0 ? BattleManager.BattleResultType.BRT_DARW : mb_iWinner == iSeat ? BattleManager.BattleResultType.BRT_WIN : BattleManager.BattleResultType.BRT_LOSE);
        r.MyCrown = mb_vCrowns[iSeat];
        r.OppCrown = mb_vCrowns[iOpp];
        r.HonorChange = mb_vHonorChange[iSeat];
        // Sent as the battle's age in seconds: the log's and the friendly record's session handlers
        // turn it into a time, and their items and the friendly result back into an age; Battle TV's
        // item shows it as is (so a friendly result must not find its record there).
        r.FightTime = Math.Max(0, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - mb_iFightTime);
        r.ArenaLevel = mb_iArenaLevel;
        return r;
    }
}

/// <summary>
/// MSG_S2C_BATTLERECORD_ASSET_INFO (the player's own battles) and MSG_S2C_BATTLE_TV_RECORD (the
/// latest battles of anyone but clan friendly ones) in the sync; MSG_C2S_BATTLE_REPLAY / MSG_C2S_BATTLE_TV_REPLAY
/// {RecordID} → MSG_S2C_BATTLE_REPLAY {RecordID, RandomSeed, KeyFrameStep, EventList}.
/// </summary>
public class ReplayFeature : IServerFeature
{
    /// <summary>Records a list shows at most (newest first).</summary>
    public const int LIST_SIZE = 20;

    private GameServerHost mb_vHost;
    public readonly List<ServerBattleRecord> Records = new List<ServerBattleRecord>();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Feature<BattleFeature>().Ended += _keep;
        vHost.Register(GameServerMessageType.MSG_C2S_BATTLE_REPLAY, (s, b) => _replay(s, b, false));
        vHost.Register(GameServerMessageType.MSG_C2S_BATTLE_TV_REPLAY, (s, b) => _replay(s, b, true));
    }

    private void _keep(ServerBattle vBattle)
    {
        ServerBattleRecord r = new ServerBattleRecord();
        r.mb_iRecordID = vBattle.mb_iID;
        r.mb_iSeed = vBattle.mb_iSeed;
        r.mb_iArenaLevel = vBattle.mb_iArenaLevel;
        r.mb_iFightTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        r.mb_iResultMode = vBattle.mb_iResultMode;
        r.mb_iWinner = vBattle.mb_iWinner;
        for (int i = 0; i < 2; ++i)
        {
            ServerBattleSide vSide = vBattle.mb_vSides[i];
            r.mb_vEntries[i] = vSide.mb_vEntry;
            r.mb_vCrowns[i] = vBattle.Crowns(vSide);
            r.mb_vHonorChange[i] = vBattle.mb_iWinner < 0 ? 0 : vBattle.mb_iWinner == i ? vSide.mb_vEntry.WinHonor : vSide.mb_vEntry.LoseHonor;
        }
        // The log as it stands; the key frames sent after the end carry nothing new.
        r.mb_vEvents.AddRange(vBattle.mb_vKeyFrames);
        Records.Insert(0, r);
    }

    public ServerBattleRecord Find(int iRecordID)
    {
        return Records.Find(r => r.mb_iRecordID == iRecordID);
    }

    /// <summary>Both lists, for the sync (and after a battle).</summary>
    public void PushRecords(ServerSession vSession, ServerPlayer vPlayer)
    {
        MSG_S2C_BattleRecord_PB vMine = new MSG_S2C_BattleRecord_PB();
        MSG_S2C_BattleRecord_PB vTV = new MSG_S2C_BattleRecord_PB();
        foreach (ServerBattleRecord r in Records)
        {
            int iSeat = r.Seat(vPlayer.mb_uiUID);
            if (iSeat >= 0 && vMine.List.Count < LIST_SIZE)
                vMine.List.Add(r.ToPB(iSeat));
            // Battle TV shows the ladder's battles, not a clan's friendly ones.
            if (vTV.List.Count < LIST_SIZE && r.mb_iResultMode != (int)BattleManager.BattleResultMode.BRM_CLANFRIENDLY)
            {
                ST_Record_PB t = r.ToPB(0);
                // Battle TV's items show the watch count in this field.
                t.HonorChange = r.mb_iWatchCount;
                vTV.List.Add(t);
            }
        }
        vSession.SendGame(GameServerMessageType.MSG_S2C_BATTLERECORD_ASSET_INFO, vMine);
        vSession.SendGame(GameServerMessageType.MSG_S2C_BATTLE_TV_RECORD, vTV);
    }

    private void _replay(ServerSession vSession, byte[] bBody, bool bTV)
    {
        if (vSession.mb_vPlayer == null)
            return;
        MSG_C2S_PlayRecord_PB vRequest = vSession.Read<MSG_C2S_PlayRecord_PB>(bBody);
        ServerBattleRecord r = Find(vRequest.RecordID);
        // The own log replays only the player's battles; Battle TV any.
        if (r == null || (!bTV && r.Seat(vSession.mb_vPlayer.mb_uiUID) < 0))
        {
            mb_vHost.Log(vSession + ": no record " + vRequest.RecordID + " to replay");
            return;
        }
        if (bTV)
            ++r.mb_iWatchCount;
        vSession.SendGame(GameServerMessageType.MSG_S2C_BATTLE_REPLAY, r.ToPlayRecord());
    }
}
