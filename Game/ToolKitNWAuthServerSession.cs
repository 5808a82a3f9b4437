/*
 * Runs the client side of the login (auth) server connection: it opens the socket, waits for the
 * server's logic-start message, then sends the request chosen through SetSendMessageType and
 * handles the replies. ProcessRecvedMessage cuts the receive buffer into packets that each start
 * with an 8-byte head and hands each one to _handleRecvMessage, which dispatches by message type.
 * A successful login or account bind stores the session key on the game server session held by
 * NetworkManager, makes that the active session and connects to it. Update runs each frame while
 * this is NetworkManager's active session and reconnects on timeouts, guided by mb_bAuthStart and
 * mb_bAuthRun.
 */
using UnityEngine;
using System.Net.Sockets;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using MiscUtil.Conversion;
using MiscUtil.IO;

public class ToolKitNWAuthServerSession : ToolKitNWConnector
{
        /// <summary>
        /// Game server details; on a successful login _handleGetUid fills IP, ID, Port and Name,
        /// and GetServerInfo returns the same instance.
        /// </summary>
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

        /// <summary>
        /// Credentials typed by the user. Login sends the name with either the stored password or
        /// an MD5 hash of mb_vUserPassword. Register and bind send mb_vUserPassword as it is.
        /// </summary>
        public string mb_vUserName;
        public string mb_vUserPassword;
        public uint mb_iClientVersion;

        public ServerInfo mb_vServerInfo = new ServerInfo();

        /// <summary>
        /// The address used by the parameterless ConnectToServer, so it must be set before that is
        /// called.
        /// </summary>
        public string mb_vAuthServerIP;
        public int mb_iAuthServerPort;

        public uint mb_iRecommendID;

        /// <summary>
        /// The request to send once the server announces logic start (see _handleLogicStart).
        /// Update overwrites it with MSG_C2A_GETSERVER when it reconnects after the socket has been
        /// closed.
        /// </summary>
        private Protocol.AuthMessageType mb_iConnectSendMessageType;

        /// <summary>
        /// Set to true once any packet has been processed and never set back to false in this
        /// class. Update uses it to separate the first-connect timeout from the later checks.
        /// </summary>
        private bool mb_bAuthStart = false;
        /// <summary>
        /// True from ConnectToServer until CloseSocket; Update uses it to tell an open session from
        /// a closed one.
        /// </summary>
        private bool mb_bAuthRun = false;

        public ToolKitNWAuthServerSession() : base()
        {
        }

        //==>继承接口实现
    public override void Init()
    {
        base.Init();
        mb_eSessionType = ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_LOGIN;
    }

        public ServerInfo GetServerInfo()
        {
                return mb_vServerInfo;
        }

        /// <summary>
        /// Chooses which request goes out after the next logic-start message. Call it before
        /// ConnectToServer, because the choice is read only when MSG_A2C_LOGIC_START arrives.
        /// </summary>
        public void SetSendMessageType(Protocol.AuthMessageType iType)
        {
                mb_iConnectSendMessageType = iType;
        }

        public void ConnectToServer()
        {
                // Closing first clears mb_bAuthRun, so the flag must be set after the close.
                // Swapping the two lines would leave a live connection marked as not running, and
                // Update's idle branch would reconnect it again after 30 seconds.
                CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
                mb_bAuthRun = true;

                // The loading icon started here is finished in ProcessRecvedMessage after each
                // handled packet.
                GUILoginManager.Instance.Login.StartLoadingIcon();
                Debug.Log("Try Connect AuthServer, IP:" + mb_vAuthServerIP + " Port:" + mb_iAuthServerPort);
                ConnectToServer(mb_vAuthServerIP, mb_iAuthServerPort);
        }

        public override void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
        {
                // Cleared before the base close so that Update's connected-timeout branch stops
                // timing a connection that is gone.
                mb_bAuthRun = false;
                base.CloseSocket(eDisconnectFlag);
        }

        //==>内部实现
        protected override void Connected(System.IAsyncResult iar)
        {
                base.Connected(iar);
        }

        protected override void OnConnected()
        {
                base.OnConnected();
        }

        private void _sendQuickRegisterMessage()
        {
                // Quick registration identifies the player by the device identifier instead of a
                // user name.
                Protocol.MSG_C2A_QuickRegister_PB vMessage = new Protocol.MSG_C2A_QuickRegister_PB();
                vMessage.DeviceID = SystemInfo.deviceUniqueIdentifier;
                vMessage.Version = mb_iClientVersion;
                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_QUICKREGISTER, vMessage);
        }

        private void _sendGetServerMessage()
        {
                Protocol.MSG_C2A_ServerList_PB vMessage = new Protocol.MSG_C2A_ServerList_PB();
                // 3 equals 1 | 2, the two ChannelMask values declared below.
                vMessage.ChannelMask = 3;
                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_GETSERVER, vMessage);
        }

        private void _sendLoginMessage()
        {
                Protocol.MSG_C2A_Login_PB vMessage = new Protocol.MSG_C2A_Login_PB();
                vMessage.UserName = mb_vUserName;
                vMessage.Version = mb_iClientVersion;
                vMessage.WhiteUser = UserInfo.Instance.WhiteUser;
                // While the login form still holds the stored default password, that stored value
                // is sent as the session key without hashing. Otherwise the typed password is sent
                // as its MD5 hash.
                if (GUILoginManager.Instance.Login.mb_bIsDefaultPassword)
                {
                        vMessage.SessionKey = UserInfo.Instance.Password;
                }
                else
                {
                        vMessage.SessionKey = MD5Algorithm.Encrypt(mb_vUserPassword);
                }
                // Device details sent with the login; the two third-party senders fill the same
                // fields in the same way, so a change here may need to be repeated there.
                Protocol.ST_DeviceInfo_PB vDeviceInfo = new Protocol.ST_DeviceInfo_PB();

                vDeviceInfo.IPV4 = Network.player.ipAddress.ToString();
                vDeviceInfo.device_model = SystemInfo.deviceModel;
                vDeviceInfo.device_height = Screen.height;
                vDeviceInfo.device_width = Screen.width;
                vDeviceInfo.os_name = SystemInfo.operatingSystem;
                vDeviceInfo.os_ver = SystemInfo.operatingSystem;
                string vMac = ToolKitBaseHelper.GetMacAddress();
                // GetMacAddress may return null, so an empty string is sent instead to keep the
                // field set.
                if (vMac == null) vMac = string.Empty;
                vDeviceInfo.mac_addr = vMac;
                vDeviceInfo.udid = SystemInfo.deviceUniqueIdentifier;
                vDeviceInfo.isp = "isp";
                // Only local-area reachability reports wifi; carrier data and no network both
                // report nowifi.
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                        vDeviceInfo.network = "wifi";
                else
                        vDeviceInfo.network = "nowifi";
                vDeviceInfo.app_channel = "android";
                GameVersion vGameVersion = GameSetting.Instance.GameVersionObj;
                vDeviceInfo.app_ver = vGameVersion.VersionString;

                vMessage.DeviceInfo = vDeviceInfo;

                // The login request goes out as MSG_C2A_GETUID, and its reply arrives as
                // MSG_A2C_GETUID, which _handleGetUid handles.
                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_GETUID, vMessage);
        }

        private void _sendRegisterMessage()
        {
                Protocol.MSG_C2A_Register_PB vMessage = new Protocol.MSG_C2A_Register_PB();
                vMessage.UserName = mb_vUserName;
                vMessage.Password = mb_vUserPassword;

                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_REGISTER, vMessage);
        }

        private void _sendThirdPartyLoginMessage()
        {
                Debug.Log("==>> _sendThirdPartyLoginMessage()");
                Protocol.MSG_C2A_ThirdPartyLogin_PB vMessage = new Protocol.MSG_C2A_ThirdPartyLogin_PB();
                vMessage.Version = mb_iClientVersion;
                vMessage.TPID = 0;

                Protocol.ST_DeviceInfo_PB vDeviceInfo = new Protocol.ST_DeviceInfo_PB();

                vDeviceInfo.IPV4 = Network.player.ipAddress.ToString();
                vDeviceInfo.device_model = SystemInfo.deviceModel;
                vDeviceInfo.device_height = Screen.height;
                vDeviceInfo.device_width = Screen.width;
                vDeviceInfo.os_name = SystemInfo.operatingSystem;
                vDeviceInfo.os_ver = SystemInfo.operatingSystem;
                string vMac = ToolKitBaseHelper.GetMacAddress();
                if (vMac == null) vMac = string.Empty;
                vDeviceInfo.mac_addr = vMac;
                ToolKitBaseDebugManager.LogError(vMac);
                vDeviceInfo.udid = SystemInfo.deviceUniqueIdentifier;
                vDeviceInfo.isp = "isp";
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                        vDeviceInfo.network = "wifi";
                else
                        vDeviceInfo.network = "nowifi";
                vDeviceInfo.app_channel = "android";
                GameVersion vGameVersion = GameSetting.Instance.GameVersionObj;
                vDeviceInfo.app_ver = vGameVersion.VersionString;

                vMessage.DeviceInfo = vDeviceInfo;

                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_THIRDPARTYLOGIN, vMessage);
        }

        private void _sendThirdPartyQuickLoginMessage()
        {
                Protocol.MSG_C2A_ThirdPartyLogin_PB vMessage = new Protocol.MSG_C2A_ThirdPartyLogin_PB();
                vMessage.TPID = 0;

                Protocol.ST_DeviceInfo_PB vDeviceInfo = new Protocol.ST_DeviceInfo_PB();

                vDeviceInfo.IPV4 = Network.player.ipAddress.ToString();
                vDeviceInfo.device_model = SystemInfo.deviceModel;
                vDeviceInfo.device_height = Screen.height;
                vDeviceInfo.device_width = Screen.width;
                vDeviceInfo.os_name = SystemInfo.operatingSystem;
                vDeviceInfo.os_ver = SystemInfo.operatingSystem;
                string vMac = ToolKitBaseHelper.GetMacAddress();
                if (vMac == null) vMac = string.Empty;
                vDeviceInfo.mac_addr = vMac;
                ToolKitBaseDebugManager.LogError(vMac);
                vDeviceInfo.udid = SystemInfo.deviceUniqueIdentifier;
                vDeviceInfo.isp = "isp";
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                        vDeviceInfo.network = "wifi";
                else
                        vDeviceInfo.network = "nowifi";
                vDeviceInfo.app_channel = "android";
                GameVersion vGameVersion = GameSetting.Instance.GameVersionObj;
                vDeviceInfo.app_ver = vGameVersion.VersionString;

                vMessage.DeviceInfo = vDeviceInfo;

                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_THIRDPARTYQUICKLOGIN, vMessage);
        }

        private void _sendBindAccountMessage()
        {
                Protocol.MSG_C2A_BindAccount_PB vMessage = new Protocol.MSG_C2A_BindAccount_PB();
                // Binding sends the current stored account from UserInfo together with the new
                // name and password held by this session.
                vMessage.UserName = UserInfo.Instance.UserName;
                vMessage.Password = UserInfo.Instance.Password;
                vMessage.NewUserName = mb_vUserName;
                vMessage.NewPassword = mb_vUserPassword;

                ToolKitNWHelper.Instance.SendMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_BINDACCOUNT, vMessage);
        }

        //==>Update并检测
        public override void Update()
        {
                base.Update();

                // Before any packet has arrived, silence longer than NW_AUTHSESSION_TIME_OUT since
                // mb_fLastRecvPkgTime forces a close and a reconnect. The timer is reset so the
                // retry happens once per timeout period instead of every frame.
                if (!mb_bAuthStart && Time.time > mb_fLastRecvPkgTime + ToolKitNWHelper.NW_AUTHSESSION_TIME_OUT)
                {
                        CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_CONNECT_ERROR);
                        mb_fLastRecvPkgTime = Time.time;
                        ConnectToServer();
                }

                // After the first packet, once the socket is closed and 30 seconds have passed
                // since the last packet, the session reconnects to fetch the server list.
                // ConnectToServer sets mb_bAuthRun, so this fires only once per close. For
                // example, with the last packet at 100.0 and a close at 105.0, the reconnect
                // happens on the first frame after 130.0.
                if (mb_bAuthStart && !mb_bAuthRun && Time.time > mb_fLastRecvPkgTime + 30.0f)
                {
                        mb_iConnectSendMessageType = Protocol.AuthMessageType.MSG_C2A_GETSERVER;
                        ConnectToServer();
                }

                // While connected after the first packet, a wait longer than the timeout since
                // mb_fStartWaitConnect drops and reopens the connection. The pending request type
                // is unchanged, so it is sent again after the next logic start.
                if (mb_bAuthStart && mb_bAuthRun && Time.time > mb_fStartWaitConnect + ToolKitNWHelper.NW_AUTHSESSION_TIME_OUT)
                {
                        CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_CONNECT_ERROR);
                        ConnectToServer();
                }
        }

        protected override void ProcessRecvedMessage()
        {
                // Each packet is an 8-byte big-endian head, decoded into CA_MG_HEAD, followed by a
                // body; mb_usSize counts the whole packet, head included. The head buffer, its
                // stream and its reader are reused for every packet in the loop.
                byte[] bHeadBuffer = new byte[8];
                MemoryStream vHeadStream = new MemoryStream(bHeadBuffer);
                EndianBinaryReader vReader = new EndianBinaryReader(EndianBitConverter.Big, vHeadStream);
                CA_MG_HEAD vHead = new CA_MG_HEAD();
                while (mb_vRecvBuffer.GetBuffValidSize() >= 8)
                {
                        //==>读取HEAD数据
                        mb_vRecvBuffer.GetData(ref bHeadBuffer, 8);
                        // Rewinding makes CADecode read this packet's head from the start of the
                        // shared buffer, not from where the previous decode stopped.
                        vHeadStream.Position = 0;
                        vHead.CADecode(vReader);

                        // If the full packet is not buffered yet, the loop stops before the head
                        // is popped, leaving the packet's bytes in place so it is parsed again
                        // when more data arrives.
                        if (vHead.mb_usSize > mb_vRecvBuffer.GetBuffValidSize())
                        {
                                break;
                        }

                        //==>读取MESSAGE数据
                        if (!mb_vRecvBuffer.PopData(8))
                        {
                                break;
                        }

                        // Example: a head size of 20 gives a 12-byte body; a size of 8 or less
                        // gives no body, and an empty stream is passed on.
                        int iMessageBodySize = vHead.mb_usSize - 8;
                        MemoryStream vMessageStream = new MemoryStream();
                        if (iMessageBodySize > 0)
                        {
                                byte[] bMessageBuffer = new byte[iMessageBodySize];
                                bool bGetBodyError = mb_vRecvBuffer.PopDataArray(ref bMessageBuffer, iMessageBodySize);
                                // Parsing goes on only when PopDataArray returns true; on false
                                // the loop stops and the remaining bytes are left for Regroup.
                                if (!bGetBodyError)
                                {
                                        break;
                                }
                                vMessageStream = new MemoryStream(bMessageBuffer);
                        }

                        _handleRecvMessage(vHead, vMessageStream, iMessageBodySize);
                        // Every handled packet, of any type, finishes the loading icon and marks
                        // the session as started, which moves Update to its post-start branches.
                        GUILoginManager.Instance.Login.FinishLoadingIcon();
                        mb_bAuthStart = true;
                }

                // Regroup runs after the loop whether it ended by draining the buffer or on an
                // incomplete packet.
                mb_vRecvBuffer.Regroup();
        }

        private void _handleRecvMessage(CA_MG_HEAD vMessageHead, MemoryStream vMessageStream, int iMessageBodySize)
        {
                // Any received packet, including types with no case below, refreshes the idle
                // timer that Update compares against.
                mb_fLastRecvPkgTime = Time.time;
                switch ((Protocol.AuthMessageType)vMessageHead.mb_usMsgType)
                {
                        case Protocol.AuthMessageType.MSG_A2C_LOGIC_START:
                                {
                                        _handleLogicStart();
                                }
                                break;
                        case Protocol.AuthMessageType.MSG_A2C_GETUID:
                                {
                                        _handleGetUid(vMessageStream, iMessageBodySize);
                                }
                                break;
                        case Protocol.AuthMessageType.MSG_A2C_REGISTER:
                                {
                                        _handleRegister(vMessageStream, iMessageBodySize);
                                }
                                break;
                        // Third-party login and quick-login replies are accepted but trigger no
                        // action.
                        case Protocol.AuthMessageType.MSG_A2C_THIRDPARTYLOGIN:
                                {
                                        break;
                                }
                        case Protocol.AuthMessageType.MSG_A2C_BINDACCOUNT:
                                {
                                        _handleBindAccount(vMessageStream, iMessageBodySize);
                                        break;
                                }
                        case Protocol.AuthMessageType.MSG_A2C_THIRDPARTYQUICKLOGIN:
                                {
                                        break;
                                }
                }
        }

        private void _handleLogicStart()
        {
                // Sends the request stored by SetSendMessageType; a stored type with no case here
                // sends nothing.
                switch (mb_iConnectSendMessageType)
                {
                        case Protocol.AuthMessageType.MSG_C2A_GETUID:
                                {
                                        _sendLoginMessage();
                                }
                                break;
                        case Protocol.AuthMessageType.MSG_C2A_GETSERVER:
                                {
                                        _sendGetServerMessage();
                                }
                                break;
                        case Protocol.AuthMessageType.MSG_C2A_REGISTER:
                                {
                                        _sendRegisterMessage();
                                }
                                break;
                        case Protocol.AuthMessageType.MSG_C2A_QUICKREGISTER:
                                {
                                        _sendQuickRegisterMessage();
                                        break;
                                }
                        case Protocol.AuthMessageType.MSG_C2A_THIRDPARTYLOGIN:
                                {
                                        _sendThirdPartyLoginMessage();
                                        break;
                                }
                        case Protocol.AuthMessageType.MSG_C2A_BINDACCOUNT:
                                {
                                        _sendBindAccountMessage();
                                        break;
                                }
                        case Protocol.AuthMessageType.MSG_C2A_THIRDPARTYQUICKLOGIN:
                                {
                                        _sendThirdPartyQuickLoginMessage();
                                        break;
                                }
                }
        }

        private void _handleGetUid(MemoryStream vMessageStream, int iMessageBodySize)
        {
                // Deserialize reads iMessageBodySize bytes from the body stream into a login
                // reply.
                Protocol.MSG_A2C_Login_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_A2C_Login_PB), iMessageBodySize) as Protocol.MSG_A2C_Login_PB;

                // A forbidden account is reported and handling stops here, before the result code
                // is read, so even a success code does not log in.
                if (vMessage.AccountState == (int)UserStatus.US_FORBID)
                {
                        GUICommonManager.Instance.ShowGameDialog("账号状态异常，请联系客服！", GUIHelper.GameDialogType.GDT_TIP);
                        return;
                }

                switch ((LoginRespondCode)vMessage.ResultCode)
                {
                        case LoginRespondCode.CODE_A2C_SUCCESS:
                                {
                                        // The session key is stored on the game session before
                                        // ConnectToGameServer is called. ChangeToGameSession also
                                        // closes the battle socket and replaces this session as
                                        // NetworkManager's active one, so Update's timeout checks
                                        // here stop running.
                                        GUILoginManager.Instance.LoginSuccess();
                                        NetworkManager.Instance.mb_vGameServerSession.mb_vSessionKey = vMessage.SessionKey;
                                        NetworkManager.Instance.ChangeToGameSession();

                                        //==>连接游戏服务器
                                        mb_vServerInfo.IP = vMessage.GameServerIP;
                                        mb_vServerInfo.ID = (uint)vMessage.GameServerID;
                                        mb_vServerInfo.Port = (uint)vMessage.GameServerPort;
                                        mb_vServerInfo.Name = "sanguofwq";
                                        NetworkManager.Instance.mb_vGameServerSession.ConnectToGameServer();
                                }
                                break;
                        case LoginRespondCode.CODE_A2C_NO_USER:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("用户名不存在，请重新输入！"), GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        case LoginRespondCode.CODE_A2C_ERROR_PWD:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("用户密码错误，请重新输入！"), GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        case LoginRespondCode.CODE_A2C_THIRD_PART_VARIFY_FAILED:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("验证失败！"), GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        case LoginRespondCode.CODE_A2C_PWD_ILLEGAL:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("用户密码错误，请重新输入！"), GUIHelper.GameDialogType.GDT_TIP);
                                        break;
                                }
                        // A down server and a missing server both show the maintenance text. When
                        // OpenTime is positive, GetTimeString formats it and the result is
                        // appended on a new line; zero or a negative value shows the maintenance
                        // line alone.
                        case LoginRespondCode.CODE_A2C_GAMESERVER_DOWN:
                        case LoginRespondCode.CODE_A2C_HAS_NOT_GAMESERVER:
                                {
                                        int iOpenTime = vMessage.OpenTime;
                                        string sMessage = LangLocalize.Get("服务器正在维护！");
                                        if (iOpenTime > 0)
                                        {
                                                string sOpenTime = "\n" + LangLocalize.Get("开服剩余时间：");
                                                string sOpenTimeString = ToolKitBaseHelper.GetTimeString((int)iOpenTime);
                                                sMessage += sOpenTime + sOpenTimeString;
                                        }
                                        GUICommonManager.Instance.ShowGameDialog(sMessage, GUIHelper.GameDialogType.GDT_TIP);
                                        break;
                                }
                        // Any other code, including declared ones with no case such as
                        // CODE_A2C_ERROR_VER, shows the generic failure text.
                        default:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("登录失败，请检查网络后重试！"), GUIHelper.GameDialogType.GDT_TIP);
                                        break;
                                }
                }
        }

        private void _handleBindAccount(MemoryStream vMessageStream, int iMessageBodySize)
        {
                Protocol.MSG_A2C_BindAccount_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_A2C_BindAccount_PB), iMessageBodySize) as Protocol.MSG_A2C_BindAccount_PB;

                // The same forbidden-account check as login, made before the result code is read.
                if (vMessage.AccountState == (int)UserStatus.US_FORBID)
                {
                        GUICommonManager.Instance.ShowGameDialog("账号状态异常，请联系客服！", GUIHelper.GameDialogType.GDT_TIP);
                        return;
                }

                switch ((LoginRespondCode)vMessage.ResultCode)
                {
                        // Success follows the login path for the session key and the game
                        // connection, but it neither calls LoginSuccess nor fills mb_vServerInfo.
                        case LoginRespondCode.CODE_A2C_SUCCESS:
                                {
                                        NetworkManager.Instance.mb_vGameServerSession.mb_vSessionKey = vMessage.SessionKey;
                                        NetworkManager.Instance.ChangeToGameSession();
                                        NetworkManager.Instance.mb_vGameServerSession.ConnectToGameServer();
                                }
                                break;
                        case LoginRespondCode.CODE_A2C_NO_USER:
                                {
                                        GUICommonManager.Instance.ShowGameDialog("用户名不存在，请重新输入！", GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        case LoginRespondCode.CODE_A2C_ERROR_PWD:
                                {
                                        GUICommonManager.Instance.ShowGameDialog("用户密码错误，请重新输入！", GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        // CODE_A2C_USER_ILLEGAL has a case only for binding; in a login reply it
                        // falls through to the default text.
                        case LoginRespondCode.CODE_A2C_USER_ILLEGAL:
                                {
                                        GUICommonManager.Instance.ShowGameDialog("用户不是游客，不能绑定！", GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        default:
                                {
                                        GUICommonManager.Instance.ShowGameDialog("绑定失败，请检查网络后重试！", GUIHelper.GameDialogType.GDT_TIP);
                                        break;
                                }
                }
        }

        private void _handleRegister(MemoryStream vMessageStream, int iMessageBodySize)
        {
                Protocol.MSG_A2C_Register_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_A2C_Register_PB), iMessageBodySize) as Protocol.MSG_A2C_Register_PB;
                switch ((RegisterRespondCode)vMessage.ResultCode)
                {
                        // On success the registration form's name and password are copied into the
                        // login form, and the login frame replaces the register frame. Clearing
                        // mb_bIsDefaultPassword makes the next login hash the typed password
                        // instead of sending the stored one.
                        case RegisterRespondCode.CODE_A2C_SUCCESS:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("注册成功！"), GUIHelper.GameDialogType.GDT_TIP);
                                        GUILoginManager.Instance.Login.mb_vUsername.value = GUILoginManager.Instance.Login.mb_vRGUsername.value;
                                        GUILoginManager.Instance.Login.mb_vPassword.value = GUILoginManager.Instance.Login.mb_vRGPassword.value;
                                        GUILoginManager.Instance.Login.mb_vLoginFrame.SetActive(true);
                                        GUILoginManager.Instance.Login.mb_vRegisterFrame.SetActive(false);
                                        GUILoginManager.Instance.Login.mb_bIsDefaultPassword = false;
                                }
                                break;
                        case RegisterRespondCode.CODE_A2C_USED_USERNAME:
                                {
                                        GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("用户名已存在！"), GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                        default:
                                {
                                        // Register codes with no case show the raw numeric code.
                                        GUICommonManager.Instance.ShowGameDialog("error: " + vMessage.ResultCode.ToString(), GUIHelper.GameDialogType.GDT_TIP);
                                }
                                break;
                }
        }

        private enum ChannelMask
        {
                CM_NONE_QQ = 1,
                CM_QQ = 2
        }
        private enum ServerStatusCode
        {
                CODE_A2C_SERVER_INVALID = 0,
                CODE_A2C_SERVER_OK = 1,
                CODE_A2C_SERVER_HEAVY = 2,
                CODE_A2C_SERVER_BUSY = 3,
        }

        private enum RegisterRespondCode
        {
                CODE_A2C_SUCCESS = 0,
                CODE_A2C_USED_USERNAME = 4,
        }

        /// <summary>
        /// The values are compared, after a cast, with the ResultCode of login and bind replies.
        /// </summary>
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
                CODE_A2C_HAS_NOT_GAMESERVER = 15
        }

        /// <summary>
        /// Compared with a reply's AccountState; only US_FORBID is checked.
        /// </summary>
        private enum UserStatus
        {
                US_NORAML = 0,
                US_FORBID = 1,
        }
}
