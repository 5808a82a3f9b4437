// Stand-in for the game's battle server, not the server itself: lockstep relay of the players'
// card actions as one key-frame event a second, with the seed, the decks and the start time the
// clients share; tower reports decide the crowns, the clock and the crowns the end. The simulation
// runs only in the clients.
using System;
using System.Collections.Generic;
using System.Threading;
using Protocol;

/// <summary>
/// One seat of a battle: a player, or the stand-in opponent who places no cards (mb_vPlayer null).
/// </summary>
public class ServerBattleSide
{
    public ServerPlayer mb_vPlayer;
    public int mb_iUID;
    public int mb_iLogicSide;
    /// <summary>The robot program's client (MSG_C2S_BEGIN_BATTLE.Robot): it gets BATTLE_FINISH.</summary>
    public bool mb_bRobot;
    public ServerSession mb_vSession;
    public bool mb_bLoaded;
    public ST_BattelePlayerEntry_PB mb_vEntry;
    public List<int> mb_vBattleCards = new List<int>();

    public bool Human { get { return mb_vPlayer != null; } }
}

/// <summary>
/// One battle: its seats, seed, key-frame log and state.
/// </summary>
public class ServerBattle
{
    public int mb_iID;
    public int mb_iSeed;
    public int mb_iArenaLevel;
    /// <summary>BattleManager.BattleResultMode: 0 ladder, 1 fun.</summary>
    public int mb_iResultMode;
    public ServerBattleSide[] mb_vSides = new ServerBattleSide[2];
    /// <summary>Epoch ms the clients start their clocks at (GetCurrentMs + DelayBeginTime); 0 before.</summary>
    public long mb_lBeginMs;
    public long mb_lCreateMs;
    /// <summary>Every key-frame event sent so far, in order (FrameID = index).</summary>
    public List<ST_KeyFrameEvent_PB> mb_vKeyFrames = new List<ST_KeyFrameEvent_PB>();
    public List<ST_KeyFrameAction_PB> mb_vPending = new List<ST_KeyFrameAction_PB>();
    /// <summary>Towers reported down, as "owner uid:char type".</summary>
    public HashSet<string> mb_vTowersDown = new HashSet<string>();
    public bool mb_bEnded;
    public long mb_lEndMs;
    public bool mb_bTransferred;
    /// <summary>The seat that won, -1 for a draw (set at the end).</summary>
    public int mb_iWinner = -1;

    public bool Started { get { return mb_lBeginMs != 0; } }

    public ServerBattleSide FindSide(int iUID)
    {
        foreach (ServerBattleSide vSide in mb_vSides)
        {
            if (vSide.mb_iUID == iUID)
                return vSide;
        }
        return null;
    }

    public ServerBattleSide Other(ServerBattleSide vSide)
    {
        return mb_vSides[0] == vSide ? mb_vSides[1] : mb_vSides[0];
    }

    /// <summary>Crowns a seat has taken: its opponent's towers down, the king counting three.</summary>
    public int Crowns(ServerBattleSide vSide)
    {
        int iOwner = Other(vSide).mb_iUID;
        if (mb_vTowersDown.Contains(iOwner + ":" + BattleFeature.KING_TOWER))
            return BattleFeature.FULL_CROWN;
        int iCount = 0;
        foreach (int iType in BattleFeature.PRINCESS_TOWERS)
        {
            if (mb_vTowersDown.Contains(iOwner + ":" + iType))
                ++iCount;
        }
        return iCount;
    }
}

/// <summary>
/// Battle server messages (BattleMessageType): LOGIC_START on connect, REQ_LOGIN → ENTER_SCENE,
/// LOADING_FINISH → BEGIN_BATTLE (once every human seat has loaded; again with the past key
/// frames for a recovering client), PLAYER_ACTION folded into the next key frame, TOWER_DOWN,
/// chat relay, heartbeats; a timer sends the key frames and ends the battle (TRANSFER_MAIN,
/// BATTLE_FINISH for robots) and hands its result and record to the game side.
/// </summary>
public class BattleFeature : IServerFeature
{
    /// <summary>Logic frames per key frame: the client's 1 / Time.fixedDeltaTime.</summary>
    public const int KEY_FRAME_STEP = 50;
    /// <summary>The client's fixed step (GameControllerHelper.MAX_APP_UPDATE_INTERVAL) in ms.</summary>
    public const int FRAME_MS = 20;
    public const int KEY_FRAME_MS = KEY_FRAME_STEP * FRAME_MS;
    /// <summary>Ms from BEGIN_BATTLE to the clients' first step (their opening screen).</summary>
    public const int DELAY_BEGIN_MS = 3000;
    /// <summary>A human seat that has not loaded by then is left out of the start.</summary>
    public const int LOAD_WAIT_MS = 30000;
    /// <summary>The client's stage times (BattleManager NormalTime, FastTime, FinalTime), seconds.</summary>
    public const int NORMAL_SECONDS = 120;
    public const int FAST_SECONDS = 60;
    public const int FINAL_SECONDS = 60;
    /// <summary>Key frames keep coming this long after the end, so every client reaches it.</summary>
    public const int END_GRACE_MS = 10000;
    /// <summary>After the end: clients still connected then are sent back to the game server.</summary>
    public const int TRANSFER_MAIN_MS = 30000;
    public const int KING_TOWER = 10003;
    public static readonly int[] PRINCESS_TOWERS = { 10004, 10005 };
    public const int FULL_CROWN = 3;
    /// <summary>The stand-in opponent's uid is this plus the battle id.</summary>
    public const int NO_CARD_UID_BASE = 900000000;

    private GameServerHost mb_vHost;
    private readonly Dictionary<int, ServerBattle> mb_vBattles = new Dictionary<int, ServerBattle>();
    private readonly Random mb_vRandom = new Random();
    private int mb_iNextID = 1;
    private Thread mb_vTimer;

    /// <summary>Runs at a battle's end (under the lock), before its result is kept as a record.</summary>
    public event Action<ServerBattle> Ended;

    public void Register(GameServerHost vHost)
    {
        mb_vHost = vHost;
        vHost.OnConnect(ServerSessionKind.Battle, s => s.SendBattle(BattleMessageType.MSG_B2C_LOGIC_START, null));
        vHost.Register(BattleMessageType.MSG_C2B_REQ_LOGIN, _login);
        vHost.Register(BattleMessageType.MSG_C2B_LOADING_FINISH, _loadingFinish);
        vHost.Register(BattleMessageType.MSG_C2B_BEGIN_BATTLE, (s, b) => { });
        vHost.Register(BattleMessageType.MSG_C2B_PLAYER_ACTION, _action);
        vHost.Register(BattleMessageType.MSG_C2B_REQUEST_BATTLE_TOWER_DOWN, _towerDown);
        vHost.Register(BattleMessageType.MSG_C2B_BATTLE_CHAT, _chat);
        vHost.Register(BattleMessageType.MSG_C2B_HEARTBEAT, (s, b) => { });
        vHost.OnClose(s =>
        {
            ServerBattle vBattle = s.mb_vTag as ServerBattle;
            if (s.mb_eKind != ServerSessionKind.Battle || vBattle == null)
                return;
            foreach (ServerBattleSide vSide in vBattle.mb_vSides)
            {
                if (vSide.mb_vSession == s)
                    vSide.mb_vSession = null;
            }
        });
        mb_vTimer = new Thread(_timerLoop) { IsBackground = true, Name = "battle key frames" };
        mb_vTimer.Start();
    }

    public static long NowMs()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>The battle a player sits in that has not ended, or null.</summary>
    public ServerBattle LiveBattle(uint uiUID)
    {
        foreach (ServerBattle vBattle in mb_vBattles.Values)
        {
            if (!vBattle.mb_bEnded && vBattle.FindSide((int)uiUID) != null)
                return vBattle;
        }
        return null;
    }

    /// <summary>
    /// A new battle of two players (vSecond null: the opponent who places no cards), waiting for
    /// them to connect. The first sits on the blue side.
    /// </summary>
    public ServerBattle Create(ServerPlayer vFirst, bool bFirstRobot, ServerPlayer vSecond, bool bSecondRobot, int iMode)
    {
        ServerBattle vBattle = new ServerBattle();
        vBattle.mb_iID = mb_iNextID++;
        vBattle.mb_iSeed = mb_vRandom.Next(1, int.MaxValue);
        vBattle.mb_iArenaLevel = Math.Max(1, vFirst.mb_iArenaLevel);
        vBattle.mb_iResultMode = iMode == 1 ? 1 : 0;
        vBattle.mb_lCreateMs = NowMs();
        vBattle.mb_vSides[0] = _side(vBattle, vFirst, bFirstRobot, 0, vFirst);
        vBattle.mb_vSides[1] = _side(vBattle, vSecond, bSecondRobot, 1, vFirst);
        mb_vBattles[vBattle.mb_iID] = vBattle;
        mb_vHost.Log("battle " + vBattle.mb_iID + ": " + _name(vBattle.mb_vSides[0]) + " vs " + _name(vBattle.mb_vSides[1]) + ", seed " + vBattle.mb_iSeed);
        return vBattle;
    }

    private static string _name(ServerBattleSide vSide)
    {
        return vSide.Human ? vSide.mb_vPlayer.mb_sUserName : "no-card opponent";
    }

    private ServerBattleSide _side(ServerBattle vBattle, ServerPlayer vPlayer, bool bRobot, int iLogicSide, ServerPlayer vDeckOwner)
    {
        ServerBattleSide vSide = new ServerBattleSide();
        vSide.mb_vPlayer = vPlayer;
        vSide.mb_bRobot = bRobot;
        vSide.mb_iLogicSide = iLogicSide;
        vSide.mb_iUID = vPlayer != null ? (int)vPlayer.mb_uiUID : NO_CARD_UID_BASE + vBattle.mb_iID;
        // The stand-in opponent shows the deck of the player it faces, and never plays it.
        ServerPlayer vOwner = vPlayer ?? vDeckOwner;
        List<int> vDeck = vOwner.mb_vDecks.Count > vOwner.mb_iCurDeck ? vOwner.mb_vDecks[vOwner.mb_iCurDeck] : new List<int>();
        vSide.mb_vBattleCards.AddRange(vDeck);

        ST_BattelePlayerEntry_PB e = new ST_BattelePlayerEntry_PB();
        e.UID = vSide.mb_iUID;
        e.LogicSide = iLogicSide;
        e.PlayerName = vPlayer != null ? (vPlayer.mb_sCharName ?? vPlayer.mb_sUserName) : "Bot";
        e.AllianceName = "";
        e.PlayerLevel = vOwner.mb_iLevel;
        e.CurHonorCount = vPlayer != null ? vPlayer.mb_iHonor : vDeckOwner.mb_iHonor;
        foreach (int iType in vDeck)
        {
            ServerCard c = vOwner.FindCard(iType);
            e.CardList.Add(new ST_CardAssetEntry_PB { CardType = iType, CardLevel = c != null ? c.mb_iLevel : 1 });
        }
        bool bLadder = vBattle.mb_iResultMode == 0;
        e.WinHonor = bLadder ? MatchFeature.WIN_HONOR : 0;
        e.LoseHonor = bLadder && vPlayer != null ? -Math.Min(MatchFeature.LOSE_HONOR, vPlayer.mb_iHonor) : 0;
        e.CanGetBattleGold = MatchFeature.WIN_GOLD_BASE + MatchFeature.WIN_GOLD_PER_ARENA * vBattle.mb_iArenaLevel;
        e.WinChestType = MatchFeature.WIN_CHEST_TYPE;
        e.Robot = vPlayer == null || bRobot;
        vSide.mb_vEntry = e;
        return vSide;
    }

    // ---------------------------------------------------------------- messages

    private void _login(ServerSession vSession, byte[] bBody)
    {
        MSG_C2B_Login_PB vRequest = vSession.Read<MSG_C2B_Login_PB>(bBody);
        ServerBattle vBattle = LiveBattle((uint)vRequest.Uid);
        ServerBattleSide vSide = vBattle != null ? vBattle.FindSide(vRequest.Uid) : null;
        if (vSide == null || !vSide.Human)
        {
            mb_vHost.Log(vSession + ": battle log in of uid " + vRequest.Uid + " who is in no battle");
            vSession.SendBattle(BattleMessageType.MSG_B2C_ENTER_SCENE, new MSG_B2C_EnterScene_PB { Result = false, Arenalevel = 0 });
            return;
        }
        if (vSide.mb_vSession != null && vSide.mb_vSession != vSession)
            vSide.mb_vSession.Close();
        vSession.mb_vPlayer = vSide.mb_vPlayer;
        vSession.mb_vTag = vBattle;
        vSide.mb_vSession = vSession;
        vSide.mb_bLoaded = false;
        mb_vHost.Log(vSession + ": in battle " + vBattle.mb_iID + (vRequest.Recovery ? " (recovery)" : ""));
        vSession.SendBattle(BattleMessageType.MSG_B2C_ENTER_SCENE, new MSG_B2C_EnterScene_PB { Result = true, Arenalevel = vBattle.mb_iArenaLevel });
    }

    private void _loadingFinish(ServerSession vSession, byte[] bBody)
    {
        ServerBattle vBattle = vSession.mb_vTag as ServerBattle;
        if (vBattle == null || vBattle.mb_bEnded)
            return;
        ServerBattleSide vSide = vBattle.FindSide((int)vSession.UID);
        if (vSide == null || vSide.mb_vSession != vSession)
            return;
        vSide.mb_bLoaded = true;
        if (vBattle.Started)
        {
            // A client back in a running battle: the key frames so far, to fast-forward through.
            _sendBegin(vBattle, vSide, true);
            return;
        }
        _tryStart(vBattle, false);
    }

    /// <summary>Starts the battle once every human seat has loaded (or the wait ran out).</summary>
    private void _tryStart(ServerBattle vBattle, bool bWaitOver)
    {
        bool bAny = false;
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            if (vSide.Human && vSide.mb_bLoaded)
                bAny = true;
            else if (vSide.Human && !bWaitOver)
                return;
        }
        if (!bAny)
            return;
        vBattle.mb_lBeginMs = NowMs() + DELAY_BEGIN_MS;
        mb_vHost.Log("battle " + vBattle.mb_iID + ": begins");
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            if (vSide.mb_vSession != null && vSide.mb_bLoaded)
                _sendBegin(vBattle, vSide, false);
        }
    }

    private void _sendBegin(ServerBattle vBattle, ServerBattleSide vSide, bool bRecover)
    {
        MSG_B2C_BeginBattle_PB m = new MSG_B2C_BeginBattle_PB();
        m.KeyFrameStep = KEY_FRAME_STEP;
        long lDelay = vBattle.mb_lBeginMs - NowMs();
        m.DelayBeginTime = bRecover ? (int)Math.Max(0, lDelay) : DELAY_BEGIN_MS;
        m.BeginTimeStamp = vBattle.mb_iSeed;
        foreach (ServerBattleSide s in vBattle.mb_vSides)
            m.PlayerList.Add(s.mb_vEntry);
        m.BattleCardList.AddRange(vSide.mb_vBattleCards);
        m.ResultMode = vBattle.mb_iResultMode;
        m.RecoverOffline = bRecover && lDelay < 0;
        if (m.RecoverOffline)
        {
            m.RealBattleBeginTime = (ulong)vBattle.mb_lBeginMs;
            m.List.AddRange(vBattle.mb_vKeyFrames);
            m.LatestKeyFrame = vBattle.mb_vKeyFrames.Count - 1;
        }
        vSide.mb_vSession.SendBattle(BattleMessageType.MSG_B2C_BEGIN_BATTLE, m);
    }

    private void _action(ServerSession vSession, byte[] bBody)
    {
        ServerBattle vBattle = vSession.mb_vTag as ServerBattle;
        if (vBattle == null || !vBattle.Started || vBattle.mb_bEnded)
            return;
        ServerBattleSide vSide = vBattle.FindSide((int)vSession.UID);
        MSG_C2B_PlayerAction_PB vRequest = vSession.Read<MSG_C2B_PlayerAction_PB>(bBody);
        // Only a card of the seat's own battle deck is relayed.
        if (vSide == null || vRequest.OpType != 0 || !vSide.mb_vBattleCards.Contains(vRequest.CardType))
        {
            mb_vHost.Log(vSession + ": refused action " + vRequest.OpType + " card " + vRequest.CardType);
            return;
        }
        ServerCard vCard = vSide.mb_vPlayer.FindCard(vRequest.CardType);
        mb_vHost.Log("battle " + vBattle.mb_iID + ": " + _name(vSide) + " plays card " + vRequest.CardType + " at key frame " + vBattle.mb_vKeyFrames.Count);
        vBattle.mb_vPending.Add(new ST_KeyFrameAction_PB
        {
            OpType = 0,
            UID = vSide.mb_iUID,
            CardType = vRequest.CardType,
            Position = vRequest.Position ?? new ST_Vector3Int_PB(),
            CardLevel = vCard != null ? vCard.mb_iLevel : 1,
        });
    }

    private void _towerDown(ServerSession vSession, byte[] bBody)
    {
        ServerBattle vBattle = vSession.mb_vTag as ServerBattle;
        if (vBattle == null || !vBattle.Started || vBattle.mb_bEnded)
            return;
        MSG_C2B_BattleTowerDown_PB vRequest = vSession.Read<MSG_C2B_BattleTowerDown_PB>(bBody);
        bool bTower = vRequest.TowerType == KING_TOWER || Array.IndexOf(PRINCESS_TOWERS, vRequest.TowerType) >= 0;
        if (!bTower || vBattle.FindSide(vRequest.TowerOwner) == null)
            return;
        if (vBattle.mb_vTowersDown.Add(vRequest.TowerOwner + ":" + vRequest.TowerType))
            mb_vHost.Log("battle " + vBattle.mb_iID + ": tower " + vRequest.TowerType + " of " + vRequest.TowerOwner + " down");
        if (vRequest.TowerType == KING_TOWER)
            _end(vBattle);
    }

    private void _chat(ServerSession vSession, byte[] bBody)
    {
        ServerBattle vBattle = vSession.mb_vTag as ServerBattle;
        ServerBattleSide vSide = vBattle != null ? vBattle.FindSide((int)vSession.UID) : null;
        if (vSide == null)
            return;
        MSG_C2B_BattleChat_PB vRequest = vSession.Read<MSG_C2B_BattleChat_PB>(bBody);
        ServerBattleSide vOther = vBattle.Other(vSide);
        if (vOther.mb_vSession != null)
            vOther.mb_vSession.SendBattle(BattleMessageType.MSG_B2C_BATTLE_CHAT, new MSG_B2C_BattleChat_PB { ChatID = vRequest.ChatID });
    }

    // ---------------------------------------------------------------- clock

    private void _timerLoop()
    {
        while (true)
        {
            Thread.Sleep(FRAME_MS);
            lock (mb_vHost.Lock)
            {
                try { Tick(NowMs()); }
                catch (Exception e) { mb_vHost.Log("battle timer: " + e); }
            }
        }
    }

    /// <summary>
    /// Sends the key frames that are due at lNow, ends battles by their clock, and drops the
    /// battles that are over. Caller holds the host lock.
    /// </summary>
    public void Tick(long lNow)
    {
        foreach (ServerBattle vBattle in new List<ServerBattle>(mb_vBattles.Values))
        {
            if (!vBattle.Started)
            {
                if (lNow - vBattle.mb_lCreateMs > LOAD_WAIT_MS)
                {
                    _tryStart(vBattle, true);
                    if (!vBattle.Started)
                    {
                        mb_vHost.Log("battle " + vBattle.mb_iID + ": nobody came");
                        mb_vBattles.Remove(vBattle.mb_iID);
                    }
                }
                continue;
            }
            // Key frame k closes KEY_FRAME_MS after the k-th second of the clients' clock.
            while (lNow >= vBattle.mb_lBeginMs + (long)(vBattle.mb_vKeyFrames.Count + 1) * KEY_FRAME_MS
                && (!vBattle.mb_bEnded || lNow < vBattle.mb_lEndMs + END_GRACE_MS))
            {
                _sendKeyFrame(vBattle);
                if (!vBattle.mb_bEnded)
                    _checkClock(vBattle);
            }
            if (vBattle.mb_bEnded && !vBattle.mb_bTransferred && lNow >= vBattle.mb_lEndMs + TRANSFER_MAIN_MS)
            {
                vBattle.mb_bTransferred = true;
                foreach (ServerBattleSide vSide in vBattle.mb_vSides)
                {
                    if (vSide.mb_vSession != null)
                        vSide.mb_vSession.SendBattle(BattleMessageType.MSG_B2C_TRANSFER_MAIN, null);
                }
                mb_vBattles.Remove(vBattle.mb_iID);
            }
        }
    }

    private void _sendKeyFrame(ServerBattle vBattle)
    {
        ST_KeyFrameEvent_PB vEvent = new ST_KeyFrameEvent_PB();
        vEvent.FrameID = vBattle.mb_vKeyFrames.Count;
        // The clients never run the actions of event 0 (their key frame 1 skips it): keep them
        // for event 1.
        if (vEvent.FrameID > 0)
        {
            vEvent.ActionList.AddRange(vBattle.mb_vPending);
            vBattle.mb_vPending.Clear();
        }
        vBattle.mb_vKeyFrames.Add(vEvent);
        MSG_B2C_KeyFrameEvent_PB m = new MSG_B2C_KeyFrameEvent_PB { Event = vEvent };
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            if (vSide.mb_vSession != null && vSide.mb_bLoaded)
                vSide.mb_vSession.SendBattle(BattleMessageType.MSG_B2C_BATTLE_EVENT, m);
        }
    }

    /// <summary>
    /// The clients' stages by key-frame seconds: at the end of the fast stage a crown lead ends
    /// the battle; in sudden death the first lead does; at its end it is a draw if none.
    /// </summary>
    private void _checkClock(ServerBattle vBattle)
    {
        int iSeconds = vBattle.mb_vKeyFrames.Count;
        bool bLead = vBattle.Crowns(vBattle.mb_vSides[0]) != vBattle.Crowns(vBattle.mb_vSides[1]);
        if ((iSeconds >= NORMAL_SECONDS + FAST_SECONDS && bLead) || iSeconds >= NORMAL_SECONDS + FAST_SECONDS + FINAL_SECONDS)
            _end(vBattle);
    }

    private void _end(ServerBattle vBattle)
    {
        if (vBattle.mb_bEnded)
            return;
        vBattle.mb_bEnded = true;
        vBattle.mb_lEndMs = NowMs();
        int iBlue = vBattle.Crowns(vBattle.mb_vSides[0]);
        int iRed = vBattle.Crowns(vBattle.mb_vSides[1]);
        vBattle.mb_iWinner = iBlue > iRed ? 0 : iRed > iBlue ? 1 : -1;
        mb_vHost.Log("battle " + vBattle.mb_iID + ": ends " + iBlue + ":" + iRed + " after " + vBattle.mb_vKeyFrames.Count + " key frames");
        if (Ended != null)
            Ended(vBattle);
        foreach (ServerBattleSide vSide in vBattle.mb_vSides)
        {
            if (vSide.mb_bRobot && vSide.mb_vSession != null)
                vSide.mb_vSession.SendBattle(BattleMessageType.MSG_B2C_BATTLE_FINISH, null);
        }
    }

    /// <summary>Ends a battle now (e.g. both players left it); its result is kept as for any end.</summary>
    public void End(ServerBattle vBattle)
    {
        _end(vBattle);
    }
}
