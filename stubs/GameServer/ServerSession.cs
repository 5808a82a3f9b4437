// Stand-in for the game's servers (one client connection), not the servers themselves: the
// client's own TCP framing, read and written with the client's head classes (TMP_MG_HEAD,
// CA_MG_HEAD, CS_MG_HEAD), MiscUtil's big-endian reader/writer and GamePBSerializer.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using MiscUtil.Conversion;
using MiscUtil.IO;
using ProtoBuf;

/// <summary>
/// Which listener a connection came in on.
/// </summary>
public enum ServerSessionKind
{
    Auth = 2,
    Game = 3,
    Battle = 4,
}

/// <summary>
/// One client connection. A reader thread parses frames and hands each to the host, which runs
/// the registered handler under its lock. Sends may come from any thread.
/// </summary>
public class ServerSession
{
    public const int AUTH_HEAD_SIZE = 8;
    public const int GAME_HEAD_SIZE = 12;

    public readonly ServerSessionKind mb_eKind;
    public readonly int mb_iID;
    /// <summary>The session type the client's TMP_MG_HEAD named (2 auth, 3 game, 4 battle).</summary>
    public ushort mb_usNotifiedType;
    /// <summary>The logged-in player (game and battle sessions), null before login.</summary>
    public ServerPlayer mb_vPlayer;
    /// <summary>Free slot for a feature's per-connection state (e.g. the battle it is in).</summary>
    public object mb_vTag;
    public bool mb_bClosed;

    private readonly GameServerHost mb_vHost;
    private readonly TcpClient mb_vClient;
    private readonly NetworkStream mb_vStream;
    private readonly GamePBSerializer mb_vSerializer = new GamePBSerializer();
    private readonly object mb_vSendLock = new object();
    private Thread mb_vThread;

    public ServerSession(GameServerHost vHost, ServerSessionKind eKind, TcpClient vClient, int iID)
    {
        mb_vHost = vHost;
        mb_eKind = eKind;
        mb_vClient = vClient;
        mb_vClient.NoDelay = true;
        mb_vStream = vClient.GetStream();
        mb_iID = iID;
    }

    public uint UID { get { return mb_vPlayer != null ? mb_vPlayer.mb_uiUID : 0; } }

    public override string ToString()
    {
        return mb_eKind + "#" + mb_iID + (mb_vPlayer != null ? "(" + mb_vPlayer.mb_sUserName + ")" : "");
    }

    public void Start()
    {
        mb_vThread = new Thread(_run) { IsBackground = true, Name = "session " + this };
        mb_vThread.Start();
    }

    private void _run()
    {
        try
        {
            // First the bare 4-byte TMP_MG_HEAD (size 4, session type) the client sends on connect.
            byte[] bTmp = _readExactly(4);
            if (bTmp == null)
                return;
            TMP_MG_HEAD vTmp = new TMP_MG_HEAD();
            vTmp.TmpDecode(_reader(bTmp));
            mb_usNotifiedType = vTmp.mb_usSesstionType;
            if (vTmp.mb_usSize != 4 || mb_usNotifiedType != (ushort)mb_eKind)
                mb_vHost.Log(this + ": session head size " + vTmp.mb_usSize + " type " + mb_usNotifiedType + " on the " + mb_eKind + " port");
            mb_vHost.Connected(this);

            int iHead = mb_eKind == ServerSessionKind.Auth ? AUTH_HEAD_SIZE : GAME_HEAD_SIZE;
            while (!mb_bClosed)
            {
                byte[] bHead = _readExactly(iHead);
                if (bHead == null)
                    break;
                ushort usSize;
                ushort usType;
                uint uiUser;
                if (mb_eKind == ServerSessionKind.Auth)
                {
                    CA_MG_HEAD vHead = new CA_MG_HEAD();
                    vHead.CADecode(_reader(bHead));
                    usSize = vHead.mb_usSize;
                    usType = vHead.mb_usMsgType;
                    uiUser = vHead.mb_uiCharID;
                }
                else
                {
                    CS_MG_HEAD vHead = new CS_MG_HEAD();
                    vHead.CSDecode(_reader(bHead));
                    usSize = vHead.mb_usSize;
                    usType = vHead.mb_usMsgType;
                    uiUser = vHead.mb_uiUserID;
                }
                if (usSize < iHead)
                {
                    mb_vHost.Log(this + ": bad frame size " + usSize);
                    break;
                }
                byte[] bBody = usSize > iHead ? _readExactly(usSize - iHead) : new byte[0];
                if (bBody == null)
                    break;
                mb_vHost.Dispatch(this, usType, uiUser, bBody);
            }
        }
        catch (Exception e)
        {
            if (!mb_bClosed)
                mb_vHost.Log(this + ": " + e.GetType().Name + ": " + e.Message);
        }
        finally
        {
            Close();
        }
    }

    private static EndianBinaryReader _reader(byte[] b)
    {
        return new EndianBinaryReader(EndianBitConverter.Big, new MemoryStream(b));
    }

    private byte[] _readExactly(int iCount)
    {
        byte[] b = new byte[iCount];
        int iRead = 0;
        while (iRead < iCount)
        {
            int n = mb_vStream.Read(b, iRead, iCount - iRead);
            if (n <= 0)
                return null;
            iRead += n;
        }
        return b;
    }

    /// <summary>
    /// Reads a request body with the client's serializer.
    /// </summary>
    public T Read<T>(byte[] bBody) where T : class
    {
        return mb_vSerializer.Deserialize(new MemoryStream(bBody), null, typeof(T)) as T;
    }

    /// <summary>
    /// Sends one auth frame (CA_MG_HEAD, charID 0) with an optional protobuf body.
    /// </summary>
    public void SendAuth(Protocol.AuthMessageType eType, IExtensible vBody)
    {
        _send((ushort)eType, vBody, true);
    }

    /// <summary>
    /// Sends one game frame (CS_MG_HEAD with the player's uid, seq 0).
    /// </summary>
    public void SendGame(Protocol.GameServerMessageType eType, IExtensible vBody)
    {
        _send((ushort)eType, vBody, false);
    }

    /// <summary>
    /// Sends one battle frame (CS_MG_HEAD, as the game server's).
    /// </summary>
    public void SendBattle(Protocol.BattleMessageType eType, IExtensible vBody)
    {
        _send((ushort)eType, vBody, false);
    }

    /// <summary>
    /// Sends a game frame whose body is given as bytes (e.g. the zlib-packed rank lists).
    /// </summary>
    public void SendGameRaw(Protocol.GameServerMessageType eType, byte[] bBody)
    {
        _sendFrame((ushort)eType, bBody, false);
    }

    private void _send(ushort usType, IExtensible vBody, bool bAuth)
    {
        byte[] bBody = new byte[0];
        if (vBody != null)
        {
            MemoryStream vBodyStream = new MemoryStream();
            mb_vSerializer.Serialize(vBodyStream, vBody);
            bBody = vBodyStream.ToArray();
        }
        _sendFrame(usType, bBody, bAuth);
    }

    private void _sendFrame(ushort usType, byte[] bBody, bool bAuth)
    {
        int iHead = bAuth ? AUTH_HEAD_SIZE : GAME_HEAD_SIZE;
        if (iHead + bBody.Length > ushort.MaxValue)
            throw new InvalidOperationException("frame too long for its u16 size: " + usType);
        MemoryStream vFrame = new MemoryStream();
        EndianBinaryWriter vWriter = new EndianBinaryWriter(EndianBitConverter.Big, vFrame);
        if (bAuth)
        {
            CA_MG_HEAD vHead = new CA_MG_HEAD();
            vHead.mb_usSize = (ushort)(iHead + bBody.Length);
            vHead.mb_usMsgType = usType;
            vHead.mb_uiCharID = 0;
            vHead.CAEncode(vWriter);
        }
        else
        {
            CS_MG_HEAD vHead = new CS_MG_HEAD();
            vHead.mb_usSize = (ushort)(iHead + bBody.Length);
            vHead.mb_usMsgType = usType;
            vHead.mb_uiUserID = UID;
            vHead.mb_uiSeq = 0;
            vHead.CSEncode(vWriter);
        }
        vWriter.Flush();
        vFrame.Write(bBody, 0, bBody.Length);
        byte[] bFrame = vFrame.ToArray();
        lock (mb_vSendLock)
        {
            if (mb_bClosed)
                return;
            try
            {
                mb_vStream.Write(bFrame, 0, bFrame.Length);
            }
            catch (Exception)
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Closes the connection once; the host drops it from its lists and tells the features.
    /// </summary>
    public void Close()
    {
        lock (mb_vSendLock)
        {
            if (mb_bClosed)
                return;
            mb_bClosed = true;
        }
        try { mb_vClient.Close(); } catch (Exception) { }
        mb_vHost.OnSessionClosed(this);
    }
}
