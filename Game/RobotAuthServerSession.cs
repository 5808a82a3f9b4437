/*
 * Runs the robot's auth-server connection: it frames incoming bytes into packets, dispatches them,
 * and calls back into the owning Robot to send the uid request and to pass on a successful login
 * reply. The Robot sets the send message type, server IP and port, then calls ConnectToServer. The
 * server's logic-start message triggers Robot.HandlerFetchUID only while the send type is
 * MSG_C2A_GETUID. Update reconnects when no packet arrives in time before the first one,
 * re-authenticates 30 seconds after an auth has ended, and retries a connect that takes too long.
 * The flags mb_bAuthStart and mb_bAuthRun select which of these timeouts applies.
 */
using UnityEngine;
using System.IO;

public class RobotAuthServerSession : ToolKitNWConnector
{
    public string mb_vUserName;//login name

    public string mb_vUserPassword;//login password

    public uint mb_iClientVersion;//client version in Login server requesting successfully

    /// <summary>
    /// Set by the Robot before ConnectToServer; the parameterless ConnectToServer always connects
    /// to this address and port.
    /// </summary>
    public string mb_vAuthServerIP;//IP in Login server requesting successfully

    public int mb_iAuthServerPort;//port in Login server requesting successfully

    public uint mb_iRecommendID;//当前推荐服务器ID

    /// <summary>
    /// Decides what _handleLogicStart does when the server signals logic start; only MSG_C2A_GETUID
    /// causes a send.
    /// </summary>
    private Protocol.AuthMessageType mb_iConnectSendMessageType;
    /// <summary>
    /// Set once the first packet is handled; until then Update times out on packet receipt.
    /// </summary>
    private bool mb_bAuthStart = false;
    /// <summary>
    /// True from ConnectToServer until CloseSocket.
    /// </summary>
    private bool mb_bAuthRun = false;

    /// <summary>
    /// Filled by Robot.HandlerRecvUID with the game server's address from the login reply.
    /// </summary>
    public ServerInfo mb_vServerInfo = new ServerInfo();

    /// <summary>
    /// Set by Robot.Init; the handlers call back into it, so it must be set before any packet
    /// arrives.
    /// </summary>
    public Robot OwnerRobot;

    public override void Init()
    {
        base.Init();
        mb_eSessionType = ToolKitNWHelper.NetSessionType.NST_ROBOT_TO_LOGIN;
    }

    public ServerInfo GetServerInfo()
    {
        return mb_vServerInfo;
    }

    public class ServerInfo
    {
        public string Name;
        public string IP;
        public uint Port;
        public uint ID;
        public uint status;
        public uint Tag;
        public string DB3Version;
        public string GSVersion;
        public uint OpenTime;
    }

    public void SetSendMessageType(Protocol.AuthMessageType iType)
    {
        mb_iConnectSendMessageType = iType;
    }

    /// <summary>
    /// Closes any open socket first, so each call starts a fresh connection, and marks auth as
    /// running.
    /// </summary>
    public void ConnectToServer()
    {
        CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
        mb_bAuthRun = true;
        ConnectToServer(mb_vAuthServerIP, mb_iAuthServerPort);
    }

    /// <summary>
    /// Clears the running flag on every close, which enables the 30-second re-auth check in Update
    /// once auth has started.
    /// </summary>
    public override void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        mb_bAuthRun = false;
        base.CloseSocket(eDisconnectFlag);
    }

    protected override void Connected(System.IAsyncResult iar)
    {
        base.Connected(iar);
    }

    protected override void OnConnected()
    {
        base.OnConnected();
    }

    public override void Update()
    {
        base.Update();
        if (!mb_bAuthStart)
        {
            // Before any packet arrives, the time since the last receive decides the reconnect;
            // that time is updated when a packet is handled or a reconnect starts here.
            if (Time.time > mb_fLastRecvPkgTime + ToolKitNWHelper.NW_AUTHSESSION_TIME_OUT)
            {
                CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_CONNECT_ERROR);
                mb_fLastRecvPkgTime = Time.time;
                ConnectToServer();
            }
        }

        //如果Auth结束,30秒重新Auth;
        if (mb_bAuthStart && !mb_bAuthRun)
        {
            if (Time.time > mb_fLastRecvPkgTime + 30f)
            {
                // Switches the send type away from MSG_C2A_GETUID, so a logic-start message on
                // this reconnection does not resend the uid request.
                mb_iConnectSendMessageType = Protocol.AuthMessageType.MSG_C2A_GETSERVER;
                ConnectToServer();
            }
        }

        //重连超时
        if (mb_bAuthStart && mb_bAuthRun)
        {
            // mb_fStartWaitConnect comes from the base connector; a connection still waiting past
            // the auth timeout is closed and retried.
            if (Time.time > mb_fStartWaitConnect + ToolKitNWHelper.NW_AUTHSESSION_TIME_OUT)
            {
                CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_CONNECT_ERROR);
                ConnectToServer();
            }
        }
    }

    /// <summary>
    /// Each packet starts with an 8-byte big-endian header whose size field counts the header too.
    /// Example: a size of 20 gives a 12-byte body. The header is copied into a scratch buffer and
    /// popped only once the whole packet is buffered, so a partial packet waits for the next call.
    /// </summary>
    protected override void ProcessRecvedMessage()
    {
        byte[] vTempBuffer = new byte[8];
        var vMessageStream = new MemoryStream(vTempBuffer);
        var reader = new MiscUtil.IO.EndianBinaryReader(MiscUtil.Conversion.EndianBitConverter.Big, vMessageStream);

        CA_MG_HEAD vMsgHead = new CA_MG_HEAD();

        while (mb_vRecvBuffer.GetBuffValidSize() >= 8)
        {
            //get packet head
            mb_vRecvBuffer.GetData(ref vTempBuffer, 8);

            vMessageStream.Position = 0;
            vMsgHead.CADecode(reader);

            //buffer not enough
            if (vMsgHead.mb_usSize > mb_vRecvBuffer.GetBuffValidSize())
            {
                break;
            }

            //++++++++++++++++++handle head+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++

            if (false == mb_vRecvBuffer.PopData(8))
            {
                break;
            }
            // A packet of exactly 8 bytes has no body, and the handler then gets an empty stream
            // and a length of 0.
            int iBodyLength = vMsgHead.mb_usSize - 8;
            MemoryStream vBodyStream = new MemoryStream();
            if (iBodyLength > 0)
            {
                byte[] vTemp = new byte[iBodyLength];
                bool gotData = mb_vRecvBuffer.PopDataArray(ref vTemp, iBodyLength);

                if (!gotData)
                {
                    break;
                }
                vBodyStream = new MemoryStream(vTemp);
            }
            _handleRecvMessage(vMsgHead, vBodyStream, iBodyLength);

            // Marks auth as started once any packet is handled, which switches Update away from
            // the first-packet timeout.
            mb_bAuthStart = true;
        }

        //重排内存
        mb_vRecvBuffer.Regroup();
    }

    /// <summary>
    /// Every handled packet refreshes mb_fLastRecvPkgTime, the time the Update timeouts measure
    /// from.
    /// </summary>
    private void _handleRecvMessage(CA_MG_HEAD vMessageHead, MemoryStream vMessageStream, int iMessageBodySize)
    {
        mb_fLastRecvPkgTime = Time.time;
        Protocol.AuthMessageType eMsgType = (Protocol.AuthMessageType)vMessageHead.mb_usMsgType;
        switch (eMsgType)
        {
            case Protocol.AuthMessageType.MSG_A2C_LOGIC_START:
                _handleLogicStart();
                break;
            case Protocol.AuthMessageType.MSG_A2C_GETUID:
                _handleGetUid(vMessageStream, iMessageBodySize);
                break;
            //We didn't use below messages since in here.
            case Protocol.AuthMessageType.MSG_A2C_GETSERVER:
                break;
            case Protocol.AuthMessageType.MSG_A2C_BIND:
                break;
            case Protocol.AuthMessageType.MSG_A2C_NOTIFICATION:
                break;
            case Protocol.AuthMessageType.MSG_A2C_GET_CHANNEL_AUTH:
                break;
            default:
                break;
        }
    }

    private void _handleLogicStart()
    {
        switch (mb_iConnectSendMessageType)
        {
            case Protocol.AuthMessageType.MSG_C2A_GETUID:
                {
                    //机器人认证
                    OwnerRobot.HandlerFetchUID();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A forbidden account stops here before the result code is checked. Only CODE_A2C_SUCCESS is
    /// passed on to the robot; every other code is logged.
    /// </summary>
    private void _handleGetUid(System.IO.MemoryStream vMessageStream, int iMessageBodySize)
    {
        Protocol.MSG_A2C_Login_PB vProtocolMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_A2C_Login_PB), iMessageBodySize) as Protocol.MSG_A2C_Login_PB;
        if ((UserStatus)vProtocolMessage.AccountState == UserStatus.US_FORBID)
        {
            ToolKitBaseDebugManager.LogError("Log in Error US_FORBID");
            return;
        }
        LoginRespondCode eErrCode = (LoginRespondCode)vProtocolMessage.ResultCode;
        switch (eErrCode)
        {
            case LoginRespondCode.CODE_A2C_SUCCESS:
                {
                    OwnerRobot.HandlerRecvUID(vProtocolMessage);
                }
                break;
            default:
                ToolKitBaseDebugManager.LogError("Log in Error");
                break;
        }
    }

    /// <summary>
    /// Cast from the integer account state in the login reply; only US_FORBID changes the flow.
    /// </summary>
    private enum UserStatus
    {
        US_NORAML = 0,
        US_FORBID = 1,
    }
    private enum LoginRespondCode
    {
        CODE_A2C_SUCCESS = 0,
        CODE_A2C_NO_USER = 1,
        CODE_A2C_ERROR_PWD = 2,
        CODE_A2C_ERROR_VER = 3,
        CODE_A2C_USERRPT = 4,
        CODE_A2C_PWD_ILLEGAL = 5,
        CODE_A2C_USER_ILLEGAL = 6,
        CODE_A2C_ERROR_MSG = 7,
        CODE_A2C_UNKNOWN_THIRD_CHANNEL = 8,
        CODE_A2C_USER_BIND_AREADY = 9,
        CODE_A2C_ERROR_SAFE_CODE = 10,
        CODE_A2C_ERROR_SAFECODE_EXSIT = 11,
        CODE_A2C_INTERNAL_ERROR = 12,
        CODE_A2C_GAMESERVER_DOWN = 13,
        CODE_A2C_THIRD_PART_VARIFY_FAILED = 14,
        CODE_A2C_HAS_NOT_GAMESERVER = 15,
    };
}
