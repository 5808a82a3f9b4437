// Stand-in for the game's servers, not the servers themselves: one program that plays the update
// and report HTTP server, the auth server, the game server and the battle server on 127.0.0.1
// only, with the client's own framing, Protocol classes and GamePBSerializer, and keeps accounts
// and each player's asset in memory. Every reply is computed from the request and that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The ports the stand-in listens on (all on 127.0.0.1). 0 takes a free port.
/// </summary>
public class GameServerPorts
{
    public int mb_iHttp = 9080;
    public int mb_iAuth = 9000;
    public int mb_iGame = 9001;
    public int mb_iBattle = 9002;

    /// <summary>Ports that the system picks, for tests.</summary>
    public static GameServerPorts Free()
    {
        return new GameServerPorts { mb_iHttp = 0, mb_iAuth = 0, mb_iGame = 0, mb_iBattle = 0 };
    }
}

/// <summary>
/// A feature's part of the server: one class per file (Auth.cs, Login.cs, Sync.cs, later
/// Shop.cs, Cards.cs, Battle.cs, Clan.cs ...). Every class of this assembly that implements it
/// and has a public parameterless constructor is made once at Start and asked to Register its
/// handlers.
/// </summary>
public interface IServerFeature
{
    void Register(GameServerHost vHost);
}

/// <summary>
/// A handler for one message id: the session it came on and the raw protobuf body (read it with
/// vSession.Read&lt;T&gt;). It runs under the host's lock, so it may use Players freely.
/// </summary>
public delegate void ServerHandler(ServerSession vSession, byte[] bBody);

public class GameServerHost
{
    public GameServerPorts mb_vPorts;
    /// <summary>Folder served under /android/ (versionfile, &lt;version&gt;/updatelist, files).</summary>
    public string mb_sUpdateDir;
    /// <summary>The accounts file that gives the starting state; null for none.</summary>
    public string mb_sAccountsFile;
    /// <summary>The HTTP path the error reports are posted to.</summary>
    public string mb_sReportPath = "/report";
    /// <summary>Also log every message received (--trace).</summary>
    public bool mb_bTrace;
    /// <summary>Messages on stdout; tests may turn it off.</summary>
    public bool mb_bVerbose = true;

    public readonly PlayerStore Players = new PlayerStore();
    /// <summary>Answers to HTTP POSTs by path (a feature's web callbacks): the form in, the reply text out; run under the lock.</summary>
    public readonly Dictionary<string, Func<Dictionary<string, byte[]>, string>> HttpPosts = new Dictionary<string, Func<Dictionary<string, byte[]>, string>>();
    /// <summary>All handlers and pushes run under this lock.</summary>
    public readonly object Lock = new object();

    private readonly Dictionary<ushort, ServerHandler> mb_vAuthHandlers = new Dictionary<ushort, ServerHandler>();
    private readonly Dictionary<ushort, ServerHandler> mb_vGameHandlers = new Dictionary<ushort, ServerHandler>();
    private readonly Dictionary<ushort, ServerHandler> mb_vBattleHandlers = new Dictionary<ushort, ServerHandler>();
    private readonly Dictionary<ServerSessionKind, List<Action<ServerSession>>> mb_vOnConnect = new Dictionary<ServerSessionKind, List<Action<ServerSession>>>();
    private readonly List<Action<ServerSession>> mb_vOnClose = new List<Action<ServerSession>>();
    private readonly List<Action> mb_vOnTick = new List<Action>();
    private readonly List<ServerSession> mb_vSessions = new List<ServerSession>();
    private readonly List<IServerFeature> mb_vFeatures = new List<IServerFeature>();
    private readonly List<TcpListener> mb_vListeners = new List<TcpListener>();
    private UpdateHttpServer mb_vHttp;
    private Thread mb_vTickThread;
    private volatile bool mb_bRunning;
    private int mb_iNextSessionID;

    public GameServerHost()
    {
        mb_vPorts = new GameServerPorts();
    }

    public UpdateHttpServer Http { get { return mb_vHttp; } }

    // ---------------------------------------------------------------- auth to game hand-over

    private readonly Dictionary<string, uint> mb_vSessionKeys = new Dictionary<string, uint>();
    private readonly Random mb_vRandom = new Random();

    /// <summary>
    /// A fresh session key for a player who logged in at the auth server; it replaces the
    /// player's older one and stays good for reconnects until the next log in.
    /// </summary>
    public byte[] NewSessionKey(ServerPlayer vPlayer)
    {
        foreach (KeyValuePair<string, uint> vPair in new List<KeyValuePair<string, uint>>(mb_vSessionKeys))
        {
            if (vPair.Value == vPlayer.mb_uiUID)
                mb_vSessionKeys.Remove(vPair.Key);
        }
        byte[] bKey = new byte[16];
        mb_vRandom.NextBytes(bKey);
        mb_vSessionKeys[BitConverter.ToString(bKey)] = vPlayer.mb_uiUID;
        return bKey;
    }

    /// <summary>
    /// The player a session key was given to, or null.
    /// </summary>
    public ServerPlayer CheckSessionKey(byte[] bKey)
    {
        uint uiUID;
        if (bKey == null || !mb_vSessionKeys.TryGetValue(BitConverter.ToString(bKey), out uiUID))
            return null;
        return Players.FindByUID(uiUID);
    }

    // ---------------------------------------------------------------- registration

    public void Register(Protocol.AuthMessageType eType, ServerHandler vHandler) { mb_vAuthHandlers[(ushort)eType] = vHandler; }
    public void Register(Protocol.GameServerMessageType eType, ServerHandler vHandler) { mb_vGameHandlers[(ushort)eType] = vHandler; }
    public void Register(Protocol.BattleMessageType eType, ServerHandler vHandler) { mb_vBattleHandlers[(ushort)eType] = vHandler; }

    /// <summary>Runs right after the client's TMP_MG_HEAD on a new connection of that kind.</summary>
    public void OnConnect(ServerSessionKind eKind, Action<ServerSession> vAction)
    {
        List<Action<ServerSession>> vList;
        if (!mb_vOnConnect.TryGetValue(eKind, out vList))
            mb_vOnConnect[eKind] = vList = new List<Action<ServerSession>>();
        vList.Add(vAction);
    }

    /// <summary>This host's instance of a feature class, or null.</summary>
    public T Feature<T>() where T : class, IServerFeature
    {
        foreach (IServerFeature vFeature in mb_vFeatures)
        {
            if (vFeature is T)
                return (T)vFeature;
        }
        return null;
    }

    /// <summary>Runs when any connection closes.</summary>
    public void OnClose(Action<ServerSession> vAction) { mb_vOnClose.Add(vAction); }

    /// <summary>Runs once a second under the lock (heartbeats, timers).</summary>
    public void OnTick(Action vAction) { mb_vOnTick.Add(vAction); }

    /// <summary>The live sessions of one kind (take the lock while using the list).</summary>
    public List<ServerSession> Sessions(ServerSessionKind eKind)
    {
        List<ServerSession> vList = new List<ServerSession>();
        foreach (ServerSession vSession in mb_vSessions)
        {
            if (vSession.mb_eKind == eKind && !vSession.mb_bClosed)
                vList.Add(vSession);
        }
        return vList;
    }

    // ---------------------------------------------------------------- start and stop

    /// <summary>
    /// Loads the accounts, registers every feature and opens the four listeners on 127.0.0.1.
    /// Ports given as 0 are replaced by the ones the system picked.
    /// </summary>
    public void Start(GameServerPorts vPorts = null)
    {
        if (vPorts != null)
            mb_vPorts = vPorts;
        if (mb_sAccountsFile != null)
            Players.Load(mb_sAccountsFile);

        // Made first, registered after, so a Register may look up another feature.
        foreach (Type vType in typeof(GameServerHost).Assembly.GetTypes())
        {
            if (typeof(IServerFeature).IsAssignableFrom(vType) && !vType.IsAbstract && !vType.IsInterface && vType.GetConstructor(Type.EmptyTypes) != null)
                mb_vFeatures.Add((IServerFeature)Activator.CreateInstance(vType));
        }
        foreach (IServerFeature vFeature in mb_vFeatures)
            vFeature.Register(this);

        mb_bRunning = true;
        mb_vHttp = new UpdateHttpServer(this, mb_sUpdateDir);
        mb_vHttp.mb_sReportPath = mb_sReportPath;
        mb_vPorts.mb_iHttp = mb_vHttp.Start(mb_vPorts.mb_iHttp);
        mb_vPorts.mb_iAuth = _listen(ServerSessionKind.Auth, mb_vPorts.mb_iAuth);
        mb_vPorts.mb_iGame = _listen(ServerSessionKind.Game, mb_vPorts.mb_iGame);
        mb_vPorts.mb_iBattle = _listen(ServerSessionKind.Battle, mb_vPorts.mb_iBattle);

        mb_vTickThread = new Thread(_tickLoop) { IsBackground = true, Name = "server tick" };
        mb_vTickThread.Start();
        Log("listening on 127.0.0.1: http " + mb_vPorts.mb_iHttp + ", auth " + mb_vPorts.mb_iAuth + ", game " + mb_vPorts.mb_iGame + ", battle " + mb_vPorts.mb_iBattle + "; " + Players.Count + " accounts");
    }

    public void Stop()
    {
        mb_bRunning = false;
        foreach (TcpListener vListener in mb_vListeners)
        {
            try { vListener.Stop(); } catch (Exception) { }
        }
        mb_vListeners.Clear();
        if (mb_vHttp != null)
            mb_vHttp.Stop();
        List<ServerSession> vAll;
        lock (Lock)
            vAll = new List<ServerSession>(mb_vSessions);
        foreach (ServerSession vSession in vAll)
            vSession.Close();
    }

    private int _listen(ServerSessionKind eKind, int iPort)
    {
        TcpListener vListener = new TcpListener(IPAddress.Loopback, iPort);
        vListener.Start();
        mb_vListeners.Add(vListener);
        Thread vThread = new Thread(() => _acceptLoop(eKind, vListener)) { IsBackground = true, Name = "accept " + eKind };
        vThread.Start();
        return ((IPEndPoint)vListener.LocalEndpoint).Port;
    }

    private void _acceptLoop(ServerSessionKind eKind, TcpListener vListener)
    {
        while (mb_bRunning)
        {
            TcpClient vClient;
            try
            {
                vClient = vListener.AcceptTcpClient();
            }
            catch (Exception)
            {
                break;
            }
            ServerSession vSession = new ServerSession(this, eKind, vClient, Interlocked.Increment(ref mb_iNextSessionID));
            lock (Lock)
                mb_vSessions.Add(vSession);
            vSession.Start();
        }
    }

    private void _tickLoop()
    {
        while (mb_bRunning)
        {
            Thread.Sleep(1000);
            lock (Lock)
            {
                foreach (Action vAction in mb_vOnTick)
                {
                    try { vAction(); }
                    catch (Exception e) { Log("tick: " + e); }
                }
            }
        }
    }

    // ---------------------------------------------------------------- dispatch

    /// <summary>
    /// Called by a session's reader thread for each frame: runs the handler registered for its
    /// message id, or logs that there is none.
    /// </summary>
    internal void Dispatch(ServerSession vSession, ushort usType, uint uiUser, byte[] bBody)
    {
        Dictionary<ushort, ServerHandler> vTable =
            vSession.mb_eKind == ServerSessionKind.Auth ? mb_vAuthHandlers :
            vSession.mb_eKind == ServerSessionKind.Game ? mb_vGameHandlers : mb_vBattleHandlers;
        lock (Lock)
        {
            ServerHandler vHandler;
            if (!vTable.TryGetValue(usType, out vHandler))
            {
                Log(vSession + ": no handler for " + _name(vSession.mb_eKind, usType) + " (" + bBody.Length + " bytes)");
                return;
            }
            if (mb_bTrace)
                Log(vSession + ": " + _name(vSession.mb_eKind, usType) + " (" + bBody.Length + " bytes)");
            try
            {
                vHandler(vSession, bBody);
            }
            catch (Exception e)
            {
                Log(vSession + ": " + _name(vSession.mb_eKind, usType) + " failed: " + e);
            }
        }
    }

    /// <summary>
    /// Called by the reader thread once the TMP_MG_HEAD is in: runs the OnConnect actions.
    /// </summary>
    internal void Connected(ServerSession vSession)
    {
        Log(vSession + ": connected");
        lock (Lock)
        {
            List<Action<ServerSession>> vList;
            if (!mb_vOnConnect.TryGetValue(vSession.mb_eKind, out vList))
                return;
            foreach (Action<ServerSession> vAction in vList)
            {
                try { vAction(vSession); }
                catch (Exception e) { Log(vSession + ": on connect: " + e); }
            }
        }
    }

    internal void OnSessionClosed(ServerSession vSession)
    {
        Log(vSession + ": closed");
        lock (Lock)
        {
            mb_vSessions.Remove(vSession);
            foreach (Action<ServerSession> vAction in mb_vOnClose)
            {
                try { vAction(vSession); }
                catch (Exception e) { Log(vSession + ": on close: " + e); }
            }
        }
    }

    private static string _name(ServerSessionKind eKind, ushort usType)
    {
        if (eKind == ServerSessionKind.Auth) return ((Protocol.AuthMessageType)usType).ToString();
        if (eKind == ServerSessionKind.Game) return ((Protocol.GameServerMessageType)usType).ToString();
        return ((Protocol.BattleMessageType)usType).ToString();
    }

    public void Log(string sMessage)
    {
        if (mb_bVerbose)
            Console.WriteLine("[server] " + sMessage);
    }

    /// <summary>
    /// The folder holding data/GameLogicData.sql, found by walking up from sStart; null if none.
    /// </summary>
    public static string FindRepoRoot(string sStart)
    {
        DirectoryInfo vDir = new DirectoryInfo(sStart);
        while (vDir != null)
        {
            if (File.Exists(Path.Combine(vDir.FullName, "data", "GameLogicData.sql")))
                return vDir.FullName;
            vDir = vDir.Parent;
        }
        return null;
    }
}
