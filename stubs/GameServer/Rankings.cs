// Stand-in for the game's game server (honor and clan rankings), not the server itself:
// the ranks are computed from the players' honor; the player lists go out zlib-deflated, as the
// client's ToolKitNWHelper.DecompressMsgStream inflates them.
using System;
using System.Collections.Generic;
using System.IO;
using Protocol;

/// <summary>
/// MSG_S2C_WORLD_HONOR_RANK (every player) and MSG_S2C_LOCAL_HONOR_RANK (players of the same
/// arena) by honor, pushed after the sync (the client never asks for them); clan ranks
/// answer MSG_C2S_CLAN_LOCAL_RANK / MSG_C2S_CLAN_GLOBAL_RANK from the clans of ClanFeature by
/// honor: global every clan, local the clans of the asker's clan location (every clan for a
/// player in no clan).
/// </summary>
public class RankingsFeature : IServerFeature
{
    public const int MAX_RANKS = 50;

    private GameServerHost mb_vHost;
    private readonly GamePBSerializer mb_vSerializer = new GamePBSerializer();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_LOCAL_RANK, (s, b) => _clans(s, GameServerMessageType.MSG_S2C_CLAN_LOCAL_RANK, true));
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_GLOBAL_RANK, (s, b) => _clans(s, GameServerMessageType.MSG_S2C_CLAN_GLOBAL_RANK, false));
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => Push(s, p));
    }

    /// <summary>The players ranked by honor (then level, then uid), optionally one arena only.</summary>
    public List<ST_HonorRankEntry_PB> Ranks(int iArena)
    {
        List<ServerPlayer> v = new List<ServerPlayer>();
        foreach (ServerPlayer p in mb_vHost.Players.All)
        {
            if (iArena == 0 || p.mb_iArenaLevel == iArena)
                v.Add(p);
        }
        v.Sort((a, b) => a.mb_iHonor != b.mb_iHonor ? b.mb_iHonor.CompareTo(a.mb_iHonor) : a.mb_iLevel != b.mb_iLevel ? b.mb_iLevel.CompareTo(a.mb_iLevel) : a.mb_uiUID.CompareTo(b.mb_uiUID));
        ClanFeature vClans = mb_vHost.Feature<ClanFeature>();
        List<ST_HonorRankEntry_PB> r = new List<ST_HonorRankEntry_PB>();
        for (int i = 0; i < v.Count && i < MAX_RANKS; ++i)
        {
            ServerPlayer p = v[i];
            ServerClan c = vClans.ClanOf(p);
            r.Add(new ST_HonorRankEntry_PB { UID = (int)p.mb_uiUID, Name = p.mb_sCharName ?? "", Honor = p.mb_iHonor, Level = p.mb_iLevel, Rank = i + 1, DiffRank = 0,
                AllianceName = c != null ? c.mb_sName : "", AllianceIcon = c != null ? c.mb_iFlag : 0, Exp = p.mb_iExp });
        }
        return r;
    }

    /// <summary>Both honor lists, deflated.</summary>
    public void Push(ServerSession s, ServerPlayer p)
    {
        MSG_S2C_WorldHonorRankData_PB w = new MSG_S2C_WorldHonorRankData_PB();
        w.WorldRankList.AddRange(Ranks(0));
        s.SendGameRaw(GameServerMessageType.MSG_S2C_WORLD_HONOR_RANK, Deflate(w));
        MSG_S2C_LocalHonorRankData_PB l = new MSG_S2C_LocalHonorRankData_PB();
        l.LocalRankList.AddRange(Ranks(p.mb_iArenaLevel));
        s.SendGameRaw(GameServerMessageType.MSG_S2C_LOCAL_HONOR_RANK, Deflate(l));
    }

    /// <summary>A message serialized by the client's serializer, then zlib-deflated.</summary>
    public byte[] Deflate(ProtoBuf.IExtensible vMessage)
    {
        MemoryStream vPlain = new MemoryStream();
        mb_vSerializer.Serialize(vPlain, vMessage);
        MemoryStream vPacked = new MemoryStream();
        using (Ionic.Zlib.ZlibStream z = new Ionic.Zlib.ZlibStream(vPacked, Ionic.Zlib.CompressionMode.Compress, true))
            z.Write(vPlain.ToArray(), 0, (int)vPlain.Length);
        return vPacked.ToArray();
    }

    private void _clans(ServerSession s, GameServerMessageType eReply, bool bLocal)
    {
        if (s.mb_vPlayer == null)
            return;
        ClanFeature vClans = mb_vHost.Feature<ClanFeature>();
        ServerClan vMine = vClans.ClanOf(s.mb_vPlayer);
        List<ServerClan> v = new List<ServerClan>();
        foreach (ServerClan c in vClans.Clans)
        {
            if (!bLocal || vMine == null || c.mb_iLocation == vMine.mb_iLocation)
                v.Add(c);
        }
        v.Sort((a, b) => a.Honor != b.Honor ? b.Honor.CompareTo(a.Honor) : a.mb_iID.CompareTo(b.mb_iID));
        MSG_S2C_ClanRankList_PB m = new MSG_S2C_ClanRankList_PB();
        for (int i = 0; i < v.Count && i < MAX_RANKS; ++i)
            m.ClanList.Add(vClans.Detail(v[i]));
        s.SendGame(eReply, m);
    }
}
