// Stand-in for the game's tournament service, not the service itself: a tournament of each
// TournamentList type is open all day; players join for the row's diamond cost, seats left empty when
// the entry time runs out go to stand-in players, and the bracket is played round by round (round 3
// the last eight, 2 the last four, 1 the final). A human's match is a battle on the battle server
// (ResultMode BRM_TOURNAMENT, card levels capped by the row's rarity limits) against the no-card
// opponent or another entrant; the final rank's diamonds (the row's Award, by rank) are given once.
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// MSG_C2S_JOIN_TOURNAMENT {TournamentType}, MSG_C2S_QUIT_TOURNAMENT, MSG_C2S_PARPARE_TOURNAMENT_BATTLE and
/// MSG_C2S_REWARD_TOURNAMENT; MSG_S2C_TOURNAMENT_BASIC_INFO (the tournament's state) and
/// MSG_S2C_TOURNAMENT_DETAIL_INFO (the player's state, its seconds left and the player's match records)
/// after the sync and after every change. Refusals come as MSG_S2C_TIP.
/// </summary>
public class TournamentFeature : IServerFeature
{
    /// <summary>Seconds from a bracket's first entry until its empty seats go to stand-in players.</summary>
    public static int JOIN_WAIT_SECONDS = 20;
    /// <summary>Seconds the first round's opponents take to be drawn (TPS_CREATE_OPP).</summary>
    public static int CREATE_OPP_SECONDS = 3;
    /// <summary>Seconds a player has to tap Fight before forfeiting the match (TPS_PRE_BATTLE).</summary>
    public static int PREPARE_SECONDS = 60;
    /// <summary>Seconds a won match's result shows before the next round's match opens (TPS_END).</summary>
    public static int END_SECONDS = 5;
    public const int DAY_SECONDS = 86400;
    /// <summary>A record not played yet (BattleManager.BattleResultType counts 0 as a win).</summary>
    public const int RECORD_PENDING = -1;

    private static readonly string[] BOT_NAMES = { "Putra", "Sari", "Bima", "Ayu", "Rangga", "Intan", "Galih", "Wulan" };

    /// <summary>A seat of a bracket: a player, or a stand-in (mb_vPlayer null).</summary>
    private class Entrant
    {
        public ServerPlayer mb_vPlayer;
        public string mb_sName;
        /// <summary>The card the opponents see (CardType id).</summary>
        public int mb_iCard;
        public Bracket mb_vBracket;
        /// <summary>AssetHelper.TournamentPlayerState of a player.</summary>
        public int mb_iState;
        public int mb_iDeadline;
        public bool mb_bReady;
        public bool mb_bQuit;
    }

    /// <summary>A match of a round: its two seats (filled as the round before ends) and the battle.</summary>
    private class Match
    {
        public int mb_iRound;
        public int mb_iIndex;
        public Entrant mb_vA;
        public Entrant mb_vB;
        public int mb_iOpenAt;
        public bool mb_bOpened;
        public bool mb_bDone;
        public int mb_iBattle;

        public Entrant Other(Entrant e) { return e == mb_vA ? mb_vB : mb_vA; }
    }

    private class Bracket
    {
        public int mb_iID;
        public int mb_iType;
        public object[] mb_vRow;
        public int mb_iPlayerCount;
        public int mb_iCreateTime;
        public bool mb_bStarted;
        public readonly List<Entrant> mb_vEntrants = new List<Entrant>();
        /// <summary>The matches by round number (the first round is the largest).</summary>
        public readonly Dictionary<int, List<Match>> mb_vRounds = new Dictionary<int, List<Match>>();
    }

    private GameServerHost mb_vHost;
    private readonly List<Bracket> mb_vBrackets = new List<Bracket>();
    private readonly Dictionary<ServerPlayer, Entrant> mb_vEntrants = new Dictionary<ServerPlayer, Entrant>();
    private readonly Random mb_vRandom = new Random();
    private int mb_iNextID = 1;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_JOIN_TOURNAMENT, _join);
        vHost.Register(GameServerMessageType.MSG_C2S_QUIT_TOURNAMENT, _quit);
        vHost.Register(GameServerMessageType.MSG_C2S_PARPARE_TOURNAMENT_BATTLE, _prepare);
        vHost.Register(GameServerMessageType.MSG_C2S_REWARD_TOURNAMENT, _reward);
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => { PushBasic(s); PushDetail(s, p); });
        vHost.OnTick(() => Tick(StuffGiver.Now()));
        vHost.Feature<BattleFeature>().Ended += _battleEnded;
    }

    /// <summary>The TournamentList row of a type, or null.</summary>
    public static object[] Row(int iType)
    {
        foreach (object[] vRow in ConfigRows.Instance.Rows("TournamentList"))
        {
            if (ConfigRows.Int(vRow[1]) == iType)
                return vRow;
        }
        return null;
    }

    /// <summary>The row's Award as the client parses it ("a|b|c|d": 1st, 2nd, last four, last eight).</summary>
    public static List<int> Awards(object[] vRow)
    {
        List<int> v = new List<int>();
        foreach (string s in ConfigRows.Text(vRow[8]).Split('|'))
        {
            int i;
            if (int.TryParse(s.Trim(), out i))
                v.Add(i);
        }
        return v;
    }

    /// <summary>The diamonds a final rank gets (GUITournamentRewardItem's slots), 0 for none.</summary>
    public static int Award(object[] vRow, int iRank)
    {
        int iIndex = iRank == 1 ? (int)GameControllerHelper.TournamentRewardType.TRT_FIRST
            : iRank == 2 ? (int)GameControllerHelper.TournamentRewardType.TRT_SECOND
            : iRank <= 4 ? (int)GameControllerHelper.TournamentRewardType.TRT_FOURTH
            : iRank <= 8 ? (int)GameControllerHelper.TournamentRewardType.TRT_EIGHTH : -1;
        List<int> v = Awards(vRow);
        return iIndex >= 0 && iIndex < v.Count ? v[iIndex] : 0;
    }

    // ---------------------------------------------------------------- pushes

    /// <summary>Open all day: the seconds left are those to the end of the (UTC) day.</summary>
    public void PushBasic(ServerSession s)
    {
        int iNow = StuffGiver.Now();
        MSG_S2C_TournamentBasicInfo_PB m = new MSG_S2C_TournamentBasicInfo_PB();
        m.BasicInfo = new ST_TournamentBasicInfo_PB { State = (int)AssetHelper.TournamentState.TS_OPEN, StateLeftTime = DAY_SECONDS - iNow % DAY_SECONDS };
        s.SendGame(GameServerMessageType.MSG_S2C_TOURNAMENT_BASIC_INFO, m);
    }

    public void PushDetail(ServerSession s, ServerPlayer p)
    {
        int iNow = StuffGiver.Now();
        ProgressStore.Progress g = ProgressStore.Of(p);
        ST_TournamentDetailInfo_PB d = new ST_TournamentDetailInfo_PB();
        Entrant e;
        if (mb_vEntrants.TryGetValue(p, out e))
        {
            Bracket b = e.mb_vBracket;
            d.ID = b.mb_iID;
            d.State = e.mb_iState;
            d.TournamentType = b.mb_iType;
            d.CurrentPlayerCount = b.mb_vEntrants.Count;
            int iDeadline = e.mb_iState == (int)AssetHelper.TournamentPlayerState.TPS_PREPARE ? b.mb_iCreateTime + JOIN_WAIT_SECONDS : e.mb_iDeadline;
            d.StateLeftTime = Math.Max(0, iDeadline - iNow);
            foreach (ST_TournamentBattleRecordEntry_PB r in g.mb_vTournamentRecords)
                d.RecordList.Add(new ST_TournamentBattleRecordEntry_PB { Round = r.Round, State = r.State, OpponentName = r.OpponentName, CardID = r.CardID });
        }
        s.SendGame(GameServerMessageType.MSG_S2C_TOURNAMENT_DETAIL_INFO, new MSG_S2C_TournamentDetailInfo_PB { DetailInfo = d });
    }

    private ServerSession _session(ServerPlayer p)
    {
        foreach (ServerSession s in mb_vHost.Sessions(ServerSessionKind.Game))
        {
            if (s.mb_vPlayer == p)
                return s;
        }
        return null;
    }

    private void _push(Entrant e)
    {
        if (e == null || e.mb_vPlayer == null || e.mb_bQuit)
            return;
        ServerSession s = _session(e.mb_vPlayer);
        if (s != null)
            PushDetail(s, e.mb_vPlayer);
    }

    private void _pushAll(Bracket b)
    {
        foreach (Entrant e in b.mb_vEntrants)
            _push(e);
    }

    // ---------------------------------------------------------------- requests

    private void _join(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        int iType = s.Read<MSG_C2S_JoinTournament_PB>(bBody).TournamentType;
        object[] vRow = Row(iType);
        ProgressStore.Progress g = ProgressStore.Of(p);
        string sRefusal = vRow == null ? "no such tournament"
            : mb_vEntrants.ContainsKey(p) ? "already in a tournament"
            : p.mb_ulDiamond < (ulong)Math.Max(0, ConfigRows.Int(vRow[6])) ? "not enough diamonds"
            : p.mb_vDecks.Count <= p.mb_iCurDeck || p.mb_vDecks[p.mb_iCurDeck].Count == 0 ? "no battle deck" : null;
        if (sRefusal != null)
        {
            mb_vHost.Log(s + ": tournament join refused: " + sRefusal);
            MailFeature.Tip(s, sRefusal);
            PushDetail(s, p);
            return;
        }
        p.mb_ulDiamond -= (ulong)ConfigRows.Int(vRow[6]);
        AssetPushes.Cash(s, p);
        Bracket b = mb_vBrackets.Find(x => x.mb_iType == iType && !x.mb_bStarted);
        if (b == null)
        {
            b = new Bracket { mb_iID = mb_iNextID++, mb_iType = iType, mb_vRow = vRow, mb_iPlayerCount = Math.Max(2, ConfigRows.Int(vRow[7])), mb_iCreateTime = StuffGiver.Now() };
            mb_vBrackets.Add(b);
        }
        Entrant e = new Entrant { mb_vPlayer = p, mb_sName = string.IsNullOrEmpty(p.mb_sCharName) ? p.mb_sUserName : p.mb_sCharName, mb_iCard = _shownCard(p), mb_vBracket = b, mb_iState = (int)AssetHelper.TournamentPlayerState.TPS_PREPARE };
        b.mb_vEntrants.Add(e);
        mb_vEntrants[p] = e;
        g.mb_iTournamentType = iType;
        g.mb_iTournamentWins = 0;
        g.mb_iTournamentJoinTime = StuffGiver.Now();
        g.mb_vTournamentRecords.Clear();
        mb_vHost.Log(s + ": joins tournament " + b.mb_iID + " (type " + iType + ", " + b.mb_vEntrants.Count + "/" + b.mb_iPlayerCount + ")");
        if (b.mb_vEntrants.Count >= b.mb_iPlayerCount)
            _start(b);
        else
            _pushAll(b);
    }

    /// <summary>Leaves the tournament: before its start the fee is lost; during it the match under way is
    /// lost; after the end the reward is given up.</summary>
    private void _quit(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        Entrant e;
        if (p == null || !mb_vEntrants.TryGetValue(p, out e))
        {
            if (p != null)
                PushDetail(s, p);
            return;
        }
        Bracket b = e.mb_vBracket;
        mb_vHost.Log(s + ": quits tournament " + b.mb_iID);
        mb_vEntrants.Remove(p);
        _clear(p);
        e.mb_bQuit = true;
        if (!b.mb_bStarted)
        {
            b.mb_vEntrants.Remove(e);
            if (b.mb_vEntrants.Count == 0)
                mb_vBrackets.Remove(b);
            _pushAll(b);
        }
        else
        {
            Match m = _openMatch(e);
            if (m != null)
                _finish(m, m.Other(e));
        }
        PushDetail(s, p);
    }

    /// <summary>Fight: against a stand-in the battle begins; against a player it begins once both tapped.</summary>
    private void _prepare(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        Entrant e;
        if (p == null || !mb_vEntrants.TryGetValue(p, out e) || e.mb_iState != (int)AssetHelper.TournamentPlayerState.TPS_PRE_BATTLE)
        {
            if (p != null)
            {
                MailFeature.Tip(s, "no match to play now");
                PushDetail(s, p);
            }
            return;
        }
        Match m = _openMatch(e);
        Entrant o = m.Other(e);
        e.mb_bReady = true;
        if (o.mb_vPlayer != null && !o.mb_bReady)
        {
            e.mb_iState = (int)AssetHelper.TournamentPlayerState.TPS_WAIT_BATTLE;
            _push(e);
            return;
        }
        _battle(m);
    }

    /// <summary>The reward of the final rank, once: then the player is out of the tournament.</summary>
    private void _reward(ServerSession s, byte[] bBody)
    {
        ServerPlayer p = s.mb_vPlayer;
        Entrant e;
        if (p == null)
            return;
        if (!mb_vEntrants.TryGetValue(p, out e) || e.mb_iState != (int)AssetHelper.TournamentPlayerState.TPS_FINISH)
        {
            MailFeature.Tip(s, "no tournament reward to take");
            PushDetail(s, p);
            return;
        }
        ProgressStore.Progress g = ProgressStore.Of(p);
        int iRank = e.mb_vBracket.mb_iPlayerCount >> g.mb_iTournamentWins;
        int iDiamonds = Award(e.mb_vBracket.mb_vRow, iRank);
        mb_vEntrants.Remove(p);
        _clear(p);
        if (iDiamonds > 0)
        {
            StuffGiver.Give(s, p, new[] { new ST_Vector3Int_PB { X = StuffGiver.STUFF_CASH, Y = (int)AssetHelper.CurrencyEnum.DIAMOND, Z = iDiamonds } });
            MailFeature.Tip(s, "Tournament rank " + iRank + ": " + iDiamonds + " diamonds");
        }
        mb_vHost.Log(s + ": tournament reward, rank " + iRank + ", " + iDiamonds + " diamonds");
        PushDetail(s, p);
    }

    private static void _clear(ServerPlayer p)
    {
        ProgressStore.Progress g = ProgressStore.Of(p);
        g.mb_iTournamentType = -1;
        g.mb_iTournamentWins = 0;
        g.mb_vTournamentRecords.Clear();
    }

    // ---------------------------------------------------------------- the bracket

    /// <summary>The card a player shows: the highest level card of the battle deck.</summary>
    private static int _shownCard(ServerPlayer p)
    {
        int iBest = 0, iLevel = -1;
        if (p.mb_vDecks.Count > p.mb_iCurDeck)
        {
            foreach (int iType in p.mb_vDecks[p.mb_iCurDeck])
            {
                ServerCard c = p.FindCard(iType);
                int l = c != null ? c.mb_iLevel : 1;
                if (l > iLevel) { iLevel = l; iBest = iType; }
            }
        }
        return iBest;
    }

    private int _botCard()
    {
        List<int> v = new List<int>();
        foreach (object[] vRow in ConfigRows.Instance.Rows("CardType"))
        {
            if (ConfigRows.Int(vRow[6]) != 0)
                v.Add(ConfigRows.Int(vRow[0]));
        }
        return v.Count > 0 ? v[mb_vRandom.Next(v.Count)] : 101;
    }

    /// <summary>Fills the empty seats with stand-ins and draws the first round.</summary>
    private void _start(Bracket b)
    {
        int iNow = StuffGiver.Now();
        b.mb_bStarted = true;
        for (int i = 0; b.mb_vEntrants.Count < b.mb_iPlayerCount; ++i)
            b.mb_vEntrants.Add(new Entrant { mb_sName = BOT_NAMES[i % BOT_NAMES.Length], mb_iCard = _botCard(), mb_vBracket = b });
        int iRound = 0;
        for (int n = b.mb_iPlayerCount; n > 1; n >>= 1)
            ++iRound;
        for (int r = iRound, iMatches = b.mb_iPlayerCount / 2; r >= 1; --r, iMatches /= 2)
        {
            List<Match> v = new List<Match>();
            for (int i = 0; i < iMatches; ++i)
                v.Add(new Match { mb_iRound = r, mb_iIndex = i });
            b.mb_vRounds[r] = v;
        }
        List<Match> vFirst = b.mb_vRounds[iRound];
        for (int i = 0; i < b.mb_vEntrants.Count && i / 2 < vFirst.Count; ++i)
        {
            Match m = vFirst[i / 2];
            if (i % 2 == 0) m.mb_vA = b.mb_vEntrants[i]; else m.mb_vB = b.mb_vEntrants[i];
            m.mb_iOpenAt = iNow + CREATE_OPP_SECONDS;
            Entrant e = b.mb_vEntrants[i];
            e.mb_iState = (int)AssetHelper.TournamentPlayerState.TPS_CREATE_OPP;
            e.mb_iDeadline = m.mb_iOpenAt;
        }
        mb_vHost.Log("tournament " + b.mb_iID + ": starts with " + b.mb_iPlayerCount + " seats");
        _pushAll(b);
    }

    /// <summary>The opened, unfinished match of an entrant, or null.</summary>
    private static Match _openMatch(Entrant e)
    {
        foreach (List<Match> v in e.mb_vBracket.mb_vRounds.Values)
        {
            foreach (Match m in v)
            {
                if (m.mb_bOpened && !m.mb_bDone && (m.mb_vA == e || m.mb_vB == e))
                    return m;
            }
        }
        return null;
    }

    /// <summary>Both seats known: stand-ins against each other are decided at once, a player who quit
    /// loses, and each player gets the match's record and the time to tap Fight.</summary>
    private void _open(Match m)
    {
        int iNow = StuffGiver.Now();
        m.mb_bOpened = true;
        Entrant a = m.mb_vA, b = m.mb_vB;
        bool bA = a.mb_vPlayer != null && !a.mb_bQuit, bB = b.mb_vPlayer != null && !b.mb_bQuit;
        if (!bA && !bB)
        {
            _finish(m, a.mb_bQuit && !b.mb_bQuit ? b : b.mb_bQuit && !a.mb_bQuit ? a : mb_vRandom.Next(2) == 0 ? a : b);
            return;
        }
        if (a.mb_bQuit || b.mb_bQuit)
        {
            _finish(m, a.mb_bQuit ? b : a);
            return;
        }
        foreach (Entrant e in new[] { a, b })
        {
            if (e.mb_vPlayer == null)
                continue;
            Entrant o = m.Other(e);
            ProgressStore.Of(e.mb_vPlayer).mb_vTournamentRecords.Add(new ST_TournamentBattleRecordEntry_PB { Round = m.mb_iRound, State = RECORD_PENDING, OpponentName = o.mb_sName, CardID = o.mb_iCard });
            e.mb_iState = (int)AssetHelper.TournamentPlayerState.TPS_PRE_BATTLE;
            e.mb_iDeadline = iNow + PREPARE_SECONDS;
            e.mb_bReady = false;
            _push(e);
        }
    }

    /// <summary>The match's battle on the battle server; its players are sent there.</summary>
    private void _battle(Match m)
    {
        BattleFeature vBattles = mb_vHost.Feature<BattleFeature>();
        Entrant a = m.mb_vA.mb_vPlayer != null ? m.mb_vA : m.mb_vB;
        Entrant b = m.Other(a);
        ServerBattle vBattle = vBattles.Create(a.mb_vPlayer, false, b.mb_vPlayer, false, 0);
        vBattle.mb_iResultMode = (int)BattleManager.BattleResultMode.BRM_TOURNAMENT;
        int[] vLimits = { ConfigRows.Int(m.mb_vA.mb_vBracket.mb_vRow[2]), ConfigRows.Int(m.mb_vA.mb_vBracket.mb_vRow[3]), ConfigRows.Int(m.mb_vA.mb_vBracket.mb_vRow[4]), ConfigRows.Int(m.mb_vA.mb_vBracket.mb_vRow[5]) };
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            vSide.mb_vEntry.WinHonor = 0;
            vSide.mb_vEntry.LoseHonor = 0;
            vSide.mb_vEntry.CanGetBattleGold = 0;
            vSide.mb_vEntry.WinChestType = 0;
            if (!vSide.Human)
                vSide.mb_vEntry.PlayerName = b.mb_sName;
            foreach (ST_CardAssetEntry_PB c in vSide.mb_vEntry.CardList)
            {
                int iRarity = CardsFeature.Rarity(c.CardType);
                if (iRarity >= 1 && iRarity <= vLimits.Length && vLimits[iRarity - 1] > 0)
                    c.CardLevel = Math.Min(c.CardLevel, vLimits[iRarity - 1]);
            }
        }
        m.mb_iBattle = vBattle.mb_iID;
        mb_vHost.Log("tournament " + a.mb_vBracket.mb_iID + ": round " + m.mb_iRound + " " + a.mb_sName + " vs " + b.mb_sName + " in battle " + vBattle.mb_iID);
        foreach (Entrant e in new[] { a, b })
        {
            if (e.mb_vPlayer == null)
                continue;
            e.mb_iState = (int)AssetHelper.TournamentPlayerState.TPS_BATTLE;
            ServerSession s = _session(e.mb_vPlayer);
            if (s == null)
                continue;
            PushDetail(s, e.mb_vPlayer);
            MSG_S2C_Transfer2BattleServer_PB t = new MSG_S2C_Transfer2BattleServer_PB();
            t.BattleServerIP = "127.0.0.1";
            t.BattleServerPort = mb_vHost.mb_vPorts.mb_iBattle;
            t.SceneLogicID = vBattle.mb_iID;
            t.Recovery = false;
            s.SendGame(GameServerMessageType.MSG_S2C_TRANSFER2BATTLESERVER, t);
        }
    }

    /// <summary>A tournament battle ended: its winner goes on (a draw against a stand-in goes to the player,
    /// between players to the one seated first).</summary>
    private void _battleEnded(ServerBattle vBattle)
    {
        if (vBattle.mb_iResultMode != (int)BattleManager.BattleResultMode.BRM_TOURNAMENT)
            return;
        foreach (Bracket b in mb_vBrackets)
        {
            foreach (List<Match> v in b.mb_vRounds.Values)
            {
                Match m = v.Find(x => x.mb_iBattle == vBattle.mb_iID && !x.mb_bDone);
                if (m == null)
                    continue;
                ServerBattleSide vWin = vBattle.mb_iWinner >= 0 ? vBattle.mb_vSides[vBattle.mb_iWinner] : vBattle.mb_vSides[0];
                Entrant e = vWin.Human ? (m.mb_vA.mb_vPlayer == vWin.mb_vPlayer ? m.mb_vA : m.mb_vB) : (m.mb_vA.mb_vPlayer == null ? m.mb_vA : m.mb_vB);
                _finish(m, e);
                return;
            }
        }
    }

    /// <summary>A match decided: the records of its players, the loser out (TPS_FINISH), the winner to the
    /// next round (TPS_END until it opens) or, after the final, done as champion.</summary>
    private void _finish(Match m, Entrant vWinner)
    {
        int iNow = StuffGiver.Now();
        m.mb_bDone = true;
        Entrant vLoser = m.Other(vWinner);
        Bracket b = vWinner.mb_vBracket;
        foreach (Entrant e in new[] { vWinner, vLoser })
        {
            if (e.mb_vPlayer == null || e.mb_bQuit)
                continue;
            ProgressStore.Progress g = ProgressStore.Of(e.mb_vPlayer);
            ST_TournamentBattleRecordEntry_PB r = g.mb_vTournamentRecords.Find(x => x.Round == m.mb_iRound);
            if (r != null)
                r.State = (int)(e == vWinner ? BattleManager.BattleResultType.BRT_WIN : BattleManager.BattleResultType.BRT_LOSE);
            if (e == vWinner)
                ++g.mb_iTournamentWins;
            e.mb_iState = (int)(e == vWinner && m.mb_iRound > 1 ? AssetHelper.TournamentPlayerState.TPS_END : AssetHelper.TournamentPlayerState.TPS_FINISH);
            e.mb_iDeadline = iNow;
        }
        if (m.mb_iRound > 1)
        {
            Match vNext = b.mb_vRounds[m.mb_iRound - 1][m.mb_iIndex / 2];
            if (m.mb_iIndex % 2 == 0) vNext.mb_vA = vWinner; else vNext.mb_vB = vWinner;
            vNext.mb_iOpenAt = Math.Max(vNext.mb_iOpenAt, iNow + (vWinner.mb_vPlayer != null ? END_SECONDS : 0));
        }
        else
        {
            mb_vHost.Log("tournament " + b.mb_iID + ": won by " + vWinner.mb_sName);
            mb_vBrackets.Remove(b);
        }
        _push(vWinner);
        _push(vLoser);
    }

    /// <summary>Once a second: brackets whose entry time ran out start, matches whose seats are known open,
    /// and players who did not tap Fight in time forfeit (a player who tapped wins).</summary>
    public void Tick(int iNow)
    {
        foreach (Bracket b in new List<Bracket>(mb_vBrackets))
        {
            if (!b.mb_bStarted)
            {
                if (iNow >= b.mb_iCreateTime + JOIN_WAIT_SECONDS)
                    _start(b);
                continue;
            }
            List<int> vRounds = new List<int>(b.mb_vRounds.Keys);
            vRounds.Sort();
            vRounds.Reverse();
            foreach (int r in vRounds)
            {
                foreach (Match m in b.mb_vRounds[r])
                {
                    if (m.mb_bDone || m.mb_vA == null || m.mb_vB == null)
                        continue;
                    if (!m.mb_bOpened)
                    {
                        if (iNow >= m.mb_iOpenAt)
                            _open(m);
                        continue;
                    }
                    if (m.mb_iBattle != 0)
                        continue;
                    Entrant a = m.mb_vA, c = m.mb_vB;
                    if (iNow < Math.Max(a.mb_iDeadline, c.mb_iDeadline))
                        continue;
                    bool bA = a.mb_vPlayer == null || a.mb_bReady, bC = c.mb_vPlayer == null || c.mb_bReady;
                    _finish(m, bA && !bC ? a : bC && !bA ? c : mb_vRandom.Next(2) == 0 ? a : c);
                }
            }
        }
    }
}
