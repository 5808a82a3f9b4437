/*
 * Packs request messages for the auth, game and battle servers into one shared 10240-byte send
 * buffer and hands them to the session objects that NetworkManager holds. The many Request methods
 * fill a protobuf message and pass it to SendMessageToGameServer or SendMessageToBattleServer,
 * which pick the player or robot session and call SendGameMessage; auth traffic goes through
 * SendAuthMessage and disconnect notices through NotifyServer. Each of these low-level senders
 * rewinds the shared stream to 0, writes a header holding the total size through a big-endian
 * writer and, for auth and game messages, the protobuf body after it, then sends that many bytes
 * from the buffer's start. Init must run once on the singleton before any send. CopyStream and
 * DecompressMsgStream are static helpers that inflate zlib-compressed data into a new
 * MemoryStream.
 */
using UnityEngine;
using MiscUtil.IO;
using MiscUtil.Conversion;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using Protocol;

/// <summary>
/// NW帮助类
/// </summary>
public class ToolKitNWHelper
{
    /// <summary>
    /// NW Session Type
    /// </summary>
    public enum NetSessionType
    {
        /// <summary>
        /// NotifyServer writes these values as a ushort into the temporary header's session-type
        /// field, after rewriting the three robot values to their client counterparts (10 to 2, 11
        /// to 3, 12 to 4), so a robot value never goes out through it.
        /// </summary>
        NST_INVALID = 0,
        NST_TEMP = 1,
        NST_CLIENT_TO_LOGIN = 2,
        NST_CLIENT_TO_GAMESERVER = 3,
        NST_CLIENT_TO_BATTLESERVER = 4,
        NST_GAMESERVER_TO_LOGINSERVER = 5,
        NST_GAMESERVER_TO_MASTERSERVER = 6,
        NST_BATTLESERVER_TO_MASTERSERVER = 7,
        NST_GM_TO_GAMESERVER = 8,
        NST_GAMESERVER_TO_OSSSERVER = 9,
        NST_ROBOT_TO_LOGIN = 10,
        NST_ROBOT_TO_GAMESERVER = 11,
        NST_ROBOT_TO_BATTLESERVER = 12,
        /// <summary>
        /// NST_MAX_COUNT is one past the highest real value, 12; NotifyServer treats it like any
        /// other unmapped type and only logs an error.
        /// </summary>
        NST_MAX_COUNT = 13,
    }

    /// <summary>
    /// Disconnect Flag Type
    /// </summary>
    public enum DisconnectFlagType
    {
        DFT_NONE = 0,
        DFT_CONNECT_ERROR = 1,
        DFT_WAIT_CONNECT_ERROR = 2,
        DFT_SEND_ERROR = 3,
        DFT_SEND_SIZE_ERROR = 4,
        DFT_START_RECV_ERROR = 5,
        DFT_END_RECV_ERROR = 6,
        DFT_TIMEOUT_ERROR = 7,
        // A close the client asked for itself (CloseSocket(DFT_NONE)): the robot sessions' names.
        DFT_NORMAL = DFT_NONE,
        /// <summary>
        /// Because DFT_NORMAL and DFT_ACTIVITE_CLOSE both alias 0, they cannot be told apart from
        /// DFT_NONE at run time, and a switch may list only one of the three as a case label.
        /// </summary>
        DFT_ACTIVITE_CLOSE = DFT_NONE
    }

    /// <summary>
    /// Static Instance Of Class
    /// </summary>
    static private readonly ToolKitNWHelper mb_skInstance = new ToolKitNWHelper();
    
    /// <summary>
    /// Network heartbeat Config
    /// </summary>
    static public float NW_GAMESESSION_HEARTBEAT_TIME = 8.0f;
    /// <summary>
    /// These settings are public, static and writable, so a change made anywhere is seen by every
    /// reader; no method in this class reads them.
    /// </summary>
    static public float NW_GAMESESSION_TIME_OUT = 10.0f;

    static public float NW_BATTLESESSION_HEARTBEAT_TIME = 2.0f;
    static public float NW_BATTLESESSION_TIME_OUT = 10.0f;

    static public float NW_AUTHSESSION_TIME_OUT = 3.0f;
    static public float NW_SESSION_CONNECT_TIME_OUT = 2.0f;
    static public float NW_SESSION_PING_TIME_OUT = 1.0f;

    /// <summary>
    /// Send Message Buffer
    /// </summary>
    private TMP_MG_HEAD mb_vTmpMsgHead;
    /// <summary>
    /// The three heads are allocated once in Init and reused by every send of their kind: TMP for
    /// NotifyServer, CS for SendGameMessage, CA for SendAuthMessage, so each keeps the field values
    /// of the last message it encoded.
    /// </summary>
    private CS_MG_HEAD mb_vCSMsgHead;
    private CA_MG_HEAD mb_vCAMsgHead;
    /// <summary>
    /// This is the only send buffer; mb_vSendStream wraps it with a fixed capacity, so a header
    /// plus body larger than 10240 bytes makes the write throw NotSupportedException instead of
    /// growing, and Position never exceeds 10240, which keeps the ushort size casts from wrapping.
    /// </summary>
    private byte[] mb_cSendBuffer;
    private MemoryStream mb_vSendStream;
    /// <summary>
    /// The writer is big-endian, so any multi-byte header field written through it goes out most
    /// significant byte first.
    /// </summary>
    private EndianBinaryWriter mb_vStreamWriter;
    private GamePBSerializer mb_vPBSerializer;

    public int mb_iHostGroupID;

    /// <summary>
    /// Ping
    /// </summary>
    public struct Ping
    {
        public uint mb_uiSeq;
        public float mb_fReq;
        public float mb_fRsp;
    };

    /// <summary>
    /// Get Singleton Of Instance
    /// </summary>
    static public ToolKitNWHelper Instance
    {
        get
        {
            // The instance is created by the static field initializer, but its heads, buffer,
            // stream and writer stay null until Init runs, so a send before Init throws
            // NullReferenceException.
            return mb_skInstance;
        }
    }

    /// <summary>
    /// Init Helper
    /// </summary>
    public void Init()
    {
        // Calling Init again replaces the heads, buffer, stream, writer and serializer with fresh
        // ones, dropping whatever the old buffer held.
        mb_vTmpMsgHead = new TMP_MG_HEAD();
        mb_vCSMsgHead = new CS_MG_HEAD();
        mb_vCAMsgHead = new CA_MG_HEAD();

        mb_cSendBuffer = new byte[10240];
        mb_vSendStream = new MemoryStream(mb_cSendBuffer);
        // The header encoders and the serializer both write into mb_vSendStream and advance the
        // same Position, which is what lets a body written after the header land right behind it.
        mb_vStreamWriter = new EndianBinaryWriter(EndianBitConverter.Big, mb_vSendStream);
        mb_vPBSerializer = new GamePBSerializer();
    }

    /// <summary>
    /// 网络断开通知Server
    /// </summary>
    public void NotifyServer(NetSessionType eType)
    {
        // Sends a header-only packet for the given session type; only the three client and three
        // robot types are mapped, and any other type, including NST_TEMP and the server-to-server
        // values, leaves vSession null and is just logged.
        ToolKitNWConnector vSession = null;

        switch (eType)
        {
            case NetSessionType.NST_CLIENT_TO_LOGIN:
                vSession = NetworkManager.Instance.mb_vAuthServerSession;
                break;
            case NetSessionType.NST_CLIENT_TO_BATTLESERVER:
                vSession = NetworkManager.Instance.mb_vBattleServerSession;
                break;
            case NetSessionType.NST_CLIENT_TO_GAMESERVER:
                vSession = NetworkManager.Instance.mb_vGameServerSession;
                break;
            // Robot sessions use their own connector but report the client type, e.g.
            // NST_ROBOT_TO_LOGIN (10) goes out on the robot auth session carrying type 2.
            case NetSessionType.NST_ROBOT_TO_LOGIN:
                vSession = NetworkManager.Instance.mb_vRobotAuthServerSession;
                eType = NetSessionType.NST_CLIENT_TO_LOGIN;
                break;
            case NetSessionType.NST_ROBOT_TO_BATTLESERVER:
                vSession = NetworkManager.Instance.mb_vRobotBattleServerSession;
                eType = NetSessionType.NST_CLIENT_TO_BATTLESERVER;
                break;
            case NetSessionType.NST_ROBOT_TO_GAMESERVER:
                vSession = NetworkManager.Instance.mb_vRobotGameServerSession;
                eType = NetSessionType.NST_CLIENT_TO_GAMESERVER;
                break;
        }

        // A mapped type whose session field is null also lands in the error branch; for robot
        // types the log then shows the already rewritten client value.
        if (vSession != null)
        {            
            mb_vSendStream.Position = 0;

            mb_vTmpMsgHead.mb_usSesstionType = (ushort)eType;
            // The 4 is both the size field and the byte count given to Send; this packet has no
            // body.
            mb_vTmpMsgHead.mb_usSize = 4;
            mb_vTmpMsgHead.TmpEncode(mb_vStreamWriter);

            vSession.Send(mb_cSendBuffer, mb_vTmpMsgHead.mb_usSize);
        }
        else
        {
            ToolKitBaseDebugManager.LogError("Error Session Type " + eType);
        }
    }

    /// <summary>
    /// 发送消息到AuthServer
    /// </summary>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendMessageToAuthServer(AuthMessageType eMsgType, IExtensible msgBody)
    {
        // Both auth senders return silently when their session is missing, unlike LoadServerList,
        // which dereferences the auth session without a check.
        ToolKitNWAuthServerSession vSession = NetworkManager.Instance.mb_vAuthServerSession;
        if (vSession == null)
            return;
        
        SendAuthMessage(vSession, eMsgType, msgBody);
    }

    /// <summary>
    /// 发送机器人消息到AuthServer
    /// </summary>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendRobotMessageToAuthServer(AuthMessageType eMsgType, IExtensible msgBody)
    {
        RobotAuthServerSession vSession = NetworkManager.Instance.mb_vRobotAuthServerSession;
        if (vSession == null)
            return;

        SendAuthMessage(vSession, eMsgType, msgBody);
    }

    /// <summary>
    /// AuthServer传递
    /// </summary>
    /// <param name="connector"></param>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendAuthMessage(ToolKitNWConnector connector, AuthMessageType eMsgType, IExtensible msgBody)
    {
        // Position is reset because the stream is shared by every send; bytes of an earlier,
        // longer packet stay in the buffer past the new size but are not counted.
        mb_vSendStream.Position = 0;

        mb_vCAMsgHead.mb_usMsgType = (ushort)eMsgType;
        // The 8 is counted as the header's length in the size field, and CharID is always 0 for
        // auth traffic.
        mb_vCAMsgHead.mb_usSize = 8;
        mb_vCAMsgHead.mb_uiCharID = 0;

        if (msgBody != null)
        {
            // This first serialization is only a measurement: the body is written at offset 0, so
            // Position afterwards equals its byte length, which is added to the size.
            mb_vPBSerializer.Serialize(mb_vSendStream, msgBody);
            mb_vCAMsgHead.mb_usSize += (ushort)mb_vSendStream.Position;

            // Rewinding lets CAEncode overwrite the measured bytes, because the header must carry
            // the final size before the body can follow it.
            mb_vSendStream.Position = 0;
        }

        mb_vCAMsgHead.CAEncode(mb_vStreamWriter);

        if (msgBody != null)
        {
            // The body is serialized a second time right after the header, so it must produce the
            // same bytes both times; e.g. a 20-byte body gives size 8 + 20 = 28 and Send gets the
            // first 28 bytes.
            mb_vPBSerializer.Serialize(mb_vSendStream, msgBody);
        }

        // With a null body only the 8 header bytes are sent.
        connector.Send(mb_cSendBuffer, mb_vCAMsgHead.mb_usSize);
    }

    /// <summary>
    /// 发送消息到BattleServer
    /// </summary>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendMessageToBattleServer(BattleMessageType eMsgType, IExtensible msgBody)
    {
        // The session's own mb_uiUserID is passed, so the header carries the user ID that session
        // holds; a null session drops the message without a log.
        ToolKitNWBattleServerSession vSession = NetworkManager.Instance.mb_vBattleServerSession;
        if (vSession == null)
            return;

        SendGameMessage(vSession, vSession.mb_uiUserID, (ushort)eMsgType, msgBody);
    }

    /// <summary>
    ///  发送机器人消息到BattleServer
    /// </summary>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendRobotMessageToBattleServer(BattleMessageType eMsgType, IExtensible msgBody = null)
    {
        // The robot variants default the body to null, so a caller can send a header-only message
        // by passing just the type.
        RobotBattleServerSession vSession = NetworkManager.Instance.mb_vRobotBattleServerSession;
        if (vSession == null)
            return;

        SendGameMessage(vSession, vSession.mb_uiUserID, (ushort)eMsgType, msgBody);
    }

    /// <summary>
    /// 发送信息到GameServer
    /// </summary>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendMessageToGameServer(GameServerMessageType eMsgType, IExtensible msgBody)
    {
        ToolKitNWGameServerSession vSession = NetworkManager.Instance.mb_vGameServerSession;
        if (vSession == null)
            return;

        SendGameMessage(vSession, vSession.mb_uiUserID, (ushort)eMsgType, msgBody);
    }

    /// <summary>
    /// 发送机器人消息到GameServer
    /// </summary>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendRobotMessageToGameServer(GameServerMessageType eMsgType, IExtensible msgBody = null)
    {
        RobotGameServerSession vSession = NetworkManager.Instance.mb_vRobotGameServerSession;
        if (vSession == null)
            return;

        SendGameMessage(vSession, vSession.mb_uiUserID, (ushort)eMsgType, msgBody);
    }

    /// <summary>
    /// 发送游戏消息部分
    /// </summary>
    /// <param name="connector"></param>
    /// <param name="uiUserID"></param>
    /// <param name="eMsgType"></param>
    /// <param name="msgBody"></param>
    public void SendGameMessage(ToolKitNWConnector connector, uint uiUserID, ushort eMsgType, IExtensible msgBody)
    {
        // While the user ID is 0, only MSG_C2S_REQ_LOGIN and MSG_C2B_REQ_LOGIN may pass; anything
        // else is logged and dropped. The check compares the raw ushort number against both,
        // without regard to which server the connector leads to.
        if (uiUserID == 0 && (eMsgType != (int)GameServerMessageType.MSG_C2S_REQ_LOGIN && eMsgType != (int)BattleMessageType.MSG_C2B_REQ_LOGIN))
        {
            ToolKitBaseDebugManager.LogError("Invalid Message "+eMsgType);
            return;
        }

        mb_vSendStream.Position = 0;

        mb_vCSMsgHead.mb_usMsgType = eMsgType;
        // The 12 covers the header including the user ID; the body then follows the same measure,
        // rewind, encode, reserialize steps as SendAuthMessage, so a null body sends exactly 12
        // bytes.
        mb_vCSMsgHead.mb_usSize = 12;
        mb_vCSMsgHead.mb_uiUserID = uiUserID;

        if (msgBody != null)
        {
            mb_vPBSerializer.Serialize(mb_vSendStream, msgBody);
            mb_vCSMsgHead.mb_usSize += (ushort)mb_vSendStream.Position;

            mb_vSendStream.Position = 0;
        }

        mb_vCSMsgHead.CSEncode(mb_vStreamWriter);

        if (msgBody != null)
        {
            mb_vPBSerializer.Serialize(mb_vSendStream, msgBody);
        }

        connector.Send(mb_cSendBuffer, mb_vCSMsgHead.mb_usSize);
    }

    /// <summary>
    /// AuthServer
    /// </summary>
    public void LoadServerList()
    {
        // The message type, the server address from GameSetting and client version 1 are stored on
        // the auth session before ConnectToServer, so the session already holds them when the
        // connect starts.
        NetworkManager.Instance.mb_vAuthServerSession.SetSendMessageType(AuthMessageType.MSG_C2A_GETSERVER);

        NetworkManager.Instance.mb_vAuthServerSession.mb_vAuthServerIP = GameSetting.Instance.AuthServerIP;
        NetworkManager.Instance.mb_vAuthServerSession.mb_iAuthServerPort = GameSetting.Instance.AuthServerPort;
        NetworkManager.Instance.mb_vAuthServerSession.mb_iClientVersion = 1;
        
        NetworkManager.Instance.mb_vAuthServerSession.ConnectToServer();
    }

    /// <summary>
    /// 请求连接GameServer
    /// </summary>
    public void RequestLoginGameServer()
    {
        // Reading mb_vSessionKey needs mb_vGameServerSession to be non-null; only a null key is
        // caught, logged and ends the request.
        byte[] vSessionKey = NetworkManager.Instance.mb_vGameServerSession.mb_vSessionKey;
        if (vSessionKey == null)
        {
            ToolKitBaseDebugManager.LogError("no session key!!!");
            return;
        }

        MSG_C2S_Login_PB msgC2SLogin = new MSG_C2S_Login_PB();
        msgC2SLogin.SessionKey = vSessionKey;
        msgC2SLogin.RecoverSceneLogicID = 0;        

        ST_DeviceInfo_PB vDeviceInfoPB = new ST_DeviceInfo_PB();
        vDeviceInfoPB.IPV4 = Network.player.ipAddress.ToString();
        vDeviceInfoPB.device_model = SystemInfo.deviceModel;
        vDeviceInfoPB.device_height = Screen.height;
        vDeviceInfoPB.device_width = Screen.width;
        vDeviceInfoPB.os_name = SystemInfo.operatingSystem;
        // os_name and os_ver both receive the whole SystemInfo.operatingSystem string.
        vDeviceInfoPB.os_ver = SystemInfo.operatingSystem;
        string mac_addr = ToolKitBaseHelper.GetMacAddress();
        if (mac_addr == null)
        {
            // A null MAC address is replaced by a fixed placeholder, so mac_addr is never null in
            // the message.
            mac_addr = "Not_Foud_MAC_ADDRESS";
        }
        vDeviceInfoPB.mac_addr = mac_addr;
        vDeviceInfoPB.udid = SystemInfo.deviceUniqueIdentifier;
        vDeviceInfoPB.isp = "isp";
        // Only local-area reachability counts as "wifi"; carrier data and no connection at all
        // both report "nowifi".
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            vDeviceInfoPB.network = "wifi";
        }
        else
        {
            vDeviceInfoPB.network = "nowifi";
        }
        // isp and app_channel are fixed strings, not read from the device.
        vDeviceInfoPB.app_channel = "android";
        GameVersion vGameVersion = GameSetting.Instance.GameVersionObj;
        vDeviceInfoPB.app_ver = vGameVersion.VersionString;


        msgC2SLogin.DeviceInfo = vDeviceInfoPB;        
        msgC2SLogin.WhiteUser = UserInfo.Instance.WhiteUser;        
        // This is one of the two message types SendGameMessage lets through while the user ID is
        // still 0.
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_REQ_LOGIN, msgC2SLogin);
    }

    /// <summary>
    /// The Request methods below each build one message and hand it to SendMessageToGameServer or
    /// SendMessageToBattleServer, so a missing session drops it silently and a user ID of 0 drops
    /// all but the login types with a logged error; none waits for a reply.
    /// </summary>
    public void RequestSyncInfo(int iStep)
    {
        MSG_C2S_SyncAllInfo_PB msg = new MSG_C2S_SyncAllInfo_PB();
        msg.Step = iStep;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_SYNCALLINFO, msg);
    }

    /// <summary>
    /// This int overload asks the game server to begin a battle in a mode; the long overload
    /// further down sends MSG_C2B_BEGIN_BATTLE to the battle server instead, and the compiler picks
    /// between them by the argument's type.
    /// </summary>
    public void RequestBeginBattle(int iMode)
    {
        MSG_C2S_BeginBattle_PB msg = new MSG_C2S_BeginBattle_PB();
        msg.Mode = iMode;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_BEGIN_BATTLE, msg);
    }

    public void RequestLoginBattle(bool bRecovery)
    {
        MSG_C2B_Login_PB msg = new MSG_C2B_Login_PB();
        // The player's UID is narrowed to int for the message; battle login is the other type
        // allowed while the user ID is 0.
        msg.Uid = (int)ControlCenter.Instance.mb_vPlayer.UID;
        msg.Recovery = bRecovery;
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_REQ_LOGIN, msg);
    }

    public void RequestLoadingFinish()
    {
        // A null body makes this a 12-byte header-only packet.
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_LOADING_FINISH, null);
    }

    public void RequestPlayerAction(int iOpType, int iCardType, ST_Vector3Int_PB vPosition)
    {
        MSG_C2B_PlayerAction_PB msg = new MSG_C2B_PlayerAction_PB();
        msg.OpType = iOpType;
        msg.CardType = iCardType;
        msg.Position = vPosition;
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_PLAYER_ACTION, msg);
    }

    public void RequestBattleServerHeartbeat()
    {
        // Heartbeats carry no body, so each is a 12-byte header; the heartbeat interval settings
        // above are not read here.
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_HEARTBEAT, null);
    }

    public void RequestGameServerHeartbeat()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_HEARTBEAT, null);
    }

    public void RequestCardLevelUp(int iCardType)
    {
        MSG_C2S_CardLevelUp_PB msg = new MSG_C2S_CardLevelUp_PB();
        msg.CardType = iCardType;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CARD_LEVELUP, msg);
    }

    public void RequestCardUse(int iOwnCardType, int iBattleCard, int iBattleDeckIndex)
    {
        MSG_C2S_CardUse_PB msg = new MSG_C2S_CardUse_PB();
        msg.BattleCardType = iBattleCard;
        msg.OwnCardType = iOwnCardType;
        msg.BattleDeckIndex = iBattleDeckIndex;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CARD_USE, msg);
    }

    public void RequestBattleTowerDown(int iTowerOwner, int iTowerType)
    {
        MSG_C2B_BattleTowerDown_PB msg = new MSG_C2B_BattleTowerDown_PB();
        msg.TowerOwner = iTowerOwner;
        msg.TowerType = iTowerType;
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_REQUEST_BATTLE_TOWER_DOWN, msg);
    }

    public void RequestCancelBattle()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CANCEL_BATTLE, null);
    }

    public void RequestBeginBattle(long ulTime)
    {
        MSG_C2B_BeginBattle_PB msg = new MSG_C2B_BeginBattle_PB();
        // The cast to ulong wraps a negative ulTime, e.g. -1 becomes 18446744073709551615.
        msg.BeginBattleTimeStamp = (ulong)ulTime;
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_BEGIN_BATTLE, msg);
    }

    public void RequestOpenChest(GameControllerHelper.ChestType eType, int iLevel)
    {
        MSG_C2S_Open_Chest_PB msg = new MSG_C2S_Open_Chest_PB();
        msg.ChestType = (int)eType;
        msg.ChestLevel = iLevel;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_OPEN_CHEST, msg);
    }

    public void RequestActiveChest(int iIndex)
    {
        MSG_C2S_Active_Chest_PB msg = new MSG_C2S_Active_Chest_PB();
        msg.Index = iIndex;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_ACTIVE_CHEST, msg);
    }

    public void RequestRecvMailContent(int iMailID)
    {
        MSG_C2S_MailEntryInfo_PB msg = new MSG_C2S_MailEntryInfo_PB();
        msg.MailID = iMailID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_RECV_MAIL_CONTENT, msg);
    }

    public void RequestBattleReplay(int iRecordID)
    {
        MSG_C2S_PlayRecord_PB msg = new MSG_C2S_PlayRecord_PB();
        msg.RecordID = iRecordID;
        msg.UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
        // Replay requests carry the record ID and the local player's UID; the TV and clan friendly
        // replay requests use the same message type with a different message number.
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_BATTLE_REPLAY, msg);
    }

    public void RequestBattleTVReplay(int iRecordID)
    {
        MSG_C2S_PlayRecord_PB msg = new MSG_C2S_PlayRecord_PB();
        msg.RecordID = iRecordID;
        msg.UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_BATTLE_TV_REPLAY, msg);
    }

    public void RequestChangeBattleDeck(int iBattleDeck)
    {
        MSG_C2S_ChangeBattleDeck_PB msg = new MSG_C2S_ChangeBattleDeck_PB();
        msg.CurBattleDeck = iBattleDeck;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CHANGE_BATTLE_DECK, msg);
    }

    public void RequestShopBuy(int iShopType, int iShopItemId)
    {
        MSG_C2S_BuyShop_PB msg = new MSG_C2S_BuyShop_PB();
        msg.ShopType = iShopType;
        msg.ShopItem = iShopItemId;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_BUY_SHOP, msg);
    }

    public void RequestBattleChat(int iChatID)
    {
        MSG_C2B_BattleChat_PB msg = new MSG_C2B_BattleChat_PB();
        msg.ChatID = iChatID;
        SendMessageToBattleServer(BattleMessageType.MSG_C2B_BATTLE_CHAT, msg);
    }

    public void RequestTrainingStep()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_FINISH_TRAINING_STEP, null);
    }

    public void RequestPlayerRename(string vName)
    {
        MSG_C2S_PlayerRename_PB msg = new MSG_C2S_PlayerRename_PB();
        msg.Name = vName;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_PLAYER_RENAME, msg);
    }

    public void RequestViewNewCard(int iCardType)
    {
        MSG_C2S_ViewNewCard_PB msg = new MSG_C2S_ViewNewCard_PB();
        msg.CardID = iCardType;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_VIEW_NEW_CARD, msg);
    }

    public void RequestJoinTournament(int iTournamentType)
    {
        MSG_C2S_JoinTournament_PB msg = new MSG_C2S_JoinTournament_PB();
        msg.TournamentType = iTournamentType;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_JOIN_TOURNAMENT, msg);
    }

    public void RequestQuitTournament()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_QUIT_TOURNAMENT, null);
    }

    public void RequestTournamentBattle()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_PARPARE_TOURNAMENT_BATTLE, null);
    }

    public void RequestRewardTournament()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_REWARD_TOURNAMENT, null);
    }

    public void RequestPlayerProfile(int iUID)
    {
        // ReuseProfileAsset runs before the send, so it happens even when the game server session
        // is null and the request is dropped.
        ControlCenter.Instance.mb_vPlayer.mb_vPlayerProfile.ReuseProfileAsset();
        MSG_C2S_PlayerProfile_PB msg = new MSG_C2S_PlayerProfile_PB();
        msg.UID = iUID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_PLAYER_PROFILE, msg);
    }

    public void RequestTaskReward(int iTaskID)
    {
        MSG_C2S_TaskReward_PB msg = new MSG_C2S_TaskReward_PB();
        msg.TaskID = iTaskID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_TASK_REWARD, msg);
    }

    public void RequestCreateClan(int iUid, string vName, int iFlagID, string vSlogan, int iTypeCondition, int iHonorCondition, int iLocationID)
    {
        MSG_C2S_CreateClan_PB msg = new MSG_C2S_CreateClan_PB();
        msg.Name = vName;
        msg.Flag = iFlagID;
        msg.Slogan = vSlogan;
        msg.TypeCondition = iTypeCondition;
        msg.HonorCondition = iHonorCondition;
        msg.Location = iLocationID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CREATE_CLAN, msg);
    }

    public void RequestGetClanList()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_LIST, null);
    }

    public void RequestSearchClan(string sName, int iLocationType, int iPlayerMin, int iPlayerMax, int iEnterHonor, bool bOnlyAllowed)
    {
        MSG_C2S_SearchClan_PB msg = new MSG_C2S_SearchClan_PB();
        msg.Name = sName;
        msg.LocationType = iLocationType;
        msg.PlayerMin = iPlayerMin;
        msg.PlayerMax = iPlayerMax;
        msg.EnterHonor = iEnterHonor;
        msg.OnlyAllowed = bOnlyAllowed;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_SEARCH_CLAN, msg);
    }

    public void RequestClanDetailInfo(int iClanID)
    {
        MSG_C2S_ClanDetailInfo_PB msg = new MSG_C2S_ClanDetailInfo_PB();
        msg.ClanID = iClanID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_DETAIL, msg);
    }

    public void RequestJoinClan(int iClanID, string sTip = "")
    {
        MSG_C2S_JoinClan_PB msg = new MSG_C2S_JoinClan_PB();
        msg.ClanID = iClanID;
        msg.Tip = sTip;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_JOIN_CLAN, msg);
    }

    public void RequestOpJoinClan(int iClanID, int iEventID, bool bAllowed)
    {
        MSG_C2S_OpJoinClan_PB msg = new MSG_C2S_OpJoinClan_PB();
        msg.ClanID = iClanID;
        msg.EventID = iEventID;
        msg.Allowed = bAllowed;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_OP_JOIN_CLAN, msg);
    }

    public void RequestOpJoinClan(string sContent)
    {
        // This one-string overload of RequestOpJoinClan sends MSG_C2S_CLAN_TALK with the content;
        // calls with three arguments reach the other overload.
        MSG_C2S_ClanTalk_PB msg = new MSG_C2S_ClanTalk_PB();
        msg.Content = sContent;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_TALK, msg);
    }

    public void RequestClanBattle(string sTip)
    {
        MSG_C2S_ClanBattle_PB msg = new MSG_C2S_ClanBattle_PB();
        msg.Tip = sTip;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_BATTLE, msg);
    }

    public void RequestCancelClanBattle(int iClanID, int iEventID)
    {
        MSG_C2S_CancelClanBattle_PB msg = new MSG_C2S_CancelClanBattle_PB();
        msg.EventID = iEventID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CANCEL_CLAN_BATTLE, msg);
    }

    public void RequestBeginClanBattle(int iEventID)
    {
        MSG_C2S_BeginClanBattle_PB msg = new MSG_C2S_BeginClanBattle_PB();
        msg.EventID = iEventID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_BEGIN_CLAN_BATTLE, msg);
    }

    public void RequestClanCardRequest(int iCardTypeID)
    {
        MSG_C2S_ClanCard_PB msg = new MSG_C2S_ClanCard_PB();
        msg.CardTypeID = iCardTypeID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_CARD_REQUEST, msg);
    }

    public void RequestClanCardContribute(int iEventID, int iCardTypeID)
    {
        MSG_C2S_ClanCardContribute_PB msg = new MSG_C2S_ClanCardContribute_PB();
        msg.EventID = iEventID;
        msg.CardType = iCardTypeID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_CARD_CONTRIBUTE, msg);
    }

    public void RequestClanFriendlyBattleReplay(int iRecordID)
    {
        MSG_C2S_PlayRecord_PB msg = new MSG_C2S_PlayRecord_PB();
        msg.RecordID = iRecordID;
        msg.UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_FRIEND_BATTLE_REPLAY, msg);
    }

    public void RequestClanFriendBattleRecord(int iRecordID)
    {
        MSG_C2S_ClanFriendBattleRecord_PB msg = new MSG_C2S_ClanFriendBattleRecord_PB();
        msg.Record = iRecordID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_FRIEND_BATTLE_RECORD, msg);
    }

    public void RequestUpdateClan(int iClanID, int iFlag, int iHonor, int iLocation, string sDesc, int iType)
    {
        MSG_C2S_UpdateClan_PB msg = new MSG_C2S_UpdateClan_PB();
        msg.ClanID = iClanID;
        msg.Flag = iFlag;
        msg.HonorCondition = iHonor;
        msg.Location = iLocation;
        msg.Slogan = sDesc;
        msg.TypeCondition = iType;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_UPDATE_CLAN, msg);
    }

    public void RequestSendClanMessage(string sTitle, string sContent)
    {
        MSG_C2S_ClanMessage_PB msg = new MSG_C2S_ClanMessage_PB();
        msg.Title = sTitle;
        msg.Content = sContent;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_MESSAGE, msg);
    }

    public void RequestClanChangeTitle(int iUid, int iTitle)
    {
        MSG_C2S_ClanChangeTitle_PB msg = new MSG_C2S_ClanChangeTitle_PB();
        msg.UID = iUid;
        msg.Title = iTitle;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_CHANGE_TITLE, msg);
    }

    public void RequestKickMember(int iUid, int iClanID)
    {
        MSG_C2S_KickMember_PB msg = new MSG_C2S_KickMember_PB();
        msg.UID = iUid;
        msg.ClanID = iClanID;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_KICK_MEMBER, msg);
    }

    public void RequestQuitClan()
    {
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_QUIT_CLAN, null);
    }

    public void RequestPreRecharge(string vProductID, int iChannelID, ulong ulTransactionID, int iAmount)
    {
        MSG_C2S_PreRecharge_PB msg = new MSG_C2S_PreRecharge_PB();
        msg.ChannelID = iChannelID;
        msg.ProductId = vProductID;
        msg.TransactionID = ulTransactionID;
        msg.Amount = iAmount;
        // Instance is the static singleton, which is this same object whenever the method was
        // itself reached through Instance.
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_PRE_RECHARGE, msg);
    }

    public void RequestSDKRecharge(string vCPOrderID, int iChannelID, int iResultCode, int iAmount, string iPurchaseTS, string vProductId, string vChannelOrderID = "", string vPurchaseID = "")
    {
        MSG_C2S_SDKRecharge_PB msg = new MSG_C2S_SDKRecharge_PB();
        msg.CPOrderID = vCPOrderID;
        msg.ChannelID = iChannelID;
        msg.ResultCode = iResultCode;
        msg.Amount = iAmount;
        msg.PurchaseTS = iPurchaseTS.ToString();
        msg.ProductID = vProductId;
        msg.ChannelOrderID = vChannelOrderID;
        msg.PurchaseID = vPurchaseID;
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_SDK_RECHARGE, msg);

        // The analytics report divides iAmount by 100 with integer division, e.g. 650 becomes 6,
        // and uses mb_iRecharge of the shop entry found by vProductId both in the label text and
        // as the currency amount.
        int iXIDConvert = 100;
        ConfigShopDiamond.DataEntry vShopDiamond = ConfigHelper.GetShopDiamondItem(vProductId);
        TDGAVirtualCurrency.OnChargeRequest(vCPOrderID, vShopDiamond.mb_iRecharge + "元宝", iAmount / iXIDConvert, "CNY", vShopDiamond.mb_iRecharge, "Default");
        // The success event is reported right after the request is sent, without waiting for any
        // server reply.
        TDGAVirtualCurrency.OnChargeSuccess(vCPOrderID);
    }

    public void RequestRankingClanLocalList()
    {
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_LOCAL_RANK, null);
    }

    public void RequestRankingClanGlocalList()
    {
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_GLOBAL_RANK, null);
    }

    public void RequestFacebookTaskAsset(int iTaskType, int iCount)
    {
        MSG_C2S_FacebookTask_PB msg = new MSG_C2S_FacebookTask_PB();
        msg.TaskTypeID = iTaskType;
        msg.Count = iCount;
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_FACEBOOK_TASK_ACTION, msg);
    }

    public void RequestActivityGetReward(int oid, int index)
    {
        MSG_C2S_GetActivityReward_PB msg = new MSG_C2S_GetActivityReward_PB();
        msg.ActivityDBID = oid;
        msg.ActivityRewardIndex = index;
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_ACTIVITY_GET_REWARD, msg);
    }

    public void RequestGiftList(string sToken)
    {
        MSG_C2S_ExchangeGift_PB msg = new MSG_C2S_ExchangeGift_PB();
        msg.Token = sToken;
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_EXCHANGE_GIFT, msg);
    }

    public void RequestSignIn()
    {
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_SIGN, null);
    }

    public void RequestAccReward(int iDay)
    {
        MSG_C2S_SignAccReward_PB msg = new MSG_C2S_SignAccReward_PB();
        msg.day = iDay;
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_SIGN_ACC_REWARD, msg);
    }

    public void RequestClanOnlineNumber()
    {
        Instance.SendMessageToGameServer(GameServerMessageType.MSG_C2S_CLAN_ONLINE, null);
    }

    //请求购买体力
    public void RequestBuyEnergy()
    {
        MSG_C2S_EnergyBuy_PB vMsg = new MSG_C2S_EnergyBuy_PB();
        // Unlike the field-less requests above, this passes an empty message object rather than
        // null, so the body goes through both serialization passes.
        SendMessageToGameServer(GameServerMessageType.MSG_C2S_BUY_ENERGY, vMsg);
    }

    /// <summary>
    /// 拷贝流
    /// </summary>
    /// <param name="src"></param>
    /// <param name="dest"></param>
    public static void CopyStream(Stream src, Stream dest)
    {
        // (128 << 10) - 2 is 131070 bytes, allocated anew on each call.
        byte[] buffer = new byte[(128 << 10) - 2];
        // Copying starts at src's current Position and stops when Read returns 0; dest is flushed
        // once at the end.
        int bytes = src.Read(buffer, 0, buffer.Length);

        while (bytes > 0)
        {
            dest.Write(buffer, 0, bytes);
            bytes = src.Read(buffer, 0, buffer.Length);
        }

        dest.Flush();
    }

    /// <summary>
    /// 解压缩巨大数据包
    /// </summary>
    /// <param name="vCompressedStream"></param>
    /// <returns></returns>
    public static MemoryStream DecompressMsgStream(MemoryStream vCompressedStream)
    {
        // Writing compressed bytes into a ZlibStream in Decompress mode leaves the inflated bytes
        // in outStream; leaveOpen true keeps outStream usable apart from the zlib stream.
        MemoryStream outStream = new MemoryStream();

        Ionic.Zlib.ZlibStream zipStream = new Ionic.Zlib.ZlibStream(outStream, Ionic.Zlib.CompressionMode.Decompress, true);

        // vCompressedStream is read from its current Position, so the caller must place it at the
        // start of the compressed data.
        CopyStream(vCompressedStream, zipStream);

        // ToArray copies what outStream holds at this point, and the returned stream wraps that
        // copy starting at Position 0.
        byte[] vContent = outStream.ToArray();
        MemoryStream vDecompressedStream = new MemoryStream(vContent);
		return vDecompressedStream;
    }
}
