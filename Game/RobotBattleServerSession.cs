/*
 * A network session that lets a scripted robot client talk to a battle server: it frames incoming
 * bytes into messages, hands each one to its owning Robot, and keeps the connection alive.
 * ProcessRecvedMessage splits the receive buffer into 12-byte big-endian headers and bodies, and
 * _handleRecvMessage routes each message by type to a handler that calls back into OwnerRobot.
 * Update runs every frame and drives three timers: the receive timeout, the periodic heartbeat and
 * the connect-wait timeout. The first two only run after a logic-start message has set
 * mb_bLogicStart, and CloseSocket clears that flag again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using MiscUtil.Conversion;
using MiscUtil.IO;
using Protocol;
using ProtoBuf;

public class RobotBattleServerSession : ToolKitNWConnector
{
    public string mb_vUserName = null;
    public string mb_vUserPassword = null;
    public uint mb_uiUserID = 0;
    /// <summary>
    /// Cleared to null by Reset; the code shown never sets it to anything else.
    /// </summary>
    public byte[] mb_vSessionKey = null;
    /// <summary>
    /// Gates the receive-timeout and heartbeat checks in Update; only _handleLogicStartMessage sets
    /// it, and Init and CloseSocket clear it.
    /// </summary>
    public bool mb_bLogicStart = false;

    /// <summary>
    /// Must be assigned before logic starts, because Update and the message handlers call it
    /// without a null check.
    /// </summary>
    public Robot OwnerRobot = null;

    private float mb_fLastSyncHeartBeatTime = 0;

    /// <summary>
    /// Per-packet-type traffic counters, filled by RecordPack and keyed by type in
    /// mb_vDebugPackRecordMap.
    /// </summary>
    public class PackRecord
    {
        public PackRecord()
        {
            mb_iPackType = 0;
            mb_iPackCount = 0;
            mb_iPackTotalSize = 0;
        }

        public int mb_iPackType;
        public int mb_iPackCount;
        public int mb_iPackTotalSize;
    }

    private int mb_iDebugPackTotalSize = 0;
    private float mb_fDebugPackBeginTime = -1;
    private float mb_fDebugPackPrintTime = 0;
    private Hashtable mb_vDebugPackRecordMap = new Hashtable();

    private float mb_fDebugSecPackTime = 0;
    private int mb_iDebugSecPackMaxTotalSize = 0;
    private int mb_iDebugSecPackTotalSize = 0;

    public RobotBattleServerSession()
    {

    }

    public override void Init()
    {
        base.Init();

        mb_bLogicStart = false;
        mb_fLastSyncHeartBeatTime = 0;
        // Zeroing this matters little because the timeout check stays off until logic start, and
        // that message itself refreshes the time.
        mb_fLastRecvPkgTime = 0;

        mb_eSessionType = ToolKitNWHelper.NetSessionType.NST_ROBOT_TO_BATTLESERVER;
    }

    public void Reset()
    {
        // The field initializers use null, but Reset leaves the two strings empty instead.
        mb_vUserName = string.Empty;
        mb_vUserPassword = string.Empty;
        mb_vSessionKey = null;
        mb_uiUserID = 0;
    }

    public void ResetRecvPkgTime()
    {
        // Lets a caller restart the timeout window without a packet arriving.
        mb_fLastRecvPkgTime = Time.time;
    }

    public override void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        base.CloseSocket(eDisconnectFlag);
        // Clearing the flag after the base close stops Update from firing further timeouts or
        // heartbeats on the closed socket.
        mb_bLogicStart = false;
        if (eDisconnectFlag == ToolKitNWHelper.DisconnectFlagType.DFT_TIMEOUT_ERROR)
        {
            ToolKitBaseDebugManager.LogError(("Client Close Socket Flag Time Out " + Time.time.ToString()) + "|" + mb_fLastRecvPkgTime.ToString());
        }
    }

    public override void Update()
    {
        float fCurTime = Time.time;
        base.Update();
        float fTemp = ToolKitNWHelper.NW_BATTLESESSION_TIME_OUT;
        // Once logic has started, a receive gap longer than the battle timeout closes the socket
        // with the timeout flag, so a silent server disconnects the robot.
        if ((mb_bConnected && mb_bLogicStart) && (!(fCurTime <= (mb_fLastRecvPkgTime + fTemp))))
        {
            CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_TIMEOUT_ERROR);
        }

        // Sends a heartbeat through the robot once per NW_BATTLESESSION_HEARTBEAT_TIME. The
        // timestamp is updated first, so a long frame sends only one heartbeat, not a burst.
        if ((mb_bConnected && mb_bLogicStart)&& (!(fCurTime <= (mb_fLastSyncHeartBeatTime + ToolKitNWHelper.NW_BATTLESESSION_HEARTBEAT_TIME))))
        {
            mb_fLastSyncHeartBeatTime = fCurTime;
            OwnerRobot.RequestBattleHeartBeat();
        }

        // Gives up on a pending connect after NW_SESSION_CONNECT_TIME_OUT; OnConnected clears
        // mb_bWaitConnect, which stops this check.
        if (mb_bWaitConnect && (!(fCurTime <= (mb_fStartWaitConnect + ToolKitNWHelper.NW_SESSION_CONNECT_TIME_OUT))))
        {
            CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_WAIT_CONNECT_ERROR);
        }
    }

    public void ConnectToBattleServer(string vIP, int iPort)
    {
        ConnectToServer(vIP, iPort);
    }

    protected override void Connected(IAsyncResult iar)
    {
        base.Connected(iar);
    }

    protected override void OnConnected()
    {
        base.OnConnected();
        mb_bWaitConnect = false;
        // Starts the heartbeat clock at connect time, so the first heartbeat goes out one interval
        // after logic starts, not at once.
        mb_fLastSyncHeartBeatTime = Time.time;	
    }

    protected void RecordPack(ushort packType, int packSize)
    {
        // The session-wide byte total grows on every call, separate from the per-type totals.
        mb_iDebugPackTotalSize += packSize;
        RobotBattleServerSession.PackRecord rPackRecord = mb_vDebugPackRecordMap[packType] as RobotBattleServerSession.PackRecord;
        if (null == rPackRecord)
        {
            RobotBattleServerSession.PackRecord rNewRecord = new RobotBattleServerSession.PackRecord();
            // Keys are boxed ushort values, so later lookups must also pass a ushort to find the
            // same entry. For example, two type-5 packets of 30 and 50 bytes give one record with
            // count 2 and total 80.
            mb_vDebugPackRecordMap.Add(packType, rNewRecord);
            rPackRecord = mb_vDebugPackRecordMap[packType] as RobotBattleServerSession.PackRecord;
        }

        rPackRecord.mb_iPackType = packType;
        ++rPackRecord.mb_iPackCount;
        rPackRecord.mb_iPackTotalSize += packSize;
    }

    protected void PrintPackRecord()
    {
        ArrayList rSortedRecordList = new ArrayList();

        foreach (DictionaryEntry kvp in mb_vDebugPackRecordMap)
        {
            RobotBattleServerSession.PackRecord rPackRecord = kvp.Value as RobotBattleServerSession.PackRecord;

            // Insertion sort by total size, largest first; a record smaller than every existing
            // entry is appended at the end.
            bool bInserted = false;
            for (int i = 0; i < rSortedRecordList.Count; ++i)
            {
                RobotBattleServerSession.PackRecord rListRecord = rSortedRecordList[i] as RobotBattleServerSession.PackRecord;
                if (null == rListRecord)
                {
                    continue;
                }

                if (rPackRecord.mb_iPackTotalSize > rListRecord.mb_iPackTotalSize)
                {
                    rSortedRecordList.Insert(i, rPackRecord);
                    bInserted = true;
                    break;
                }
            }

            if (false == bInserted)
            {
                rSortedRecordList.Add(rPackRecord);
            }
        }

        for (int i = 0; i < rSortedRecordList.Count; ++i)
        {
            RobotBattleServerSession.PackRecord rListRecord = rSortedRecordList[i] as RobotBattleServerSession.PackRecord;
            if (null == rListRecord)
            {
                continue;
            }
        }
    }

    protected override void ProcessDisconnectFlag(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        if (ToolKitNWHelper.DisconnectFlagType.DFT_NORMAL != eDisconnectFlag)
        {
            ToolKitBaseDebugManager.LogError("和服务器断开连接，点击确定重新连接");
        }
    }

    public void ConnectToGameServer()
    {
        NetworkManager.Instance.mb_vGameServerSession.ConnectToGameServer();
        NetworkManager.Instance.ChangeToGameSession();
    }

    protected override void ProcessRecvedMessage()
    {
        // The header buffer, stream and reader are built once and reused for every message in this
        // call.
        byte[] vMessageHeadBuffer = new byte[12];
        MemoryStream rHeadStream = new MemoryStream(vMessageHeadBuffer);
        EndianBinaryReader rMessageHeadReader = new EndianBinaryReader(EndianBitConverter.Big, rHeadStream);
        CS_MG_HEAD rMessageHead = new CS_MG_HEAD();

        mb_iDebugSecPackTotalSize = 0;
        while (mb_vRecvBuffer.GetBuffValidSize() >= 12)
        {
            // The header is copied out without being consumed, so a partial packet leaves the
            // buffer untouched for the next call.
            mb_vRecvBuffer.GetData(ref vMessageHeadBuffer, 12);
            // Rewinds the shared stream so each decode reads the freshly copied header from byte
            // 0.
            rHeadStream.Position = 0;
            rMessageHead.CSDecode(rMessageHeadReader);

            // mb_usSize counts the header too; it is compared while the 12 header bytes are still
            // in the buffer.
            if (rMessageHead.mb_usSize > mb_vRecvBuffer.GetBuffValidSize()) //包不完整
            {
                break;
            }

            bool bResult = mb_vRecvBuffer.PopData(12);
            if (false == bResult)
            {
                break;
            }

            // For example, a size of 40 leaves a 28-byte body; a size of 12 or less gives an empty
            // body stream.
            int iMessageBodyLength = rMessageHead.mb_usSize - 12;
            MemoryStream rMessageBodyStream = null;
            if (iMessageBodyLength > 0)
            {
                byte[] vMessageBodyBuffer = new byte[iMessageBodyLength];
                bResult = mb_vRecvBuffer.PopDataArray(ref vMessageBodyBuffer, iMessageBodyLength);
                if (false == bResult)
                {
                    break;
                }

                rMessageBodyStream = new MemoryStream(vMessageBodyBuffer);
            }
            else
            {
                rMessageBodyStream = new MemoryStream(0);
            }

            _handleRecvMessage(rMessageHead, rMessageBodyStream);
        }

        // Called once after the loop, whether it ended by draining the buffer or by finding an
        // incomplete packet.
        mb_vRecvBuffer.Regroup();
    }

    private void _handleRecvMessage(CS_MG_HEAD vMessageHead, MemoryStream vMessageStream)
    {
        // Any message, even an unknown type that the switch ignores, counts as traffic for the
        // receive timeout.
        mb_fLastRecvPkgTime = Time.time;

        switch ((BattleMessageType)vMessageHead.mb_usMsgType)
        {
            case BattleMessageType.MSG_B2C_LOGIC_START:
                {
                    _handleLogicStartMessage(vMessageStream);
                }
                break;
            case BattleMessageType.MSG_B2C_ENTER_SCENE:
                {
                    _handleEnterSceneMessage(vMessageStream);
                }
                break;
            case BattleMessageType.MSG_B2C_BATTLE_EVENT:
                {
                    _handleBattleEventMessage(vMessageStream);
                }
                break;
            case BattleMessageType.MSG_B2C_BEGIN_BATTLE:
                {
                    _handleBeginBattleMessage(vMessageStream);
                }
                break;
            case BattleMessageType.MSG_B2C_BATTLE_FINISH:
                {
                    _handleFinishBattleMessage(vMessageStream);
                }
                break;
        }
    }

    protected void _handleLogicStartMessage(MemoryStream vMessageStream)
    {
        // The message body is not read; arrival alone enables the timeout and heartbeat checks.
        mb_bLogicStart = true;
        mb_uiUserID = OwnerRobot.UserID;
        OwnerRobot.HandlerBattleLogicStart();
    }

    protected void _handleEnterSceneMessage(MemoryStream vMessageStream)
    {
        OwnerRobot.HandlerEnterScene();
    }

    protected void _handleBattleEventMessage(MemoryStream vMessageStream)
    {
        MSG_B2C_KeyFrameEvent_PB rEvent = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(MSG_B2C_KeyFrameEvent_PB)) as MSG_B2C_KeyFrameEvent_PB;
    }

    protected void _handleBeginBattleMessage(MemoryStream vMessageStream)
    {
        MSG_B2C_BeginBattle_PB rBeginBattle = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(MSG_B2C_BeginBattle_PB)) as MSG_B2C_BeginBattle_PB;
        // Passes the result of the as-cast straight to the robot, so a body that does not
        // deserialize to this type reaches the handler as null.
        OwnerRobot.HandlerBeginBattle(rBeginBattle);
    }

    private void _handleFinishBattleMessage(MemoryStream vMessageStream)
    {
        OwnerRobot.HandlerBattleEnd();
    }
}
