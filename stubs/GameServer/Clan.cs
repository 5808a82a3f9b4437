// Stand-in for the game's game server (clans and player profiles), not the server itself: the
// clans kept in memory (members and titles, the event list that carries join requests, chat,
// card requests and friendly battles), every change pushed as MSG_S2C_CLAN_ASSET to each online
// member. Costs and limits come from the rows the client reads (CardContribute, CardType,
// ClanFlagList, ClanLocationList) and from the SYSTEM_CONFIG push (the create cost).
using System;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// One member of a clan: the player and the title (GUIClanManager.ClanTitleType 0 chief .. 3 member).
/// </summary>
public class ServerClanMember
{
    public ServerPlayer mb_vPlayer;
    public int mb_iTitle;
    /// <summary>Cards given to other members.</summary>
    public int mb_iContribute;
}

/// <summary>
/// A clan: its settings, members and events.
/// </summary>
public class ServerClan
{
    public int mb_iID;
    public string mb_sName = "";
    public int mb_iFlag = 1;
    public string mb_sSlogan = "";
    public int mb_iEnterType;
    public int mb_iEnterHonor;
    public int mb_iLocation = 1;
    public List<ServerClanMember> mb_vMembers = new List<ServerClanMember>();
    public List<ST_ClanEventEntry_PB> mb_vEvents = new List<ST_ClanEventEntry_PB>();
    public int mb_iNextEventID = 1;

    public ServerClanMember Find(uint uiUID)
    {
        return mb_vMembers.Find(m => m.mb_vPlayer.mb_uiUID == uiUID);
    }

    public int Honor
    {
        get
        {
            int iHonor = 0;
            foreach (ServerClanMember m in mb_vMembers)
                iHonor += m.mb_vPlayer.mb_iHonor;
            return iHonor;
        }
    }
}

/// <summary>
/// A player's clan-side state: the clan and the cool-downs of MSG_S2C_CLAN_LOG_INFO.
/// </summary>
public class ServerClanLog
{
    public int mb_iClanID;
    /// <summary>Epoch seconds when the last notice, card request and contribution were made.</summary>
    public long mb_lMessageTime;
    public long mb_lCardRequestTime;
    public long mb_lContributeDayStart;
    /// <summary>Contribution points given since mb_lContributeDayStart (normal 1, rare 10).</summary>
    public int mb_iContributeCount;
    /// <summary>Cards donated in all.</summary>
    public int mb_iDonateCount;
}

/// <summary>
/// Profiles and clans: PLAYER_PROFILE, the clan list, search, detail, create, join/apply, approve, quit,
/// kick and titles, chat, notices, online count, card requests and donations, friendly
/// battles and settings.
/// </summary>
public class ClanFeature : IServerFeature
{
    public const int MAX_MEMBERS = 50;
    public const int MAX_EVENTS = 50;
    public const int LIST_COUNT = 20;
    public const int MIN_NAME = 3;
    public const int SERVER_ID = 1;
    public const int CARD_REQUEST_SECONDS = 8 * 3600;
    public const int MESSAGE_SECONDS = 24 * 3600;
    public const int CONTRIBUTE_DAY_SECONDS = 24 * 3600;
    /// <summary>Contribution points a rare card counts for (a normal one counts 1), as the client reckons.</summary>
    public const int RARE_POINTS = 10;
    public const int RARITY_NORMAL = 1;
    public const int RARITY_RARE = 2;
    /// <summary>GUIHelper.LOCATION_ANY_ID: a search for any location.</summary>
    public const int LOCATION_ANY = 999999;

    public const int TITLE_CHIEF = 0;
    public const int TITLE_VICE_CHIEF = 1;
    public const int TITLE_ELITE = 2;
    public const int TITLE_NORMAL = 3;

    public const int EVENT_REQUEST_JOIN = 0;
    public const int EVENT_TALK = 1;
    public const int EVENT_ALLOWED_JOIN = 2;
    public const int EVENT_BATTLE = 3;
    public const int EVENT_CARD_REQUEST = 4;
    public const int EVENT_QUIT = 5;

    public const int ENTER_ALL = 0;
    public const int ENTER_ALLOW = 1;
    public const int ENTER_DENY = 2;

    private GameServerHost mb_vHost;
    private readonly Dictionary<int, ServerClan> mb_vClans = new Dictionary<int, ServerClan>();
    private readonly Dictionary<uint, ServerClanLog> mb_vLogs = new Dictionary<uint, ServerClanLog>();
    private int mb_iNextClanID = 1001;
    /// <summary>The friendly battles under way: battle id → the clan and the challenge event.</summary>
    private readonly Dictionary<int, KeyValuePair<int, int>> mb_vFriendly = new Dictionary<int, KeyValuePair<int, int>>();

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.Register(GameServerMessageType.MSG_C2S_PLAYER_PROFILE, _profile);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_LIST, _list);
        vHost.Register(GameServerMessageType.MSG_C2S_SEARCH_CLAN, _search);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_DETAIL, _detail);
        vHost.Register(GameServerMessageType.MSG_C2S_CREATE_CLAN, _create);
        vHost.Register(GameServerMessageType.MSG_C2S_JOIN_CLAN, _join);
        vHost.Register(GameServerMessageType.MSG_C2S_OP_JOIN_CLAN, _opJoin);
        vHost.Register(GameServerMessageType.MSG_C2S_QUIT_CLAN, _quit);
        vHost.Register(GameServerMessageType.MSG_C2S_KICK_MEMBER, _kick);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_CHANGE_TITLE, _changeTitle);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_TALK, _talk);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_MESSAGE, _message);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_ONLINE, _online);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_CARD_REQUEST, _cardRequest);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_CARD_CONTRIBUTE, _contribute);
        vHost.Register(GameServerMessageType.MSG_C2S_UPDATE_CLAN, _update);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_BATTLE, _battle);
        vHost.Register(GameServerMessageType.MSG_C2S_CANCEL_CLAN_BATTLE, _cancelBattle);
        vHost.Register(GameServerMessageType.MSG_C2S_BEGIN_CLAN_BATTLE, _beginBattle);
        vHost.Register(GameServerMessageType.MSG_C2S_CLAN_FRIEND_BATTLE_RECORD, _battleRecord);
        vHost.Register(GameServerMessageType.MSG_C2S_FRIEND_BATTLE_REPLAY, _battleReplay);
        vHost.Feature<BattleFeature>().Ended += _battleEnded;
        // After log in: the player's clan (or none) and the clan log.
        vHost.Feature<SyncFeature>().Steps.Add((s, p) => { PushAsset(s, p); PushLog(s, p); });
    }

    // ---------------------------------------------------------------- state

    public static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>The clan-side state of a player (made on first use).</summary>
    public ServerClanLog Log(ServerPlayer p)
    {
        ServerClanLog vLog;
        if (!mb_vLogs.TryGetValue(p.mb_uiUID, out vLog))
            mb_vLogs[p.mb_uiUID] = vLog = new ServerClanLog();
        return vLog;
    }

    /// <summary>The clan a player is in, or null.</summary>
    public ServerClan ClanOf(ServerPlayer p)
    {
        ServerClan vClan;
        return p != null && mb_vClans.TryGetValue(Log(p).mb_iClanID, out vClan) ? vClan : null;
    }

    public ServerClan FindClan(int iID)
    {
        ServerClan vClan;
        return mb_vClans.TryGetValue(iID, out vClan) ? vClan : null;
    }

    public IEnumerable<ServerClan> Clans { get { return mb_vClans.Values; } }

    private ServerSession _sessionOf(ServerPlayer p)
    {
        foreach (ServerSession s in mb_vHost.Sessions(ServerSessionKind.Game))
        {
            if (s.mb_vPlayer == p)
                return s;
        }
        return null;
    }

    private static bool _configHas(string sTable, int iID)
    {
        return ConfigRows.Instance.Rows(sTable).Exists(r => ConfigRows.Int(r[0]) == iID);
    }

    /// <summary>The CardContribute row of an arena level (the last row for a higher one).</summary>
    private static object[] _contributeRow(int iArena)
    {
        List<object[]> vRows = ConfigRows.Instance.Rows("CardContribute");
        object[] vBest = null;
        foreach (object[] r in vRows)
        {
            if (ConfigRows.Int(r[0]) <= Math.Max(1, iArena) && (vBest == null || ConfigRows.Int(r[0]) > ConfigRows.Int(vBest[0])))
                vBest = r;
        }
        return vBest;
    }

    private void _tip(ServerSession s, string sText)
    {
        mb_vHost.Log(s + ": refused: " + sText);
        s.SendGame(GameServerMessageType.MSG_S2C_TIP, new MSG_S2C_Tip_PB { TipContent = sText });
    }

    private ST_ClanEventEntry_PB _addEvent(ServerClan c, int iType, ServerPlayer vSource, string sPara)
    {
        ST_ClanEventEntry_PB e = new ST_ClanEventEntry_PB();
        e.EventID = c.mb_iNextEventID++;
        e.Type = iType;
        e.SourceUID = (int)vSource.mb_uiUID;
        e.Para = sPara ?? "";
        e.TimeStamp = (int)Now();
        c.mb_vEvents.Add(e);
        while (c.mb_vEvents.Count > MAX_EVENTS)
            c.mb_vEvents.RemoveAt(0);
        return e;
    }

    // ---------------------------------------------------------------- messages

    public ST_ClanCommonInfo_PB Common(ServerClan c)
    {
        return new ST_ClanCommonInfo_PB { ClanID = c.mb_iID, Name = c.mb_sName, Honor = c.Honor, Current = c.mb_vMembers.Count, Max = MAX_MEMBERS, Tag = c.mb_iFlag };
    }

    public ST_ClanDetailInfo_PB Detail(ServerClan c)
    {
        ST_ClanDetailInfo_PB d = new ST_ClanDetailInfo_PB();
        d.CommonInfo = Common(c);
        d.Slogan = c.mb_sSlogan ?? "";
        d.LocationType = c.mb_iLocation;
        d.EnterType = c.mb_iEnterType;
        d.EnterHonor = c.mb_iEnterHonor;
        d.RefreshTimeStamp = (ulong)Now();
        d.ServerID = SERVER_ID;
        foreach (ServerClanMember m in c.mb_vMembers)
        {
            d.WeeklyContribute += m.mb_iContribute;
            d.MemberList.Add(new ST_ClanMemberEntry_PB
            {
                UID = (int)m.mb_vPlayer.mb_uiUID,
                Title = m.mb_iTitle,
                Name = m.mb_vPlayer.mb_sCharName ?? "",
                Honor = m.mb_vPlayer.mb_iHonor,
                Contribute = m.mb_iContribute,
                Level = m.mb_vPlayer.mb_iLevel,
            });
        }
        foreach (ST_ClanEventEntry_PB e in c.mb_vEvents)
        {
            // A copy: the client turns the time stamp into an age in place.
            ST_ClanEventEntry_PB x = new ST_ClanEventEntry_PB { EventID = e.EventID, Type = e.Type, SourceUID = e.SourceUID, Para = e.Para, TimeStamp = e.TimeStamp };
            x.TargetUIDList.AddRange(e.TargetUIDList);
            foreach (ST_ClanEventTargetPara_PB t in e.TargetParaList)
                x.TargetParaList.Add(new ST_ClanEventTargetPara_PB { UID = t.UID, Para = t.Para });
            d.EventList.Add(x);
        }
        return d;
    }

    /// <summary>MSG_S2C_CLAN_ASSET: the player's clan, or none.</summary>
    public void PushAsset(ServerSession s, ServerPlayer p)
    {
        ServerClan c = ClanOf(p);
        s.SendGame(GameServerMessageType.MSG_S2C_CLAN_ASSET, new MSG_S2C_ClanAsset_PB { ClanInfo = c == null ? null : Detail(c) });
    }

    /// <summary>MSG_S2C_CLAN_LOG_INFO: seconds left of each cool-down and today's contribution count.</summary>
    public void PushLog(ServerSession s, ServerPlayer p)
    {
        ServerClanLog l = Log(p);
        long lNow = Now();
        if (lNow - l.mb_lContributeDayStart >= CONTRIBUTE_DAY_SECONDS)
        {
            l.mb_lContributeDayStart = lNow;
            l.mb_iContributeCount = 0;
        }
        MSG_S2C_ClanLogAsset m = new MSG_S2C_ClanLogAsset();
        m.ClanMessageTimeStamp = (int)Math.Max(0, l.mb_lMessageTime + MESSAGE_SECONDS - lNow);
        m.CardRequestTimeStamp = (int)Math.Max(0, l.mb_lCardRequestTime + CARD_REQUEST_SECONDS - lNow);
        m.ContributeCardTimeStamp = (int)Math.Max(0, l.mb_lContributeDayStart + CONTRIBUTE_DAY_SECONDS - lNow);
        m.ContributeCardCount = l.mb_iContributeCount;
        if (l.mb_lMessageTime == 0) m.ClanMessageTimeStamp = 0;
        if (l.mb_lCardRequestTime == 0) m.CardRequestTimeStamp = 0;
        s.SendGame(GameServerMessageType.MSG_S2C_CLAN_LOG_INFO, m);
    }

    /// <summary>Pushes the clan to every member who is online.</summary>
    public void PushToMembers(ServerClan c)
    {
        foreach (ServerClanMember m in c.mb_vMembers)
        {
            ServerSession s = _sessionOf(m.mb_vPlayer);
            if (s != null)
                PushAsset(s, m.mb_vPlayer);
        }
    }

    // ---------------------------------------------------------------- profile

    private void _profile(ServerSession s, byte[] b)
    {
        if (s.mb_vPlayer == null)
            return;
        MSG_C2S_PlayerProfile_PB r = s.Read<MSG_C2S_PlayerProfile_PB>(b);
        ServerPlayer p = mb_vHost.Players.FindByUID((uint)r.UID);
        if (p == null)
        {
            _tip(s, "no player " + r.UID);
            return;
        }
        s.SendGame(GameServerMessageType.MSG_S2C_PLAYER_PROFILE, new MSG_S2C_PlayerProfile_PB { Profile = Profile(p) });
    }

    public ST_PlayerProfile_PB Profile(ServerPlayer p)
    {
        ST_PlayerProfile_PB v = new ST_PlayerProfile_PB();
        v.UID = (int)p.mb_uiUID;
        v.Name = p.mb_sCharName ?? "";
        v.ArenaLevel = Math.Max(1, p.mb_iArenaLevel);
        v.Honor = p.mb_iHonor;
        v.Level = p.mb_iLevel;
        v.WinCount = p.mb_iWinCount;
        v.FavCard = p.mb_iFavoriteCard != 0 ? p.mb_iFavoriteCard : (p.mb_vCards.Count > 0 ? p.mb_vCards[0].mb_iType : 0);
        v.ThreeCrownWin = p.mb_iThreeCrownWinCount;
        v.OwnCard = p.mb_vCards.Count;
        v.HistoryMaxHonor = Math.Max(p.mb_iHighestHonor, p.mb_iHonor);
        v.DonateCount = Log(p).mb_iDonateCount;
        if (p.mb_iCurDeck >= 0 && p.mb_iCurDeck < p.mb_vDecks.Count)
        {
            foreach (int iType in p.mb_vDecks[p.mb_iCurDeck])
            {
                ServerCard c = p.FindCard(iType);
                if (c != null && v.BattleCardList.Count < 8)
                    v.BattleCardList.Add(new ST_CardAssetEntry_PB { CardType = c.mb_iType, CardLevel = c.mb_iLevel, CardFragment = c.mb_iFragment });
            }
        }
        ServerClan vClan = ClanOf(p);
        v.AllianceID = vClan != null ? vClan.mb_iID : 0;
        v.AllianceName = vClan != null ? vClan.mb_sName : "";
        v.AllianceIcon = vClan != null ? vClan.mb_iFlag : 0;
        v.AlliancePosition = vClan != null ? vClan.Find(p.mb_uiUID).mb_iTitle : TITLE_NORMAL;
        return v;
    }

    // ---------------------------------------------------------------- browse, create, join, quit

    private void _list(ServerSession s, byte[] b)
    {
        if (s.mb_vPlayer == null)
            return;
        MSG_S2C_ClanList_PB m = new MSG_S2C_ClanList_PB();
        List<ServerClan> v = new List<ServerClan>(mb_vClans.Values);
        v.Sort((x, y) => y.Honor.CompareTo(x.Honor));
        foreach (ServerClan c in v)
        {
            if (m.ClanList.Count < LIST_COUNT)
                m.ClanList.Add(Common(c));
        }
        s.SendGame(GameServerMessageType.MSG_S2C_CLAN_LIST, m);
    }

    /// <summary>
    /// By a part of the name (any case), the location (LOCATION_ANY for all), the member count
    /// range, the clan's honor at least EnterHonor, and with OnlyAllowed only clans the player may
    /// join or apply to now.
    /// </summary>
    private void _search(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_SearchClan_PB r = s.Read<MSG_C2S_SearchClan_PB>(b);
        string sName = (r.Name ?? "").Trim();
        MSG_S2C_ClanList_PB m = new MSG_S2C_ClanList_PB();
        foreach (ServerClan c in mb_vClans.Values)
        {
            if (sName.Length > 0 && c.mb_sName.IndexOf(sName, StringComparison.OrdinalIgnoreCase) < 0)
                continue;
            if (r.LocationType != LOCATION_ANY && r.LocationType != 0 && c.mb_iLocation != r.LocationType)
                continue;
            if (r.PlayerMax > 0 && (c.mb_vMembers.Count < r.PlayerMin || c.mb_vMembers.Count > r.PlayerMax))
                continue;
            if (c.Honor < r.EnterHonor)
                continue;
            if (r.OnlyAllowed && (c.mb_iEnterType == ENTER_DENY || c.mb_iEnterHonor > p.mb_iHonor || c.mb_vMembers.Count >= MAX_MEMBERS))
                continue;
            if (m.ClanList.Count < LIST_COUNT)
                m.ClanList.Add(Common(c));
        }
        s.SendGame(GameServerMessageType.MSG_S2C_SEARCH_CLAN, m);
    }

    private void _detail(ServerSession s, byte[] b)
    {
        if (s.mb_vPlayer == null)
            return;
        MSG_C2S_ClanDetailInfo_PB r = s.Read<MSG_C2S_ClanDetailInfo_PB>(b);
        ServerClan c = FindClan(r.ClanID);
        if (c == null)
        {
            s.SendGame(GameServerMessageType.MSG_S2C_INVALID_CLAN, new MSG_S2C_InvalidClan_PB { ClanID = r.ClanID });
            return;
        }
        s.SendGame(GameServerMessageType.MSG_S2C_CLAN_DETAIL, new MSG_S2C_ClanDetailInfo_PB { ClanInfo = Detail(c) });
    }

    private void _create(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_CreateClan_PB r = s.Read<MSG_C2S_CreateClan_PB>(b);
        string sName = (r.Name ?? "").Trim();
        if (ClanOf(p) != null) { _tip(s, "already in a clan"); return; }
        if (p.mb_ulGold < (ulong)AssetPushes.CREATE_CLAN_COST) { _tip(s, "not enough gold"); return; }
        if (sName.Length < MIN_NAME) { _tip(s, "name too short"); return; }
        foreach (ServerClan o in mb_vClans.Values)
        {
            if (string.Equals(o.mb_sName, sName, StringComparison.OrdinalIgnoreCase)) { _tip(s, "name taken"); return; }
        }
        if (!_configHas("ClanFlagList", r.Flag)) { _tip(s, "no such flag"); return; }
        if (!_configHas("ClanLocationList", r.Location) || r.Location == LOCATION_ANY) { _tip(s, "no such location"); return; }
        if (r.TypeCondition < ENTER_ALL || r.TypeCondition > ENTER_DENY) { _tip(s, "no such join rule"); return; }

        p.mb_ulGold -= (ulong)AssetPushes.CREATE_CLAN_COST;
        ServerClan c = new ServerClan
        {
            mb_iID = mb_iNextClanID++,
            mb_sName = sName,
            mb_iFlag = r.Flag,
            mb_sSlogan = r.Slogan ?? "",
            mb_iEnterType = r.TypeCondition,
            mb_iEnterHonor = Math.Max(0, r.HonorCondition),
            mb_iLocation = r.Location,
        };
        c.mb_vMembers.Add(new ServerClanMember { mb_vPlayer = p, mb_iTitle = TITLE_CHIEF });
        mb_vClans[c.mb_iID] = c;
        Log(p).mb_iClanID = c.mb_iID;
        mb_vHost.Log(s + ": created clan " + c.mb_iID + " \"" + c.mb_sName + "\"");
        AssetPushes.Cash(s, p);
        PushAsset(s, p);
        PushLog(s, p);
    }

    /// <summary>
    /// Join at once (enter type ALL) or post a request event for the chief and vice chiefs (ALLOW).
    /// </summary>
    private void _join(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_JoinClan_PB r = s.Read<MSG_C2S_JoinClan_PB>(b);
        ServerClan c = FindClan(r.ClanID);
        if (c == null) { s.SendGame(GameServerMessageType.MSG_S2C_INVALID_CLAN, new MSG_S2C_InvalidClan_PB { ClanID = r.ClanID }); return; }
        if (ClanOf(p) != null) { _tip(s, "already in a clan"); return; }
        if (c.mb_vMembers.Count >= MAX_MEMBERS) { _tip(s, "the clan is full"); return; }
        if (p.mb_iHonor < c.mb_iEnterHonor) { _tip(s, "not enough honor"); return; }
        if (c.mb_iEnterType == ENTER_DENY) { _tip(s, "the clan takes no one"); return; }
        if (c.mb_iEnterType == ENTER_ALLOW)
        {
            c.mb_vEvents.RemoveAll(e => e.Type == EVENT_REQUEST_JOIN && e.SourceUID == (int)p.mb_uiUID);
            string sTip = (r.Tip ?? "").Replace("|", " ");
            _addEvent(c, EVENT_REQUEST_JOIN, p, sTip + "|" + p.mb_uiUID + "|" + (p.mb_sCharName ?? "").Replace("|", " ") + "|" + p.mb_iHonor + "|" + p.mb_iLevel);
            mb_vHost.Log(s + ": asks to join clan " + c.mb_iID);
            PushToMembers(c);
            return;
        }
        _addMember(c, p);
    }

    private void _addMember(ServerClan c, ServerPlayer p)
    {
        c.mb_vMembers.Add(new ServerClanMember { mb_vPlayer = p, mb_iTitle = TITLE_NORMAL });
        Log(p).mb_iClanID = c.mb_iID;
        c.mb_vEvents.RemoveAll(e => e.Type == EVENT_REQUEST_JOIN && e.SourceUID == (int)p.mb_uiUID);
        _addEvent(c, EVENT_ALLOWED_JOIN, p, p.mb_sCharName ?? "");
        mb_vHost.Log(p.mb_sUserName + " joined clan " + c.mb_iID);
        PushToMembers(c);
        ServerSession s = _sessionOf(p);
        if (s != null)
            PushLog(s, p);
    }

    private void _opJoin(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_OpJoinClan_PB r = s.Read<MSG_C2S_OpJoinClan_PB>(b);
        ServerClan c = ClanOf(p);
        ServerClanMember me = c != null ? c.Find(p.mb_uiUID) : null;
        if (c == null || c.mb_iID != r.ClanID) { _tip(s, "not your clan"); return; }
        if (me.mb_iTitle > TITLE_VICE_CHIEF) { _tip(s, "only the chief and vice chiefs decide"); return; }
        ST_ClanEventEntry_PB e = c.mb_vEvents.Find(x => x.EventID == r.EventID && x.Type == EVENT_REQUEST_JOIN);
        if (e == null) { _tip(s, "no such request"); return; }
        c.mb_vEvents.Remove(e);
        ServerPlayer vApplicant = mb_vHost.Players.FindByUID((uint)e.SourceUID);
        if (r.Allowed && vApplicant != null && ClanOf(vApplicant) == null && c.mb_vMembers.Count < MAX_MEMBERS)
        {
            _addMember(c, vApplicant);
            return;
        }
        mb_vHost.Log(s + ": " + (r.Allowed ? "could not take" : "rejected") + " uid " + e.SourceUID);
        PushToMembers(c);
    }

    /// <summary>
    /// Takes a player out of the clan; the clan goes when its last member does, and a leaving
    /// chief hands over to the highest-ranked member left.
    /// </summary>
    private void _remove(ServerClan c, ServerPlayer p)
    {
        ServerClanMember m = c.Find(p.mb_uiUID);
        if (m == null)
            return;
        c.mb_vMembers.Remove(m);
        Log(p).mb_iClanID = 0;
        if (c.mb_vMembers.Count == 0)
        {
            mb_vClans.Remove(c.mb_iID);
            mb_vHost.Log("clan " + c.mb_iID + " is gone");
            return;
        }
        if (m.mb_iTitle == TITLE_CHIEF)
        {
            ServerClanMember vNext = c.mb_vMembers[0];
            foreach (ServerClanMember o in c.mb_vMembers)
            {
                if (o.mb_iTitle < vNext.mb_iTitle)
                    vNext = o;
            }
            vNext.mb_iTitle = TITLE_CHIEF;
        }
        _addEvent(c, EVENT_QUIT, p, p.mb_sCharName ?? "");
        PushToMembers(c);
    }

    private void _quit(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        ServerClan c = ClanOf(p);
        if (c == null) { if (p != null) _tip(s, "not in a clan"); return; }
        _remove(c, p);
        mb_vHost.Log(s + ": left clan " + c.mb_iID);
        s.SendGame(GameServerMessageType.MSG_S2C_LEAVE_CLAN, null);
        PushAsset(s, p);
    }

    // ---------------------------------------------------------------- titles and kicks

    private void _kick(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_KickMember_PB r = s.Read<MSG_C2S_KickMember_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null || c.mb_iID != r.ClanID) { _tip(s, "not your clan"); return; }
        ServerClanMember me = c.Find(p.mb_uiUID);
        ServerClanMember vTarget = c.Find((uint)r.UID);
        if (vTarget == null || vTarget == me) { _tip(s, "no such member"); return; }
        if (me.mb_iTitle > TITLE_ELITE || me.mb_iTitle >= vTarget.mb_iTitle) { _tip(s, "you do not outrank this member"); return; }
        _remove(c, vTarget.mb_vPlayer);
        mb_vHost.Log(s + ": kicked uid " + r.UID + " from clan " + c.mb_iID);
        ServerSession t = _sessionOf(vTarget.mb_vPlayer);
        if (t != null)
        {
            t.SendGame(GameServerMessageType.MSG_S2C_LEAVE_CLAN, null);
            PushAsset(t, vTarget.mb_vPlayer);
        }
    }

    /// <summary>
    /// A member may change the title of a lower-ranked one to any title still below their own
    /// (a chief may make vice chiefs); the chief title never changes hands here.
    /// </summary>
    private void _changeTitle(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanChangeTitle_PB r = s.Read<MSG_C2S_ClanChangeTitle_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        ServerClanMember me = c.Find(p.mb_uiUID);
        ServerClanMember vTarget = c.Find((uint)r.UID);
        if (vTarget == null || vTarget == me) { _tip(s, "no such member"); return; }
        if (r.Title < TITLE_VICE_CHIEF || r.Title > TITLE_NORMAL) { _tip(s, "no such title"); return; }
        if (me.mb_iTitle >= vTarget.mb_iTitle || me.mb_iTitle >= r.Title || me.mb_iTitle > TITLE_VICE_CHIEF) { _tip(s, "you do not outrank this member"); return; }
        vTarget.mb_iTitle = r.Title;
        mb_vHost.Log(s + ": uid " + r.UID + " is now title " + r.Title);
        PushToMembers(c);
    }

    // ---------------------------------------------------------------- chat, notices, online

    private void _talk(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanTalk_PB r = s.Read<MSG_C2S_ClanTalk_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        string sText = (r.Content ?? "").Trim();
        if (sText.Length == 0)
            return;
        _addEvent(c, EVENT_TALK, p, sText);
        mb_vHost.Log(s + ": clan " + c.mb_iID + " chat: " + sText);
        PushToMembers(c);
    }

    /// <summary>
    /// A notice from the chief or a vice chief, once a day: posted in the clan's feed as a chat
    /// line "title: content" from its sender, so every member sees it.
    /// </summary>
    private void _message(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanMessage_PB r = s.Read<MSG_C2S_ClanMessage_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        if (c.Find(p.mb_uiUID).mb_iTitle > TITLE_VICE_CHIEF) { _tip(s, "only the chief and vice chiefs send notices"); return; }
        ServerClanLog l = Log(p);
        if (l.mb_lMessageTime != 0 && Now() - l.mb_lMessageTime < MESSAGE_SECONDS) { _tip(s, "one notice a day"); return; }
        string sTitle = (r.Title ?? "").Trim();
        string sContent = (r.Content ?? "").Trim();
        if (sTitle.Length == 0 || sContent.Length == 0) { _tip(s, "empty notice"); return; }
        l.mb_lMessageTime = Now();
        _addEvent(c, EVENT_TALK, p, sTitle + ": " + sContent);
        mb_vHost.Log(s + ": clan " + c.mb_iID + " notice: " + sTitle);
        PushToMembers(c);
        PushLog(s, p);
    }

    private void _online(ServerSession s, byte[] b)
    {
        ServerClan c = ClanOf(s.mb_vPlayer);
        if (c == null)
            return;
        int iOnline = 0;
        foreach (ServerClanMember m in c.mb_vMembers)
        {
            if (_sessionOf(m.mb_vPlayer) != null)
                ++iOnline;
        }
        s.SendGame(GameServerMessageType.MSG_S2C_CLAN_ONLINE, new MSG_S2C_ClanOnline_PB { Online = iOnline });
    }

    // ---------------------------------------------------------------- card request and donation

    private void _cardRequest(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanCard_PB r = s.Read<MSG_C2S_ClanCard_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        ServerClanLog l = Log(p);
        if (l.mb_lCardRequestTime != 0 && Now() - l.mb_lCardRequestTime < CARD_REQUEST_SECONDS) { _tip(s, "wait before the next request"); return; }
        if (p.FindCard(r.CardTypeID) == null) { _tip(s, "you do not own this card"); return; }
        int iRarity = CardsFeature.Rarity(r.CardTypeID);
        object[] vRow = _contributeRow(p.mb_iArenaLevel);
        if (vRow == null || (iRarity != RARITY_NORMAL && iRarity != RARITY_RARE)) { _tip(s, "this card cannot be requested"); return; }
        int iMax = ConfigRows.Int(iRarity == RARITY_NORMAL ? vRow[3] : vRow[4]);
        l.mb_lCardRequestTime = Now();
        c.mb_vEvents.RemoveAll(e => e.Type == EVENT_CARD_REQUEST && e.SourceUID == (int)p.mb_uiUID);
        _addEvent(c, EVENT_CARD_REQUEST, p, r.CardTypeID + "|0|" + iMax);
        mb_vHost.Log(s + ": requests card " + r.CardTypeID + " (up to " + iMax + ")");
        PushToMembers(c);
        PushLog(s, p);
    }

    /// <summary>
    /// A member gives one card (fragment) of the requested type: the donor loses it and gains the
    /// row's gold and exp, the requester gains it; limits per request and per day as the client
    /// shows them.
    /// </summary>
    private void _contribute(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanCardContribute_PB r = s.Read<MSG_C2S_ClanCardContribute_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        ST_ClanEventEntry_PB e = c.mb_vEvents.Find(x => x.EventID == r.EventID && x.Type == EVENT_CARD_REQUEST);
        if (e == null) { _tip(s, "no such request"); return; }
        string[] v = e.Para.Split('|');
        int iType = int.Parse(v[0]);
        int iCur = int.Parse(v[1]);
        int iMax = int.Parse(v[2]);
        if (iType != r.CardType) { _tip(s, "another card was asked for"); return; }
        if (e.SourceUID == (int)p.mb_uiUID) { _tip(s, "your own request"); return; }
        if (iCur >= iMax) { _tip(s, "the request is full"); return; }
        ServerCard vMine = p.FindCard(iType);
        if (vMine == null || vMine.mb_iFragment < 1) { _tip(s, "you have no spare card of this type"); return; }
        ServerPlayer vTo = mb_vHost.Players.FindByUID((uint)e.SourceUID);
        ServerClanMember vToMember = vTo != null ? c.Find(vTo.mb_uiUID) : null;
        if (vToMember == null) { _tip(s, "the requester left the clan"); return; }
        int iRarity = CardsFeature.Rarity(iType);
        object[] vRow = _contributeRow(p.mb_iArenaLevel);
        bool bRare = iRarity == RARITY_RARE;
        int iPerRequest = ConfigRows.Int(bRare ? vRow[2] : vRow[1]);
        int iPoints = bRare ? RARE_POINTS : 1;
        ST_ClanEventTargetPara_PB vMineCount = null;
        foreach (ST_ClanEventTargetPara_PB t in e.TargetParaList)
        {
            if (t.UID == (int)p.mb_uiUID)
                vMineCount = t;
        }
        int iGiven = vMineCount == null ? 0 : int.Parse(vMineCount.Para);
        if (iGiven >= iPerRequest) { _tip(s, "you gave to this request already"); return; }
        ServerClanLog l = Log(p);
        if (Now() - l.mb_lContributeDayStart >= CONTRIBUTE_DAY_SECONDS)
        {
            l.mb_lContributeDayStart = Now();
            l.mb_iContributeCount = 0;
        }
        if (l.mb_iContributeCount + iPoints > ConfigRows.Int(vRow[9])) { _tip(s, "no more donations today"); return; }

        vMine.mb_iFragment -= 1;
        ServerCard vTheirs = vTo.FindCard(iType);
        if (vTheirs == null)
            vTo.mb_vCards.Add(vTheirs = new ServerCard { mb_iType = iType, mb_iLevel = 1, mb_iFragment = 0, mb_bNew = true });
        vTheirs.mb_iFragment += 1;
        p.mb_ulGold += (ulong)ConfigRows.Int(bRare ? vRow[7] : vRow[5]);
        p.mb_iExp += ConfigRows.Int(bRare ? vRow[8] : vRow[6]);
        l.mb_iContributeCount += iPoints;
        ++l.mb_iDonateCount;
        c.Find(p.mb_uiUID).mb_iContribute += 1;
        e.Para = iType + "|" + (iCur + 1) + "|" + iMax;
        if (vMineCount == null)
            e.TargetParaList.Add(vMineCount = new ST_ClanEventTargetPara_PB { UID = (int)p.mb_uiUID, Para = "0" });
        vMineCount.Para = (iGiven + 1).ToString();
        if (!e.TargetUIDList.Contains((int)p.mb_uiUID))
            e.TargetUIDList.Add((int)p.mb_uiUID);
        mb_vHost.Log(s + ": gave card " + iType + " to uid " + vTo.mb_uiUID + " (" + (iCur + 1) + "/" + iMax + ")");

        AssetPushes.Cards(s, p);
        AssetPushes.Cash(s, p);
        AssetPushes.PlayerProperty(s, p);
        PushLog(s, p);
        ServerSession t2 = _sessionOf(vTo);
        if (t2 != null)
            AssetPushes.Cards(t2, vTo);
        PushToMembers(c);
    }

    // ---------------------------------------------------------------- settings

    private void _update(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_UpdateClan_PB r = s.Read<MSG_C2S_UpdateClan_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null || c.mb_iID != r.ClanID) { _tip(s, "not your clan"); return; }
        if (c.Find(p.mb_uiUID).mb_iTitle > TITLE_VICE_CHIEF) { _tip(s, "only the chief and vice chiefs change settings"); return; }
        if (!_configHas("ClanFlagList", r.Flag)) { _tip(s, "no such flag"); return; }
        if (!_configHas("ClanLocationList", r.Location) || r.Location == LOCATION_ANY) { _tip(s, "no such location"); return; }
        if (r.TypeCondition < ENTER_ALL || r.TypeCondition > ENTER_DENY) { _tip(s, "no such join rule"); return; }
        c.mb_iFlag = r.Flag;
        c.mb_iLocation = r.Location;
        c.mb_iEnterType = r.TypeCondition;
        c.mb_iEnterHonor = Math.Max(0, r.HonorCondition);
        c.mb_sSlogan = r.Slogan ?? "";
        mb_vHost.Log(s + ": clan " + c.mb_iID + " settings: flag " + c.mb_iFlag + ", location " + c.mb_iLocation + ", type " + c.mb_iEnterType + ", honor " + c.mb_iEnterHonor);
        PushToMembers(c);
    }

    // ---------------------------------------------------------------- friendly battle

    private void _battle(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanBattle_PB r = s.Read<MSG_C2S_ClanBattle_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        // One open challenge per player: "-1|tip" (record -1 = waiting).
        c.mb_vEvents.RemoveAll(e => e.Type == EVENT_BATTLE && e.SourceUID == (int)p.mb_uiUID && e.Para.StartsWith("-1|"));
        _addEvent(c, EVENT_BATTLE, p, "-1|" + (r.Tip ?? "").Replace("|", " "));
        mb_vHost.Log(s + ": challenges clan " + c.mb_iID);
        PushToMembers(c);
    }

    private void _cancelBattle(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_CancelClanBattle_PB r = s.Read<MSG_C2S_CancelClanBattle_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        if (c.mb_vEvents.RemoveAll(e => e.EventID == r.EventID && e.Type == EVENT_BATTLE && e.SourceUID == (int)p.mb_uiUID) == 0) { _tip(s, "no such challenge"); return; }
        PushToMembers(c);
    }

    /// <summary>
    /// Another member takes the challenge: the event shows the battle under way ("0|tip", the taker
    /// in TargetUIDList) and both players are sent to the battle server in a clan friendly battle
    /// (BattleManager.BattleResultMode.BRM_CLANFRIENDLY): no honor, gold or chest either way.
    /// </summary>
    private void _beginBattle(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_BeginClanBattle_PB r = s.Read<MSG_C2S_BeginClanBattle_PB>(b);
        ServerClan c = ClanOf(p);
        if (c == null) { _tip(s, "not in a clan"); return; }
        ST_ClanEventEntry_PB e = c.mb_vEvents.Find(x => x.EventID == r.EventID && x.Type == EVENT_BATTLE && x.Para.StartsWith("-1|"));
        if (e == null) { _tip(s, "no such challenge"); return; }
        if (e.SourceUID == (int)p.mb_uiUID) { _tip(s, "your own challenge"); return; }
        ServerPlayer vChallenger = mb_vHost.Players.FindByUID((uint)e.SourceUID);
        ServerSession vOther = vChallenger != null ? _sessionOf(vChallenger) : null;
        BattleFeature vBattles = mb_vHost.Feature<BattleFeature>();
        if (vOther == null || vBattles == null) { _tip(s, "the challenger is not online"); return; }
        if (vBattles.LiveBattle(p.mb_uiUID) != null || vBattles.LiveBattle(vChallenger.mb_uiUID) != null) { _tip(s, "already in a battle"); return; }
        ServerBattle vBattle = vBattles.Create(vChallenger, false, p, false, 0);
        vBattle.mb_iResultMode = (int)BattleManager.BattleResultMode.BRM_CLANFRIENDLY;
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            vSide.mb_vEntry.WinHonor = 0;
            vSide.mb_vEntry.LoseHonor = 0;
            vSide.mb_vEntry.CanGetBattleGold = 0;
            vSide.mb_vEntry.WinChestType = 0;
            vSide.mb_vEntry.AllianceName = c.mb_sName;
        }
        e.Para = "0" + e.Para.Substring(2);
        e.TargetUIDList.Clear();
        e.TargetUIDList.Add((int)p.mb_uiUID);
        mb_vFriendly[vBattle.mb_iID] = new KeyValuePair<int, int>(c.mb_iID, e.EventID);
        mb_vHost.Log(s + ": takes the challenge of uid " + e.SourceUID + ": battle " + vBattle.mb_iID);
        PushToMembers(c);
        foreach (ServerSession t in new[] { vOther, s })
        {
            MSG_S2C_Transfer2BattleServer_PB m = new MSG_S2C_Transfer2BattleServer_PB();
            m.BattleServerIP = "127.0.0.1";
            m.BattleServerPort = mb_vHost.mb_vPorts.mb_iBattle;
            m.SceneLogicID = vBattle.mb_iID;
            m.Recovery = false;
            t.SendGame(GameServerMessageType.MSG_S2C_TRANSFER2BATTLESERVER, m);
        }
    }

    /// <summary>A friendly battle ended: its event now names the record (the battle's id, as ReplayFeature keeps it).</summary>
    private void _battleEnded(ServerBattle vBattle)
    {
        KeyValuePair<int, int> v;
        if (!mb_vFriendly.TryGetValue(vBattle.mb_iID, out v))
            return;
        mb_vFriendly.Remove(vBattle.mb_iID);
        ServerClan c = FindClan(v.Key);
        ST_ClanEventEntry_PB e = c != null ? c.mb_vEvents.Find(x => x.EventID == v.Value) : null;
        if (e == null)
            return;
        e.Para = vBattle.mb_iID.ToString();
        PushToMembers(c);
    }

    /// <summary>A friendly battle's record of the player's clan, or null.</summary>
    private ServerBattleRecord _friendlyRecord(ServerPlayer p, int iRecordID)
    {
        ServerClan c = ClanOf(p);
        ReplayFeature vReplays = mb_vHost.Feature<ReplayFeature>();
        if (c == null || vReplays == null || !c.mb_vEvents.Exists(e => e.Type == EVENT_BATTLE && e.Para == iRecordID.ToString()))
            return null;
        return vReplays.Find(iRecordID);
    }

    /// <summary>MSG_C2S_CLAN_FRIEND_BATTLE_RECORD {Record} → the record as its first seat sees it (or the asker's own seat).</summary>
    private void _battleRecord(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_ClanFriendBattleRecord_PB r = s.Read<MSG_C2S_ClanFriendBattleRecord_PB>(b);
        ServerBattleRecord vRecord = _friendlyRecord(p, r.Record);
        if (vRecord == null) { _tip(s, "no such friendly battle"); return; }
        ST_Record_PB m = vRecord.ToPB(Math.Max(0, vRecord.Seat(p.mb_uiUID)));
        s.SendGame(GameServerMessageType.MSG_S2C_CLAN_FRIEND_BATTLE_RECORD, new MSG_S2C_ClanFriendBattleRecord_PB { Record = m });
    }

    /// <summary>MSG_C2S_FRIEND_BATTLE_REPLAY {RecordID} → MSG_S2C_BATTLE_REPLAY with the seed and the key frames.</summary>
    private void _battleReplay(ServerSession s, byte[] b)
    {
        ServerPlayer p = s.mb_vPlayer;
        if (p == null)
            return;
        MSG_C2S_PlayRecord_PB r = s.Read<MSG_C2S_PlayRecord_PB>(b);
        ServerBattleRecord vRecord = _friendlyRecord(p, r.RecordID);
        if (vRecord == null) { _tip(s, "no such friendly battle"); return; }
        ++vRecord.mb_iWatchCount;
        s.SendGame(GameServerMessageType.MSG_S2C_BATTLE_REPLAY, vRecord.ToPlayRecord());
    }
}
