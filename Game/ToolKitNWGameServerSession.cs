/*
 * Runs the client side of the game-server connection on top of ToolKitNWConnector: it holds
 * login-session state, checks the connect and receive timeouts every frame, and splits the receive
 * buffer into framed messages. ProcessRecvedMessage decodes each 12-byte big-endian CS_MG_HEAD,
 * pops the header and body from mb_vRecvBuffer, and passes the body as a MemoryStream to
 * _handleRecvMessage, which switches on the message type and calls one handler per type. Most
 * handlers deserialize the body with mb_vPBSerializer, write the result into the asset objects of
 * ControlCenter.Instance.mb_vPlayer, and then ask a GUI manager to refresh. The login exchange
 * sets the call order: a logic-start message triggers the login request, the login reply creates
 * the player object that later handlers read, and sync steps repeat until the sync-end message
 * arrives. CloseSocket and Init clear the logic-start flag and user ID that this flow sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Game-server session. The receive buffer, connection flags, connect-wait timestamps, last-receive
/// time and protobuf serializer it uses are inherited from ToolKitNWConnector.
/// </summary>
public class ToolKitNWGameServerSession : ToolKitNWConnector
{
    /// <summary>
    /// Per-message-type traffic tally filled by RecordPack: the type, how many packets of that type
    /// were recorded, and the summed byte size of those packets.
    /// </summary>
    public class PackRecord
    {
        public int mb_iPackType;
        public int mb_iPackCount;
        public int mb_iPackTotalSize;

        public PackRecord()
        {
            mb_iPackType = 0;
            mb_iPackCount = 0;
            mb_iPackTotalSize = 0;
        }
    }

    /// <summary>
    /// Login credentials kept for the session; Reset sets both to empty strings.
    /// </summary>
    public string mb_vUserName;
    public string mb_vUserPassword;

    /// <summary>
    /// User ID taken from a successful login reply; Reset and CloseSocket set it back to 0.
    /// </summary>
    public uint mb_uiUserID;
    /// <summary>
    /// Set to null by Reset; no other code in this class assigns it.
    /// </summary>
    public byte[] mb_vSessionKey;
    /// <summary>
    /// True once the server has sent a logic-start message or a successful login reply. It gates
    /// the receive-timeout check in Update and is cleared by Init and CloseSocket.
    /// </summary>
    public bool mb_bLogicStart;
    private float mb_fLastSyncHeartBeatTime;

    public ToolKitNWGameServerSession()
    {
    }

    /// <summary>
    /// Runs the connector's Init first, then clears the logic flag and the receive timestamp so a
    /// reused session starts with no carried-over timeout window, and tags the session as
    /// client-to-game-server.
    /// </summary>
    public override void Init()
    {
        base.Init();
        mb_bLogicStart = false;
        mb_fLastSyncHeartBeatTime = 0;
        mb_fLastRecvPkgTime = 0;

        mb_eSessionType = ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_GAMESERVER;
    }

    /// <summary>
    /// Clears identity data only. Connection state, mb_bLogicStart and the timestamps are not
    /// touched, so closing the socket is a separate call.
    /// </summary>
    public void Reset()
    {
        mb_vUserName = string.Empty;
        mb_vUserPassword = string.Empty;
        mb_vSessionKey = null;
        mb_uiUserID = 0;
    }

    /// <summary>
    /// Records now as the time of the last received packet. Update measures the receive timeout
    /// from this value, so calling it delays that check by a full NW_GAMESESSION_TIME_OUT.
    /// </summary>
    public void ResetRecvPkgTime()
    {
        mb_fLastRecvPkgTime = Time.time;
    }

    /// <summary>
    /// The base close runs first. The login-derived state is then dropped, so after a reconnect the
    /// session goes through logic start and login again.
    /// </summary>
    public override void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        base.CloseSocket(eDisconnectFlag);
        mb_bLogicStart = false;
        mb_uiUserID = 0;

        // Only the timeout reason is logged, with the current time and the last receive time side
        // by side. For example, 125.3|94.1 means about 31 seconds passed without a packet.
        if(eDisconnectFlag == ToolKitNWHelper.DisconnectFlagType.DFT_TIMEOUT_ERROR)
        {
            ToolKitBaseDebugManager.LogError("Client Close Socket Flag Time Out " + Time.time + "|" + mb_fLastRecvPkgTime);
        }
    }

    public override void Update()
    {
        // The frame time is read once and shared by both checks below.
        float fCurTime = Time.time;

        base.Update();

        float fTimeOut = ToolKitNWHelper.NW_GAMESESSION_TIME_OUT;
        // Receive-timeout check, active only while connected and after logic start. If the timeout
        // were 30 and the last receive were at 100, it fires once the frame time passes 130. It
        // then moves the timestamp to that time, so it cannot fire again until another full span
        // has elapsed. The socket is not closed here.
        if (mb_bConnected && 
            mb_bLogicStart && 
            fCurTime > mb_fLastRecvPkgTime + fTimeOut)
        {
            mb_fLastRecvPkgTime = fCurTime;
        }

        // Connect-wait guard. If the wait flag is still set NW_SESSION_CONNECT_TIME_OUT seconds
        // after mb_fStartWaitConnect, the socket is closed with DFT_WAIT_CONNECT_ERROR.
        // OnConnected clears the flag, which ends this check after a successful connect.
        if (mb_bWaitConnect && fCurTime > mb_fStartWaitConnect + ToolKitNWHelper.NW_SESSION_CONNECT_TIME_OUT)
        {
            CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_WAIT_CONNECT_ERROR);
        }
    }

    /// <summary>
    /// Connects to the server the auth session currently reports. It is also registered as the OK
    /// callback of the disconnect dialog, so it is the reconnect path as well.
    /// </summary>
    public void ConnectToGameServer()
    {
        ToolKitNWAuthServerSession.ServerInfo vServerInfo = NetworkManager.Instance.mb_vAuthServerSession.GetServerInfo();
        // The port from the server info is cast to int for ConnectToServer.
        ConnectToServer(vServerInfo.IP, (int)vServerInfo.Port);
    }

    protected override void Connected(IAsyncResult iar)
    {
        base.Connected(iar);
    }

    protected override void OnConnected()
    {
        base.OnConnected();

        // Clearing the wait flag after base.OnConnected ends the connect-timeout window that
        // Update watches.
        mb_bWaitConnect = false;
    }

    #region Test
    private float mb_fDebugPackBeginTime = -1;
    int mb_iDebugPackTotalSize = 0;
    float mb_fDebugPackPrintTime = 0;

    /// <summary>
    /// Tally table keyed by the boxed ushort message type, with a PackRecord as each value. It is a
    /// non-generic Hashtable, so entries are read back with an as cast.
    /// </summary>
    System.Collections.Hashtable mb_vDebugPackRecordMap = new System.Collections.Hashtable();

    /// <summary>
    /// Adds one packet of packSize bytes to the overall total and to the PackRecord for its type,
    /// creating the record on the first packet of that type. For example, two packets of type 7
    /// with 20 and 30 bytes leave that record with count 2 and total 50, and add 50 to
    /// mb_iDebugPackTotalSize.
    /// </summary>
    protected void RecordPack(ushort packType, int packSize)
    {
        mb_iDebugPackTotalSize += packSize;

        // The Hashtable indexer returns null for a missing key, which is how a type seen for the
        // first time is detected.
        PackRecord entry = mb_vDebugPackRecordMap[packType] as PackRecord;
        if (entry == null)
        {
            PackRecord newPackEntry = new PackRecord();
            mb_vDebugPackRecordMap.Add(packType, newPackEntry);

            // The record is read back from the table after Add, so entry refers to the same object
            // as newPackEntry.
            entry = mb_vDebugPackRecordMap[packType] as PackRecord;
        }
        // The type is written on every call, so a new record gets its type on its first packet.
        entry.mb_iPackType = packType;
        entry.mb_iPackCount += 1;
        entry.mb_iPackTotalSize += packSize;
    }

    /// <summary>
    /// Builds a list of the records ordered by total size, largest first, by insertion. Each record
    /// goes in front of the first listed record whose total it strictly exceeds, or at the end if
    /// there is none.
    /// </summary>
    protected void PrintPackRecord()
    {
        System.Collections.ArrayList vPackRecordList = new System.Collections.ArrayList();

        foreach (System.Collections.DictionaryEntry entry in mb_vDebugPackRecordMap)
        {
            PackRecord existedEntry = (PackRecord)entry.Value;

            bool bInserted = false;
            for (int index = 0; index < vPackRecordList.Count; ++index)
            {
                PackRecord vRecordEntry = vPackRecordList[index] as PackRecord;
                if(vRecordEntry == null)
                {
                    continue;
                }
                // The strict comparison keeps equal totals in table enumeration order. For
                // example, totals 50, 80, 50 arriving in that order give 80, 50, 50.
                if(existedEntry.mb_iPackTotalSize > vRecordEntry.mb_iPackTotalSize)
                {
                    vPackRecordList.Insert(index, existedEntry);
                    bInserted = true;
                    break;
                }
            }

            if(!bInserted)
            {
                vPackRecordList.Add(existedEntry);
            }//if
        }//foreach

        for (int index = 0; index < vPackRecordList.Count; ++index )
        {
            PackRecord vRecordEntry = vPackRecordList[index] as PackRecord;
            if(vRecordEntry == null)
            {
                continue;
            }
        }
    }

    //Debug
    private float mb_fDebugSecPackTime = 0;
    private int mb_iDebugSecPackMaxTotalSize = 0;
    private int mb_iDebugSecPackTotalSize = 0;
    //Debug
    #endregion

    protected override void ProcessDisconnectFlag(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        // DFT_NONE is the only flag that is ignored. Every other disconnect reason resets the
        // tutorial and shows a dialog whose OK button reconnects to the game server.
        switch (eDisconnectFlag)
        {
            case ToolKitNWHelper.DisconnectFlagType.DFT_NONE:
                break;
            default:
                {
                    GUITutorialManager.Instance.Reuse();
                    GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("和服务器断开连接，点击确定重新连接"), GUIHelper.GameDialogType.GDT_TIP);
                    // The OK callback is registered after the dialog is shown. Pressing OK reads
                    // the server address from the auth session again.
                    GUICommonManager.Instance.RegisterDialogOKCallback(new EventDelegate(ConnectToGameServer));
                }
                break;
        };
    }

    /// <summary>
    /// Takes every complete message from mb_vRecvBuffer in one call. The loop stops at the first
    /// message whose declared size exceeds the buffered byte count, before any of that message is
    /// popped.
    /// </summary>
    protected override void ProcessRecvedMessage()
    {
        // One 12-byte header buffer, its stream and a big-endian reader are created once per call
        // and reused for every message; the stream is rewound before each decode.
        byte[] vMsgHeadBuffer = new byte[12];
        MemoryStream vMsgHeadBufferStream = new MemoryStream(vMsgHeadBuffer);
        MiscUtil.IO.EndianBinaryReader vBigReader = new MiscUtil.IO.EndianBinaryReader(MiscUtil.Conversion.EndianBitConverter.Big, vMsgHeadBufferStream);

        CS_MG_HEAD vMessageHead = new CS_MG_HEAD();

        mb_iDebugSecPackTotalSize = 0;

        // With fewer than 12 buffered bytes not even a header is available, so the loop ends.
        while ((mb_vRecvBuffer.GetBuffValidSize() >= 12))
        {
            //Read MsgPreFix
            mb_vRecvBuffer.GetData(ref vMsgHeadBuffer, 12);
            // Rewinding is needed because the previous CSDecode left the stream at its end;
            // without it the next decode would hit end of stream.
            vMsgHeadBufferStream.Position = 0;
            vMessageHead.CSDecode(vBigReader);

            // mb_usSize counts the header, and the header is still in the buffer here, so both
            // sides include it. For example, with 30 bytes buffered and a declared size of 40, the
            // loop stops and waits for 10 more bytes.
            if (vMessageHead.mb_usSize > mb_vRecvBuffer.GetBuffValidSize())
            {
                break;
            }

            //Pop MsgHead
            if (!mb_vRecvBuffer.PopData(12))
            {
                // If the header pop fails, the loop ends without dispatching anything for this
                // message.
                break;
            }


            // The body length is the declared size minus the 12-byte header: a size of 40 gives a
            // 28-byte body, and a size of 12 gives 0. A declared size below 12 makes this
            // negative, which also takes the empty-stream branch below.
            int nMessageBodySize = vMessageHead.mb_usSize - 12;
            //此处为什么需要要用MemoryStream， 模仿socket的压入数据，从而再进行解析
            MemoryStream vMessageBodyStream = null;

            if (nMessageBodySize > 0)
            {
                byte[] vMsgBodyBuffer = new byte[nMessageBodySize];

                // The body is popped into a newly allocated array, so each handler gets its own
                // byte array.
                bool bSuccess = mb_vRecvBuffer.PopDataArray(ref vMsgBodyBuffer, nMessageBodySize);
                if (!bSuccess)
                {
                    // A failed body pop ends the loop; the header bytes were already popped above.
                    break;
                }

                vMessageBodyStream = new MemoryStream(vMsgBodyBuffer);
            }
            else
            {
                // A message with no body still gets a stream (an empty one), so no handler
                // receives null.
                vMessageBodyStream = new MemoryStream(0);
            }
            // Dispatch happens inside the loop, so handlers run in arrival order, each before the
            // next header is read.
            _handleRecvMessage(vMessageHead, vMessageBodyStream);
        }//while

        // Regroup is called once after the loop, whether the loop ended on a short buffer or on a
        // failed pop.
        mb_vRecvBuffer.Regroup();
    }

    /// <summary>
    /// Casts the header's numeric type to Protocol.GameServerMessageType and calls the matching
    /// handler with the body stream. A type with no case is dropped with no effect. The heartbeat
    /// case, logic start, sync end, cancel battle, start match and leave clan do not read the body.
    /// </summary>
    private void _handleRecvMessage(CS_MG_HEAD vMessageHead, MemoryStream vMessageStream)
    {
        switch ((Protocol.GameServerMessageType)vMessageHead.mb_usMsgType)
        {
            case Protocol.GameServerMessageType.MSG_S2C_HEARTBEAT:
                {
                    // A server heartbeat is answered at once with a heartbeat request back to the
                    // server.
                    ToolKitNWHelper.Instance.RequestGameServerHeartbeat();
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_LOGIC_START:
                {
                    _handleLogicStartMessage(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_REQ_LOGIN:
                {
                    _handlerS2CLogin(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SYNCALLINFO:
                {
                    _handlerS2CSyncInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SYNCALLINFO_END:
                {
                    _handlerS2CSyncInfoEnd(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_PLAYER_PROPERTY:
                {
                    _handlerS2CPlayerProperty(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CASH_ASSET_INFO:
                {
                    _handlerS2CCashAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CARD_ASSET_INFO:
                {
                    _handlerS2CCardAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SHOP_ASSET_INFO:
                {
                    _handlerS2CShopAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BUY_SHOP:
                {
                    _handlerS2CBuyShopInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BATTLE_ASSET_INFO:
                {
                    _handlerS2CBattleAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_TRANSFER2BATTLESERVER:
                {
                    _handlerS2CTransfer2BattleServer(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CARD_LEVELUP:
                {
                    _handlerS2CCardLevelUp(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CARD_USE:
                {
                    _handlerS2CCardUse(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_TIP:
                {
                    _handleTipMessage(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CANCEL_BATTLE:
                {
                    _handleCancelBattle(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_START_MATCH:
                {
                    _handleStartMatch(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CHEST_ASSET_INFO:
                {
                    _handleS2CChestAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_PLAYER_LEVELUP:
                {
                    _handleS2CPlayerLevelUp(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_ADD_GOLD_ANIMATION:
                {
                    _handleS2CAddGoldAnimation(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_ADD_EXP_ANIMATION:
                {
                    _handleS2CAddExpAnimation(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_PLAY_UPGRADE_ANIMATION:
                {
                    _handleS2CPlayerUpgradeAnimation(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_OPEN_CHEST:
                {
                    _handleS2COpenChest(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BATTLERECORD_ASSET_INFO:
                {
                    _handleS2CBattleRecordAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BATTLE_TV_RECORD:
                {
                    _handleS2CBattleTVRecordInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BATTLE_REPLAY:
                {
                    _handleS2CBattleReplay(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_TRAINING_ASSET_INFO:
                {
                    _handleS2CTrainingAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_LOCAL_HONOR_RANK:
                {
                    _handlerS2CLocalHonorRankInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_WORLD_HONOR_RANK:
                {
                    _handlerS2CWorldHonorRankInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_ARENA_CHANGE:
                {
                    _handleS2CArenaChange(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_ENERGY_ASSET_INFO:
                {
                    _handleS2CEnergyAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_PLAYER_RENAME:
                {
                    _handleS2CPlayerRenameInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_TOURNAMENT_BASIC_INFO:
                {
                    _handleS2CTournamentBasicInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_TOURNAMENT_DETAIL_INFO:
                {
                    _handleS2CTournamentDetailInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_PLAYER_PROFILE:
                {
                    _handlerS2CPlayerProfileInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_TASK_ASSET_INFO:
                {
                    _handleS2CTaskAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_LIST:
                {
                    _handleS2CClanListInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_ASSET:
                {
                    _handleS2CClanAsset(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SEARCH_CLAN:
                {
                    _handleS2CSearchClan(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_DETAIL:
                {
                    _handleS2CClanDetailInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_INVALID_CLAN:
                {
                    _handleS2CInvalidClan(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SYSTEM_CONFIG:
                {
                    _handleS2CSystemConfig(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_PRE_RECHARGE:
                {
                    _handlerS2CPreRecharge(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_RECHARGESUCCESS:
                {
                    _handlerS2CRechargeSuccess(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_FRIEND_BATTLE_RECORD:
                {
                    _handleS2CClanFriendBattleRecord(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_MAIL_ASSET_INFO:
                {
                    _handleS2CMailAsset(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_LOG_INFO:
                {
                    _handleS2CClanLogInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_LEAVE_CLAN:
                {
                    _handleS2CLeaveClan(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_LOCAL_RANK:
                {
                    _handleS2ClanLocalRank(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_GLOBAL_RANK:
                {
                    _handleS2CClanGlobalRank(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_ACTIVITY_CONFIG_INFO:
                {
                    _handleS2CActivityConfigInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_ACTIVITY_ASSET_INFO:
                {
                    _handleS2CActivityAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_STUFLIST:
                {
                    _handleS2CGetStuffList(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_OPERATION_RESULT:
                {
                    _handleS2COperationResult(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SIGN_ASSET_INFO:
                {
                    _handleS2CSignAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_SHOW_LAMP:
                {
                    _handleS2CLampInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_CLAN_ONLINE:
                {
                    _handleS2CClanOnline(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BUY_ASSET_INFO:
                {
                    _handleS2CBuyAssetInfo(vMessageStream);
                    break;
                }
            case Protocol.GameServerMessageType.MSG_S2C_BUY_ENERGY_RET:
                {
                    _handleS2CBuyEnergyRet(vMessageStream);
                    break;
                }
        }
    }

    /// <summary>
    /// Shows the server's tip text as a WT_SERVER warning line. No player state is read, so this
    /// handler works even before login.
    /// </summary>
    protected void _handleTipMessage(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Tip_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Tip_PB)) as Protocol.MSG_S2C_Tip_PB;
        GUICommonManager.Instance.SetWarningLine(vMessage.TipContent, GUIHelper.WaringType.WT_SERVER);
    }

    #region MessageHandler
    /// <summary>
    /// Logic start sets the flag and then sends the login request. The login reply arrives later as
    /// MSG_S2C_REQ_LOGIN and is handled by _handlerS2CLogin.
    /// </summary>
    protected void _handleLogicStartMessage(MemoryStream vMessageStream)
    {
        mb_bLogicStart = true;
        ToolKitNWHelper.Instance.RequestLoginGameServer();
    }

    protected void _handlerS2CLogin(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Login_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Login_PB)) as Protocol.MSG_S2C_Login_PB;

        // Any nonzero result code ends the game and no player object is created. Code 9 shows a
        // dialog before ControlCenter.ExitGame is called; other codes exit without a dialog.
        if (vMessage.ResultCode != 0)
        {
            if (vMessage.ResultCode == 9)
            {
                GUICommonManager.Instance.ShowGameDialog("服务器繁忙，建议尝试连接其他服务器", GUIHelper.GameDialogType.GDT_TIP);
            }
            ControlCenter.Instance.ExitGame();
            return;
        }

        // The user ID is kept on the session; CloseSocket resets it to 0.
        mb_uiUserID = vMessage.UserID;

        //Init
        PlayerAsset vPlayer = new PlayerAsset();
        // A new PlayerAsset replaces any earlier one on ControlCenter, so a repeated login
        // discards the old asset data. The handlers that check mb_vPlayer for null do nothing
        // until this line has run.
        vPlayer.Init(mb_uiUserID);
        ControlCenter.Instance.mb_vPlayer = vPlayer;

        // The player state is cast directly from the message integer.
        vPlayer.PlayerState = (GameControllerHelper.PlayerState)vMessage.PlayerState;

        // The flag is set again here, so the receive-timeout check is active even when no
        // logic-start message came first.
        mb_bLogicStart = true;

        // Routing by state: a new player enters the training tutorial at the RETRACT step. For
        // other players, RecoverOffLine false switches to the main city; true only sets
        // mb_bRecovery and changes no scene here.
        if (vPlayer.PlayerState == GameControllerHelper.PlayerState.PS_NEW)
        {
            WorldManager.Instance.mb_bRecovery = false;
            TrainingManager.Instance.StartTrainingTutorial((int)TrainingManager.TrainingTutorialStepEnum.RETRACT);
        }
        else
        {
            if (!vMessage.RecoverOffLine)
            {
                WorldManager.Instance.mb_bRecovery = false;
                WorldManager.Instance.ChangeToMainCity();
            }
            else
            {
                WorldManager.Instance.mb_bRecovery = true;
            }
        }
    }

    /// <summary>
    /// Stepwise sync. Each sync message carries its step number, and the client answers by
    /// requesting the next step: step 0 leads to a request for step 1, step 1 to step 2, and so on
    /// until the server sends the sync-end message.
    /// </summary>
    protected void _handlerS2CSyncInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_SyncAllInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_SyncAllInfo_PB)) as Protocol.MSG_S2C_SyncAllInfo_PB;

        ToolKitNWHelper.Instance.RequestSyncInfo((int)(vMessage.Step + 1));
    }

    /// <summary>
    /// Marks the player as fully synced and registers the account through TDGAAccount, using the
    /// UID string as the account ID plus the name and level. mb_vPlayer is read without a null
    /// check, so the login reply must have arrived first.
    /// </summary>
    protected void _handlerS2CSyncInfoEnd(MemoryStream vMessageStream)
    {
        ControlCenter.Instance.mb_vPlayer.SyncAll = true;

        TDGAAccount account = TDGAAccount.SetAccount(ControlCenter.Instance.mb_vPlayer.UID.ToString());
        account.SetAccountName(ControlCenter.Instance.mb_vPlayer.CharName);
        account.SetLevel((int)ControlCenter.Instance.mb_vPlayer.Level);
    }

    protected void _handlerS2CPlayerProperty(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Player_Property_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Player_Property_PB)) as Protocol.MSG_S2C_Player_Property_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            ControlCenter.Instance.mb_vPlayer.Exp = (uint)vMessage.Exp;
            ControlCenter.Instance.mb_vPlayer.Level = (uint)vMessage.PlayerLevel;
            ControlCenter.Instance.mb_vPlayer.CreateTime = vMessage.CreateTime;
            // Unless the player is in PS_AFTER_NAME, the displayed CharName is forced to
            // DEFAULT_NAME and the server's name is kept only in RealName. From PS_AFTER_NAME on,
            // the server's name is shown directly as CharName.
            if (ControlCenter.Instance.mb_vPlayer.PlayerState != GameControllerHelper.PlayerState.PS_AFTER_NAME)
            {
                ControlCenter.Instance.mb_vPlayer.CharName = GameControllerHelper.DEFAULT_NAME;
                ControlCenter.Instance.mb_vPlayer.RealName = vMessage.CharName;
            }
            else
            {
                ControlCenter.Instance.mb_vPlayer.CharName = vMessage.CharName;
            }

            // The top bar level and the main city view are refreshed only after all fields have
            // been written.
            GUITopBottomManager.Instance.RefreshLevel();

            GUIMainCityManager.Instance.Refresh();
        }
    }

    /// <summary>
    /// Updates or adds each currency in the message in mb_vCash; currencies not in the message keep
    /// their old amounts. For example, stored {A: 100, B: 5} and a message with A = 80 give {A: 80,
    /// B: 5}.
    /// </summary>
    protected void _handlerS2CCashAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CashAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CashAssetInfo_PB)) as Protocol.MSG_S2C_CashAssetInfo_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.CashAsset vCashAsset = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset;

            for (int index = 0, len = vMessage.CashList.Count; index < len; ++index)
            {
                if (vCashAsset.mb_vCash.ContainsKey((AssetHelper.CurrencyEnum)vMessage.CashList[index].CashType))
                {
                    vCashAsset.mb_vCash[(AssetHelper.CurrencyEnum)vMessage.CashList[index].CashType] = vMessage.CashList[index].Count;
                }
                else
                {
                    vCashAsset.mb_vCash.Add((AssetHelper.CurrencyEnum)vMessage.CashList[index].CashType, vMessage.CashList[index].Count);
                }
            }
            GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CASH);
        }
    }

    /// <summary>
    /// Cards are updated or added by CardType, storing the message entry object itself. Later edits
    /// to a stored entry, such as the fragment increment in _handlerS2CBuyShopInfo, change that
    /// same object.
    /// </summary>
    protected void _handlerS2CCardAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CardAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CardAsset_PB)) as Protocol.MSG_S2C_CardAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.CardAsset vCardAsset = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset;

            for (int index = 0, len = vMessage.CardList.Count; index < len; ++index)
            {
                if (vCardAsset.mb_vCard.ContainsKey(vMessage.CardList[index].CardType))
                {
                    vCardAsset.mb_vCard[vMessage.CardList[index].CardType] = vMessage.CardList[index];
                }
                else
                {
                    vCardAsset.mb_vCard.Add(vMessage.CardList[index].CardType, vMessage.CardList[index]);
                }
            }

            // Deck lists are written by position: the n-th deck in the message goes to slot n of
            // mb_vBattleDeck, counting from 0. That collection must already have a slot for every
            // deck sent; slots beyond the message's count keep their previous lists.
            vCardAsset.mb_iCurBattleDeck = vMessage.CurBattleDeck;
            int mb_iCount = 0;
            foreach (var deck in vMessage.BattleDeckList)
            {
                vCardAsset.mb_vBattleDeck[mb_iCount++] = deck.CardTypeList;
            }

            GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CARD);
        }
    }

    /// <summary>
    /// The shop's card list is rebuilt rather than merged: ReuseCardAsset runs before the new
    /// entries are appended, and the refresh time is set to the current second.
    /// </summary>
    protected void _handlerS2CShopAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ShopAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ShopAsset_PB)) as Protocol.MSG_S2C_ShopAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.ShopAsset vShopAsset = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset;

            vShopAsset.ReuseCardAsset();
            vShopAsset.mb_lRefreshTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();

            vShopAsset.mb_vCardSell.LeftTime = vMessage.CardList.LeftTime;
            vShopAsset.mb_vCardSell.List.AddRange(vMessage.CardList.List);

            GUIShopManager.Instance.Refresh();
        }
    }

    /// <summary>
    /// A profile for the local player (matched by UID, widened to long for the comparison) goes
    /// into the player's stored profile asset. Any other player's profile goes into a temporary
    /// asset that is only passed to the profile view and is not stored.
    /// </summary>
    protected void _handlerS2CPlayerProfileInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerProfile_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerProfile_PB)) as Protocol.MSG_S2C_PlayerProfile_PB;

        if(ControlCenter.Instance.mb_vPlayer != null)
        {
            if (vMessage.Profile.UID == (long)ControlCenter.Instance.mb_vPlayer.UID)
            {
                AssetHelper.PlayerProfileAsset vPlayerProfilet = ControlCenter.Instance.mb_vPlayer.mb_vPlayerProfile;

                vPlayerProfilet.ReuseProfileAsset();
                vPlayerProfilet.mb_vPlayerProfile = vMessage;

                GUIProfileManager.Instance.Refresh(vPlayerProfilet);
            }
            else
            {
                AssetHelper.PlayerProfileAsset vPlayerProfilet = new AssetHelper.PlayerProfileAsset();

                vPlayerProfilet.ReuseProfileAsset();
                vPlayerProfilet.mb_vPlayerProfile = vMessage;

                GUIProfileManager.Instance.Refresh(vPlayerProfilet);
            }
        }
    }

    /// <summary>
    /// Handles a purchase result by shop type. A unit purchase adds one fragment to the owned card
    /// and reports a cardBuy event. A gold purchase reports the configured item description and
    /// price. The shop view refreshes afterwards unless the unit branch returned early.
    /// </summary>
    protected void _handlerS2CBuyShopInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_C2S_BuyShop_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_C2S_BuyShop_PB)) as Protocol.MSG_C2S_BuyShop_PB;

        if (vMessage.ShopType == (int)GameControllerHelper.ShopType.ST_UNIT)
        {//卡牌
            // The bought item must be both in the current shop list and among the player's cards.
            // If either lookup returns null, the handler returns before any update or refresh.
            Protocol.ST_CardSellEntry_PB vCardSel = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.GetCardAssetEntry(vMessage.ShopItem);
            if (vCardSel == null)
            {
                return;
            }

            Protocol.ST_CardAssetEntry_PB vCardAsset = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(vMessage.ShopItem);
            if (vCardAsset == null)
            {
                return;
            }

            // The fragment count is raised locally by one on the stored card entry.
            vCardAsset.CardFragment += 1;
            GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_CARD_SUCCESS, GUIHelper.WaringType.WT_SUCCESS);

            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("type", vCardAsset.CardType.ToString());
            TalkingDataGA.OnEvent("cardBuy", eventData);
        }
        else if (vMessage.ShopType == (int)GameControllerHelper.ShopType.ST_GOLD)
        {
            // The gold entry is looked up by ShopItem in the gold shop config and reported through
            // TDGAItem.OnPurchase with quantity 1 and the configured price.
            ConfigShopGold.DataEntry vGoldEntry = ToolKitBaseDBManager.Instance.ConfigInfoShopGold.GetEntryPtr(vMessage.ShopItem);
            TDGAItem.OnPurchase(vGoldEntry.mb_vDescript, 1, vGoldEntry.mb_iPrice);
            GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_GOLD_SUCCESS, GUIHelper.WaringType.WT_SUCCESS);
        }

        GUIShopManager.Instance.Refresh();
    }

    /// <summary>
    /// Rank payloads are compressed: the body is decompressed with
    /// ToolKitNWHelper.DecompressMsgStream before it is deserialized. The stored local list is
    /// replaced and sorted before the ranking view refreshes.
    /// </summary>
    protected void _handlerS2CLocalHonorRankInfo(MemoryStream vMessageStream)
    {
        MemoryStream unCompressStream = ToolKitNWHelper.DecompressMsgStream(vMessageStream);
        Protocol.MSG_S2C_LocalHonorRankData_PB vMessage = mb_vPBSerializer.Deserialize(unCompressStream, null, typeof(Protocol.MSG_S2C_LocalHonorRankData_PB)) as Protocol.MSG_S2C_LocalHonorRankData_PB;

        if(ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.HonorRankingAsset vHonorRankingAsset = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset;

            vHonorRankingAsset.ReuseLocalHonorRankingAsset();
            vHonorRankingAsset.mb_vLocalHonorRank.AddRange(vMessage.LocalRankList);
            vHonorRankingAsset.SortLocalHonorRankingAsset();

            GUIRankingManager.Instance.Refresh();
        }
    }

    /// <summary>
    /// Works like the local rank handler, but on the world list through ReuseWorldHonorRankingAsset
    /// and SortWorldHonorRankingAsset.
    /// </summary>
    protected void _handlerS2CWorldHonorRankInfo(MemoryStream vMessageStream)
    {
        MemoryStream unCompressStream = ToolKitNWHelper.DecompressMsgStream(vMessageStream);
        Protocol.MSG_S2C_WorldHonorRankData_PB vMessage = mb_vPBSerializer.Deserialize(unCompressStream, null, typeof(Protocol.MSG_S2C_WorldHonorRankData_PB)) as Protocol.MSG_S2C_WorldHonorRankData_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.HonorRankingAsset vHonorRankingAsset = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset;

            vHonorRankingAsset.ReuseWorldHonorRankingAsset();
            vHonorRankingAsset.mb_vWorldHonorRank.AddRange(vMessage.WorldRankList);
            vHonorRankingAsset.SortWorldHonorRankingAsset();

            GUIRankingManager.Instance.Refresh();
        }
    }

    /// <summary>
    /// Copies the six battle statistics directly onto mb_vBattleAsset, overwriting the previous
    /// values, then refreshes the main city.
    /// </summary>
    protected void _handlerS2CBattleAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BattleAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BattleAsset_PB)) as Protocol.MSG_S2C_BattleAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.BattleAsset vBattleAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset;

            vBattleAsset.mb_iCurHonorCount = vMessage.CurHonorCount;
            vBattleAsset.mb_iCurFavoriteCard = vMessage.CurFavoriteCard;
            vBattleAsset.mb_iHighestHonorCount = vMessage.HighestHonorCount;
            vBattleAsset.mb_iThreeCrownWinCount = vMessage.ThreeCrownWinCount;
            vBattleAsset.mb_iWinCount = vMessage.WinCount;
            vBattleAsset.mb_iArenaLevel = vMessage.ArenaLevel;

            GUIMainCityManager.Instance.Refresh();
        }
    }

    protected void _handleS2CChestAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ChestAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ChestAsset_PB)) as Protocol.MSG_S2C_ChestAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.ChestAsset vChestAsset = ControlCenter.Instance.mb_vPlayer.mb_vChestAsset;

            // The chest-get animation and chestGet event fire only when the message flags a new
            // chest and none of the ActivityLog, FirstRecharge, Activity or SignIn panels is
            // visible. The newest chest is taken to be the last list entry, so a new-chest message
            // needs a non-empty ChestList.
            if (vMessage.NewChest && !GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.ActivityLog) && !GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.FirstRecharge) && !GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.Activity) && !GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.SignIn))
            {
                int chestType = vMessage.ChestList[vMessage.ChestList.Count - 1].ChestType;
                GUIAnimationManager.Instance.CreateGetChestEvent(chestType);

                Dictionary<string, object> eventData = new Dictionary<string, object>();
                eventData.Add("type", chestType.ToString());
                TalkingDataGA.OnEvent("chestGet", eventData);
            }

            // The stored chest list is cleared and rebuilt from the message, so it matches the
            // server's list entry for entry.
            vChestAsset.mb_vChestList.Clear();
            foreach (Protocol.ST_ChestEntry_PB chestEntry in vMessage.ChestList)
            {
                vChestAsset.mb_vChestList.Add(chestEntry);
            }

            GUIMainCityManager.Instance.Refresh();
            // mb_bFirstLoad is cleared only after the refresh, so the first refresh after login
            // still sees it set.
            vChestAsset.mb_bFirstLoad = false;
        }
    }

    /// <summary>
    /// Moves the player to a battle server. The scene logic ID is stored, the network manager
    /// switches to the battle session, and the recovery flag is set on that session before
    /// ConnectToBattleServer is called. Nothing happens if no player object exists yet.
    /// </summary>
    protected void _handlerS2CTransfer2BattleServer(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Transfer2BattleServer_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Transfer2BattleServer_PB)) as Protocol.MSG_S2C_Transfer2BattleServer_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            ControlCenter.Instance.mb_vPlayer.LogicID = (uint)vMessage.SceneLogicID;

            NetworkManager.Instance.ChangeToBattleSession();
            NetworkManager.Instance.mb_vBattleServerSession.mb_bRecovery = vMessage.Recovery;
            NetworkManager.Instance.mb_vBattleServerSession.ConnectToBattleServer(vMessage.BattleServerIP, vMessage.BattleServerPort);
        }
    }

    /// <summary>
    /// Reports a cardLevelup event, then gives the upgrade panel the card type and its level before
    /// the upgrade, and shows the panel.
    /// </summary>
    protected void _handlerS2CCardLevelUp(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CardLevelUp_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CardLevelUp_PB)) as Protocol.MSG_S2C_CardLevelUp_PB;

        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("type", vMessage.CardType.ToString());
        TalkingDataGA.OnEvent("cardLevelup", eventData);

        GUICardManager.Instance.CardUpgrade.SetInfo(vMessage.CardType, vMessage.FromLevel);
        GUICardManager.Instance.CardUpgrade.Show();
    }

    protected void _handlerS2CCardUse(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CardUse_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CardUse_PB)) as Protocol.MSG_S2C_CardUse_PB;

        // A BattleCardType of 0 only refreshes the card panel. Any other value hides the swapped
        // card pair in the panel and reports a cardUse event with the owned card's type.
        if (vMessage.BattleCardType == 0)
        {//卸载卡牌
            GUICardManager.Instance.Card.Refresh();
        }
        else
        {
            GUICardManager.Instance.Card.HideUsingCard(vMessage.BattleCardType, vMessage.OwnCardType);

            Dictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("type", vMessage.OwnCardType.ToString());
            TalkingDataGA.OnEvent("cardUse", eventData);
        }
    }

    /// <summary>
    /// Cancel and start match toggle the same three views in opposite directions: this handler
    /// shows the main city and top-bottom bars and hides the match view.
    /// </summary>
    protected void _handleCancelBattle(MemoryStream vMessageStream)
    {
        GUIMainMatchManager.Instance.Hide();
        GUIMainCityManager.Instance.Show();
        GUITopBottomManager.Instance.Show();
    }

    /// <summary>
    /// The reverse of cancel: shows the match view and hides the main city and top-bottom bars.
    /// </summary>
    protected void _handleStartMatch(MemoryStream vMessageStream)
    {
        GUIMainMatchManager.Instance.Show();
        GUIMainCityManager.Instance.Hide();
        GUITopBottomManager.Instance.Hide();
    }

    /// <summary>
    /// Shows the level-up display from OldLevel to NewLevel. The player's Level field is not
    /// changed here; the property message sets it.
    /// </summary>
    protected void _handleS2CPlayerLevelUp(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerLevelUp_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerLevelUp_PB)) as Protocol.MSG_S2C_PlayerLevelUp_PB;
        GUICommonManager.Instance.ShowPlayerLevelUp(vMessage.OldLevel, vMessage.NewLevel);
    }

    protected void _handleS2CAddGoldAnimation(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_AddGoldAnimation_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_AddGoldAnimation_PB)) as Protocol.MSG_S2C_AddGoldAnimation_PB;

        // The top bar animation plays only while MainTop is active and enabled, but the flying
        // icons are shown either way.
        if (GUITopBottomManager.Instance.MainTop.isActiveAndEnabled)
        {
            GUITopBottomManager.Instance.MainTop.PlayAddGoldAnimation(vMessage.AddCount);
        }

        GUICommonManager.Instance.ShowFlyingIcons(GUIHelper.UI_ICON_CASH_MONEY, vMessage.AddCount);

        // The local money total is raised by AddCount without waiting for a cash message. For
        // example, 100 plus an AddCount of 50 gives 150.
        ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.mb_vCash[AssetHelper.CurrencyEnum.CE_MONEY] += (uint)vMessage.AddCount;
    }

    /// <summary>
    /// Animates experience from the stored Exp to Exp plus AddCount; for example, Exp 120 and
    /// AddCount 30 give an event from 120 to 150. The stored Exp itself is not changed.
    /// </summary>
    protected void _handleS2CAddExpAnimation(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_AddExpAnimation_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_AddExpAnimation_PB)) as Protocol.MSG_S2C_AddExpAnimation_PB;
        GUIAnimationManager.Instance.CreateAddExpEvent((int)ControlCenter.Instance.mb_vPlayer.Exp, (int)(ControlCenter.Instance.mb_vPlayer.Exp + vMessage.AddCount));
    }

    protected void _handleS2CPlayerUpgradeAnimation(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerUpgradeAnimation_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerUpgradeAnimation_PB)) as Protocol.MSG_S2C_PlayerUpgradeAnimation_PB;
        // Queues the player upgrade animation from OldLevel to NewLevel.
        GUIAnimationManager.Instance.CreatePlayerUpgradeEvent(vMessage.OldLevel, vMessage.NewLevel);
        ulong currentSec = (ulong)ToolKitBaseTimeManager.Instance.GetCurrentSec();
        if (vMessage.LevelUpTime != 0)
        {
            currentSec = vMessage.LevelUpTime;
        }
    }

    /// <summary>
    /// Reports a chestOpen event, queues the chest-open animation with the whole message, and then
    /// tells the animation manager to process AT_OPEN_CHEST events, in that order.
    /// </summary>
    protected void _handleS2COpenChest(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_OpenChest_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_OpenChest_PB)) as Protocol.MSG_S2C_OpenChest_PB;
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("type", vMessage.ChestType.ToString());
        TalkingDataGA.OnEvent("chestOpen", eventData);

        GUIAnimationManager.Instance.CreateChestOpenEvent(vMessage);
        GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_OPEN_CHEST);
    }

    /// <summary>
    /// Replaces the record list and turns each FightTime into an age in seconds. With a current
    /// second of 10000 and a FightTime of 9400, the stored value becomes 600. The conversion edits
    /// the message objects in place, and this handler does not refresh any view.
    /// </summary>
    protected void _handleS2CBattleRecordAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BattleRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BattleRecord_PB)) as Protocol.MSG_S2C_BattleRecord_PB;
        AssetHelper.BattleRecordAsset vBattleRecordAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset;

        vBattleRecordAsset.mb_vRecordList.Clear();
        vBattleRecordAsset.mb_vRecordList.AddRange(vMessage.List);
        for (int index = 0; index < vBattleRecordAsset.mb_vRecordList.Count; ++index)
        {
            Protocol.ST_Record_PB pbAsset = vBattleRecordAsset.mb_vRecordList[index];
            pbAsset.FightTime = ToolKitBaseTimeManager.Instance.GetCurrentSec() - pbAsset.FightTime;
        }
    }

    /// <summary>
    /// Uses the same message type as the player's own records, but stores the list in
    /// mb_vTVRecordList as received, with FightTime not converted, and then refreshes the battle TV
    /// view.
    /// </summary>
    protected void _handleS2CBattleTVRecordInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BattleRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BattleRecord_PB)) as Protocol.MSG_S2C_BattleRecord_PB;
        AssetHelper.BattleRecordAsset vBattleRecordAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset;

        vBattleRecordAsset.mb_vTVRecordList.Clear();
        vBattleRecordAsset.mb_vTVRecordList.AddRange(vMessage.List);

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_BATTLE_TV);
    }

    /// <summary>
    /// Sets up a battle replay. It resets the shared battle state, loads the players from a stored
    /// record, chooses which player's view to show, and feeds every recorded key-frame event to
    /// KeyFrameEventManager. If the local player took no part in the record, the first player is
    /// relabelled as the local player.
    /// </summary>
    protected void _handleS2CBattleReplay(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayRecord_PB)) as Protocol.MSG_S2C_PlayRecord_PB;
        // The random seed comes from the message, and the NPC ID counter restarts at NPC_ID_BEGIN,
        // so both start from fixed values for each replay.
        ToolKitBaseHelper.CurrentSeed = vMessage.RandomSeed;
        NPCManager.mb_uiGameNPCID = GameControllerHelper.NPC_ID_BEGIN;
        ToolKitBaseEventLogManager.Instance.Reuse();
        // ResultMode is saved before BattleManager.Reuse and written back after it, so the reset
        // clears everything else but keeps the current result mode.
        BattleManager.BattleResultMode resultMode = BattleManager.Instance.ResultMode;
        BattleManager.Instance.Reuse();
        BattleManager.Instance.ResultMode = resultMode;
        BattleManager.Instance.PlayType = BattleManager.BattlePlayType.BPT_REPLAY;
        BattleManager.Instance.KeyFrameStep = vMessage.KeyFrameStep;
        BattleManager.Instance.BeginBattleTime = ToolKitBaseTimeManager.Instance.GetCurrentMs();
        BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_WAIT;

        // The record must already be in mb_vBattleRecordAsset (from a battle record message),
        // because FindRecord's result is used without a null check. MyInfo becomes list entry 0
        // and OppInfo entry 1.
        Protocol.ST_Record_PB stRecord = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.FindRecord(vMessage.RecordID);
        BattleManager.Instance.ArenaLevel = stRecord.ArenaLevel;
        List<Protocol.ST_BattelePlayerEntry_PB> playerList = new List<Protocol.ST_BattelePlayerEntry_PB>();
        playerList.Add(stRecord.MyInfo);
        playerList.Add(stRecord.OppInfo);
        BattleManager.Instance.PlayerList = playerList;

        // Guest view means the local player's UID matches neither side of the record.
        bool bGuestView = true;
        for (int i = 0; i < playerList.Count; ++i)
        {
            Protocol.ST_BattelePlayerEntry_PB playerInfo = playerList[i];
            if (playerInfo.UID == ControlCenter.Instance.mb_vPlayer.UID)
            {
                bGuestView = false;
                break;
            }
        }

        // In guest view, the first player's UID is replaced with the local UID and the original is
        // kept in guestID, so the replay treats that player as the local one. For example, with
        // local UID 7 and players 11 and 22, the players become 7 and 22, with guestID 11.
        int guestID = 0;
        if (bGuestView)
        {
            guestID = playerList[0].UID;
            playerList[0].UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
        }

        // Side, honor, gold and hand cards are taken from the player treated as local: entry 0 in
        // guest view, otherwise the entry whose UID matches. The loop stops at the first such
        // entry.
        for (int i = 0; i < playerList.Count; ++i)
        {
            Protocol.ST_BattelePlayerEntry_PB playerInfo = playerList[i];
            if (bGuestView || playerInfo.UID == (int)ControlCenter.Instance.mb_vPlayer.UID)
            {
                BattleManager.Instance.LogicSide = playerInfo.LogicSide;
                BattleManager.Instance.WinHonor = playerInfo.WinHonor;
                BattleManager.Instance.LoseHonor = playerInfo.LoseHonor;
                BattleManager.Instance.WinGold = playerInfo.CanGetBattleGold;

                List<int> vCardTypeList = new List<int>();
                for (int cardIndex = 0; cardIndex < playerInfo.CardList.Count; ++cardIndex)
                {
                    vCardTypeList.Add(playerInfo.CardList[cardIndex].CardType);
                }
                GUIBattleManager.Instance.BattleBottom.InitBattleCard(vCardTypeList);
                break;
            }
        }

        // The battle area mask depends on LogicBlueSide and is computed only after LogicSide has
        // been set above; the attack point list is built after it.
        BattleManager.Instance.BattleMask = GameControllerHelper.GetDefaultBattleAreaMask(BattleManager.Instance.LogicBlueSide());
        BattleManager.Instance.InitAttackPointList();

        // Each recorded key-frame event is fed to KeyFrameEventManager in order. In guest view,
        // any action whose UID equals guestID is first retagged with the local UID, matching the
        // swap above. In the earlier example, actions by 11 are replayed as actions by 7.
        foreach (Protocol.ST_KeyFrameEvent_PB vEvent in vMessage.EventList)
        {
            if (bGuestView)
            {
                for (int actionIndex = 0; actionIndex < vEvent.ActionList.Count; ++actionIndex)
                {
                    Protocol.ST_KeyFrameAction_PB act = vEvent.ActionList[actionIndex];
                    if (act.UID == guestID)
                    {
                        act.UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
                    }
                }
            }
            KeyFrameEventManager.Instance.InputKeyFrame(vEvent);
        }
    }

    /// <summary>
    /// Stores the training progress and moves a PS_NEW player to PS_BEFORE_NAME once progress
    /// reaches MAX_TRAINING_TUTORIAL. If that limit were 5, progress 4 leaves the state alone and
    /// progress 5 or more changes it. Players already past PS_NEW are not touched.
    /// </summary>
    protected void _handleS2CTrainingAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TrainingAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TrainingAsset_PB)) as Protocol.MSG_S2C_TrainingAsset_PB;
        AssetHelper.TrainingAsset vTrainingAsset = ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset;

        vTrainingAsset.mb_iTrainingProgress = vMessage.TrainingProgress;
        if (vTrainingAsset.mb_iTrainingProgress >= AssetHelper.MAX_TRAINING_TUTORIAL &&
            ControlCenter.Instance.mb_vPlayer.PlayerState == GameControllerHelper.PlayerState.PS_NEW)
        {
            ControlCenter.Instance.mb_vPlayer.PlayerState = GameControllerHelper.PlayerState.PS_BEFORE_NAME;
        }
        GUIMainCityManager.Instance.Refresh();
    }

    /// <summary>
    /// Passes the whole message to the animation manager as an arena-change event; no asset is
    /// updated here.
    /// </summary>
    protected void _handleS2CArenaChange(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ArenaChange_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ArenaChange_PB)) as Protocol.MSG_S2C_ArenaChange_PB;
        GUIAnimationManager.Instance.CreateArenaChangeEvent(vMessage);
    }

    protected void _handleS2CEnergyAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_EnergyAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_EnergyAssetInfo_PB)) as Protocol.MSG_S2C_EnergyAssetInfo_PB;
        AssetHelper.EnergyAsset vEnergyAsset = ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset;

        vEnergyAsset.mb_iCurEnergy = vMessage.EnergyCount;
        vEnergyAsset.mb_iMaxEnergy = vMessage.MaxEnergyCount;
        // LeftTime is converted to an absolute end second: at current second 5000 with a LeftTime
        // of 120, mb_iEndTime becomes 5120.
        vEnergyAsset.mb_iEndTime = ToolKitBaseTimeManager.Instance.GetCurrentSec() + vMessage.LeftTime;

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_ENERGY);
    }

    /// <summary>
    /// Forwards the rename result to the tutorial rename dialog; CharName is not changed here.
    /// </summary>
    protected void _handleS2CPlayerRenameInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerRename_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerRename_PB)) as Protocol.MSG_S2C_PlayerRename_PB;
        GUITutorialManager.Instance.RenameDialog.Result(vMessage.Result);
    }

    /// <summary>
    /// Stores the basic tournament info with the current second as its update time, then refreshes
    /// the tournament view.
    /// </summary>
    protected void _handleS2CTournamentBasicInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TournamentBasicInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TournamentBasicInfo_PB)) as Protocol.MSG_S2C_TournamentBasicInfo_PB;
        AssetHelper.TournamentAsset vTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;

        vTournamentAsset.mb_vBasicInfo = vMessage.BasicInfo;
        vTournamentAsset.mb_iBasicInfoUpdateTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_TOURNAMENT);
    }

    /// <summary>
    /// Works like the basic-info handler but for the detail info, and also logs the state and its
    /// remaining time.
    /// </summary>
    protected void _handleS2CTournamentDetailInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TournamentDetailInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TournamentDetailInfo_PB)) as Protocol.MSG_S2C_TournamentDetailInfo_PB;
        AssetHelper.TournamentAsset vTournamentAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;

        vTournamentAsset.mb_vDetailInfo = vMessage.DetailInfo;
        vTournamentAsset.mb_iDetailInfoUpdateTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        ToolKitBaseDebugManager.Log("State " + vMessage.DetailInfo.State + " State time " + vMessage.DetailInfo.StateLeftTime);
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_TOURNAMENT);
    }

    /// <summary>
    /// Replaces the whole task list and refreshes the task view.
    /// </summary>
    protected void _handleS2CTaskAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TaskAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TaskAssetInfo_PB)) as Protocol.MSG_S2C_TaskAssetInfo_PB;
        AssetHelper.TaskAsset vTaskAsset = ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset;

        vTaskAsset.mb_vTaskList.Clear();
        vTaskAsset.mb_vTaskList.AddRange(vMessage.TaskList);
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_TASKLIST);
    }

    /// <summary>
    /// A new GameServerConfigAsset replaces ControlCenter's config on every message; only
    /// mb_iCreateClanCost is set from the message.
    /// </summary>
    protected void _handleS2CSystemConfig(MemoryStream vMessageStream)
    {
        
        Protocol.MSG_S2C_SystemConfig_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_SystemConfig_PB)) as Protocol.MSG_S2C_SystemConfig_PB;
        GameServerConfigAsset vGameServerConfigAsset = new GameServerConfigAsset();

        vGameServerConfigAsset.mb_iCreateClanCost = vMessage.CreateClanCost;
        ControlCenter.Instance.mb_vGameServerConfig = vGameServerConfigAsset;
    }

    /// <summary>
    /// Replaces the clan list and refreshes the clan view.
    /// </summary>
    protected void _handleS2CClanListInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanList_PB)) as Protocol.MSG_S2C_ClanList_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vClanAsset.mb_vClanList.Clear();
        vClanAsset.mb_vClanList.AddRange(vMessage.ClanList);
        GUIClanManager.Instance.Refresh();
    }

    protected void _handleS2CClanAsset(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanAsset_PB)) as Protocol.MSG_S2C_ClanAsset_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        // A null ClanInfo means the player has no clan: the flag and the alliance are cleared.
        if (vMessage.ClanInfo == null)
        {
            vClanAsset.mb_vUserHaveClanAsset = false;
            ControlCenter.Instance.mb_vPlayer.mb_vAllianceAsset.ReuseAllianceAsset();
            GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CLAN_USERASSET);
            return;
        }

        // When clan info is present, the clan asset stores the message's ClanInfo and the alliance
        // asset copies its clan ID and name.
        vClanAsset.mb_vUserHaveClanAsset = true;
        vClanAsset.mb_vUserClanAsset = vMessage.ClanInfo;
        ControlCenter.Instance.mb_vPlayer.mb_vAllianceAsset.mb_iAllianceID = vMessage.ClanInfo.CommonInfo.ClanID;
        ControlCenter.Instance.mb_vPlayer.mb_vAllianceAsset.mb_vAllianceName = vMessage.ClanInfo.CommonInfo.Name;
        // Event timestamps become ages in seconds, edited in place on the stored ClanInfo: current
        // second 8000 and a TimeStamp of 7700 give 300.
        for (int index = 0; index < vClanAsset.mb_vUserClanAsset.EventList.Count; ++index)
        {
            Protocol.ST_ClanEventEntry_PB entry = vClanAsset.mb_vUserClanAsset.EventList[index];
            entry.TimeStamp = ToolKitBaseTimeManager.Instance.GetCurrentSec() - entry.TimeStamp;
        }
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CLAN_USERASSET);
    }

    /// <summary>
    /// Search results use the clan-list message type but go into mb_vSearchClanList, leaving the
    /// regular clan list untouched.
    /// </summary>
    protected void _handleS2CSearchClan(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanList_PB)) as Protocol.MSG_S2C_ClanList_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vClanAsset.mb_vSearchClanList.Clear();
        vClanAsset.mb_vSearchClanList.AddRange(vMessage.ClanList);
        GUIClanManager.Instance.RefreshSearchResult();
    }

    /// <summary>
    /// Stores the detail of a single clan and refreshes the clan detail view.
    /// </summary>
    protected void _handleS2CClanDetailInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanDetailInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanDetailInfo_PB)) as Protocol.MSG_S2C_ClanDetailInfo_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vClanAsset.mb_vClanDetailInfo = vMessage.ClanInfo;
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CLAN_DETAIL);
    }

    /// <summary>
    /// Removes a clan the server reports as invalid by ClanID, closes the clan info panel, and
    /// refreshes both the search result and the not-joined lists.
    /// </summary>
    protected void _handleS2CInvalidClan(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_InvalidClan_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_InvalidClan_PB)) as Protocol.MSG_S2C_InvalidClan_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vClanAsset.RemoveClan(vMessage.ClanID);
        GUIClanManager.Instance.HideClanInfo();
        GUIClanManager.Instance.RefreshSearchResult();
        GUIClanManager.Instance.RefreshNotJoinedClan();
    }

    protected void _handleS2CClanFriendBattleRecord(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanFriendBattleRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanFriendBattleRecord_PB)) as Protocol.MSG_S2C_ClanFriendBattleRecord_PB;
        AssetHelper.BattleRecordAsset vBattleRecordAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset;

        // FightTime becomes an age in seconds before the record is appended, using the same
        // conversion as the battle record list.
        vMessage.Record.FightTime = ToolKitBaseTimeManager.Instance.GetCurrentSec() - vMessage.Record.FightTime;
        vBattleRecordAsset.mb_vFriendRecordList.Add(vMessage.Record);
        // The next step depends on the pending mode on GUIClanManager: Replay plays the record,
        // and ShowInfo shows its result. The mode is then reset to NONE, so a later record with no
        // new request is only stored.
        if (GUIClanManager.mb_vCurFBRecordType == GUIClanManager.FBRecordType.Replay)
        {
            GUIClanManager.Instance.ReplayFriendBattle(vMessage.Record);
        }
        else if (GUIClanManager.mb_vCurFBRecordType == GUIClanManager.FBRecordType.ShowInfo)
        {
            GUIClanManager.Instance.ShowFBResultInfo(vMessage.Record);
        }
        GUIClanManager.mb_vCurFBRecordType = GUIClanManager.FBRecordType.NONE;
    }

    /// <summary>
    /// Stores the log message as received together with the current second, then refreshes the clan
    /// view.
    /// </summary>
    protected void _handleS2CClanLogInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanLogAsset vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanLogAsset)) as Protocol.MSG_S2C_ClanLogAsset;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vClanAsset.mb_vClanLogAsset = vMessage;
        vClanAsset.mb_vClanLogRefreshLocalTimeStamp = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        GUIClanManager.Instance.Refresh();
    }

    protected void _handleS2CLeaveClan(MemoryStream vMessageStream)
    {
        // Clears the player's clan data. If the clan view is visible, it is destroyed and shown
        // again so it is rebuilt without the old clan. The leave warning is shown whether or not
        // the view was visible.
        ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.ClearUserClanAsset();

        if (GUIClanManager.Instance.IsVisible())
        {
            GUIClanManager.Instance.Destroy();
            GUIClanManager.Instance.Show();
        }
        GUICommonManager.Instance.SetWarningLine(GUIHelper.APPLY_CLAN_LEAVE_TIP, GUIHelper.WaringType.WT_WARN);
    }

    /// <summary>
    /// Replaces and sorts the local clan ranking before refreshing the ranking view; the global
    /// handler below does the same for the global list.
    /// </summary>
    protected void _handleS2ClanLocalRank(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanRankList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanRankList_PB)) as Protocol.MSG_S2C_ClanRankList_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
        
        vClanAsset.mb_vClanLocalRankAsset.Clear();
        vClanAsset.mb_vClanLocalRankAsset.AddRange(vMessage.ClanList);
        vClanAsset.SortLocalClanRankingAsset();

        GUIRankingManager.Instance.Refresh();
    }

    protected void _handleS2CClanGlobalRank(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanRankList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanRankList_PB)) as Protocol.MSG_S2C_ClanRankList_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vClanAsset.mb_vClanGlobalRankAsset.Clear();
        vClanAsset.mb_vClanGlobalRankAsset.AddRange(vMessage.ClanList);
        vClanAsset.SortGlobalClanRankingAsset();
        GUIRankingManager.Instance.Refresh();
    }

    /// <summary>
    /// Passes the message to MailAsset.UpdateMailAsset, then refreshes the mail view.
    /// </summary>
    protected void _handleS2CMailAsset(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_MailAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_MailAsset_PB)) as Protocol.MSG_S2C_MailAsset_PB;
        AssetHelper.MailAsset vMailAsset = ControlCenter.Instance.mb_vPlayer.mb_vMailAsset;

        vMailAsset.UpdateMailAsset(vMessage);
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_MAIL_ASSET);
    }
    private void _handlerS2CPreRecharge(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PreRecharge_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PreRecharge_PB)) as Protocol.MSG_S2C_PreRecharge_PB;

        // A nonzero result ends the pending recharge and shows a failure dialog.
        if (vMessage.ResultCode != 0)
        {
            RechargeManager.Instance.FinishRecharge();
            GUICommonManager.Instance.ShowGameDialog("购买失败,请重试！", GUIHelper.GameDialogType.GDT_TIP);
            return;
        }

        string productID = vMessage.ProductId;

        // When CanRecharge rejects the transaction ID, only an error is logged, and the handler
        // returns without calling FinishRecharge.
        if (!RechargeManager.Instance.CanRecharge(vMessage.TransactionID))
        {
            Debug.LogError("PreRecharge Transaction Error!");
            return;
        }

        RechargeManager.Instance.FinishRecharge();

        // After FinishRecharge, the payment step depends on the shop's current channel.
        // RCID_BELDARA opens the recharge dialog with the order ID, amount and product ID.
        // RCID_GOOGLE passes the whole message to AndrGooglePlay.PaySDK. Any other channel does
        // nothing further.
        if (GUIShopManager.Instance.vCurPayChannelID == GameControllerHelper.RechargeChannelID.RCID_BELDARA)
        {
            GUIShopManager.Instance.RechargeDialog.Init(GUIINDRecharge.GUIType.InputNum, vMessage.CPOrderID, vMessage.Amount, vMessage.ProductId);
        }
        else if (GUIShopManager.Instance.vCurPayChannelID == GameControllerHelper.RechargeChannelID.RCID_GOOGLE)
        {
            GUIShopManager.Instance.AndrGooglePlay.PaySDK(vMessage);
        }
    }

    private void _handlerS2CRechargeSuccess(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_RechargeSuccess_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_RechargeSuccess_PB)) as Protocol.MSG_S2C_RechargeSuccess_PB;

        // BuyCount and GiveCount are cast to int before formatting. The gift sentence is added
        // only when GiveCount is positive; otherwise the text ends with a plain period.
        int buy = (int)vMessage.BuyCount;
        int gift = (int)vMessage.GiveCount;
        string str = LangLocalize.Get("充值成功！购买了") + buy + " " + LangLocalize.Get("元宝");
        if(gift > 0)
        {
            str += (LangLocalize.Get("，额外赠送") + gift + " " + LangLocalize.Get("元宝") + LangLocalize.Get("。"));
        }
        else
        {
            str += ".";
        }
        
        GUICommonManager.Instance.ShowGameDialog(str, GUIHelper.GameDialogType.GDT_TIP);
    }

    /// <summary>
    /// Passes the activity config list to ResetActivityConfig.
    /// </summary>
    private void _handleS2CActivityConfigInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ActivityConfigInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ActivityConfigInfo_PB)) as Protocol.MSG_S2C_ActivityConfigInfo_PB;
        List<Protocol.ST_ActivityConfigInfo_PB> list = vMessage.ActivityConfigInfoList;
        ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.ResetActivityConfig(list);
    }

    /// <summary>
    /// Stores the activity record list, updates the activity parts, and refreshes the activity
    /// display. It then derives the first-recharge flag and sign from the config with ID 10002 and
    /// any records that share its ActivityDBID.
    /// </summary>
    private void _handleS2CActivityAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ActivityRecordAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ActivityRecordAssetInfo_PB)) as Protocol.MSG_S2C_ActivityRecordAssetInfo_PB;
        List<Protocol.ST_ActivityRecordEntry_PB> list = vMessage.ActivityRecordList;
        ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vActivityRecordEntry = list;
        ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.UpdateActivityPart();
        GUIMainCityManager.Instance.RefreshActivity();
        Protocol.ST_ActivityConfigInfo_PB config = ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.GetActivityConfigInfo(10002);
        // Without that config, the flag is set to true, the button is refreshed if MainCenter is
        // visible, and the handler returns.
        if (config == null)
        {
            ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeFlag = true;
            if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
            {
                GUIMainCityManager.Instance.MainCenter.RefreshFirstRechargeBtn();
            }
            return;
        }
        // The default comes from the config: the flag is the inverse of IsOpen. Any record with
        // the same ActivityDBID overrides it below.
        ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeFlag = !config.IsOpen;
        int dbID = config.ActivityDBID;
        for (int i = 0; i < list.Count; ++i)
        {
            Protocol.ST_ActivityRecordEntry_PB entry = list[i];
            List<int> para = entry.ParameterList;
            if (entry.ActivityDBID == dbID)
            {
                // For a matching record, FinishState[0].Z sets both values: the flag is true only
                // for AS_RECEIVED, and the sign is true only for AS_FINISH. A matching record
                // needs at least one FinishState entry, and if several records match, the last one
                // wins.
                if (entry.FinishState[0].Z != (int)GameControllerHelper.ActivityState.AS_RECEIVED)
                {
                    ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeFlag = false;
                }
                else
                {
                    ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeFlag = true;
                }

                if (entry.FinishState[0].Z == (int)GameControllerHelper.ActivityState.AS_FINISH)
                {
                    ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeSign = true;
                }
                else
                {
                    ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vFirstRechargeSign = false;
                }

                // The FirstRecharge panel is refreshed once for each matching record, but only
                // while it is visible.
                if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.FirstRecharge))
                {
                    GUIMainCityManager.Instance.FirstRecharge.Refresh();
                }
            }
        }
        //判定有否签到活动
        if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
        {
            // The main center button and the sign display are refreshed last, after the flags have
            // their final values.
            GUIMainCityManager.Instance.MainCenter.RefreshFirstRechargeBtn();
            GUIMainCityManager.Instance.MainCenter.RefreshSign();
        }
    }
    
    /// <summary>
    /// Shows the received items in the reward panel with a title that depends on the source. An
    /// empty list or a source without a case does nothing, and the reward panel is shown only while
    /// MainCenter is visible.
    /// </summary>
    private void _handleS2CGetStuffList(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_StuffList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_StuffList_PB)) as Protocol.MSG_S2C_StuffList_PB;
        List<Protocol.ST_Vector3Int_PB> vList = vMessage.StuffList;
        Protocol.StuffSourceFrom sourceFrom = vMessage.Source;
        if(vList.Count > 0)
        {
            switch(sourceFrom)
            {
                case Protocol.StuffSourceFrom.SSF_ACTIVITY:
                    // The same title text is written to both the title and its shadow label before
                    // the panel is shown.
                    if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
                    {
                        GUIGetReward getGUI = GUIMainCityManager.Instance.GetReward;
                        getGUI.mb_vTitle.text = LangLocalize.Get("获得如下奖励：");
                        getGUI.mb_vTitleShadow.text = LangLocalize.Get("获得如下奖励：");
                        getGUI.mb_vVectorList = vList;
                        getGUI.Show();
                    }
                    break;
                case Protocol.StuffSourceFrom.SSF_GIFTCODE:
                    // A gift-code result also updates the tip text in the Setting panel if that
                    // panel is open.
                    if(GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.Setting))
                    {
                        GUIMainCityManager.Instance.Setting.RefreshGiftTips(LangLocalize.Get("礼包码领取成功！"));
                    }
                    if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
                    {
                        GUIGetReward getGUI = GUIMainCityManager.Instance.GetReward;
                        getGUI.mb_vTitle.text = LangLocalize.Get("成功领取如下物品：");
                        getGUI.mb_vTitleShadow.text = LangLocalize.Get("成功领取如下物品：");
                        getGUI.mb_vVectorList = vList;
                        getGUI.Show();
                    }
                    break;

                case Protocol.StuffSourceFrom.SSF_SIGN:
                    if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
                    {
                        GUIGetReward getGUI = GUIMainCityManager.Instance.GetReward;
                        getGUI.mb_vTitle.text = LangLocalize.Get("签到奖励");
                        getGUI.mb_vTitleShadow.text = LangLocalize.Get("签到奖励");
                        getGUI.mb_vVectorList = vList;
                        getGUI.Show();
                    }
                    // Both sign sources also refresh the SignIn panel if it is open.
                    if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.SignIn))
                    {
                        GUIMainCityManager.Instance.SignIn.Refresh();
                    }
                    break;
                case Protocol.StuffSourceFrom.SSF_ACCSIGN:
                    if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
                    {
                        GUIGetReward getGUI = GUIMainCityManager.Instance.GetReward;
                        getGUI.mb_vTitle.text = LangLocalize.Get("累计签到奖励");
                        getGUI.mb_vTitleShadow.text = LangLocalize.Get("累计签到奖励");
                        getGUI.mb_vVectorList = vList;
                        getGUI.Show();
                    }
                    if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.SignIn))
                    {
                        GUIMainCityManager.Instance.SignIn.Refresh();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Acts only on a failed result for request type 20099: its RetWoring text is converted by
    /// GUIHelper.TransWord and shown in the Setting panel. Every other failure, and every success,
    /// is ignored.
    /// </summary>
    private void _handleS2COperationResult(MemoryStream vMessageStream)
    {
        Protocol.MSG_OperationResult_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_OperationResult_PB)) as Protocol.MSG_OperationResult_PB;

        if(vMessage.RetCode != 0)
        {
            switch (vMessage.ReqMsgType)
            {
                case 20099://礼包码领取失败
                    {
                        string tips = GUIHelper.TransWord(vMessage.RetWoring);
                        GUIMainCityManager.Instance.Setting.RefreshGiftTips(tips);
                        break;
                    }
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Copies the sign-in fields onto mb_vSignInAsset, storing SignCount in mb_iSignTime and
    /// CanSignToday in mb_bCanSignDay. It then refreshes the MainCenter and SignIn panels if they
    /// are visible.
    /// </summary>
    private void _handleS2CSignAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_SignAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_SignAssetInfo_PB)) as Protocol.MSG_S2C_SignAssetInfo_PB;

        AssetHelper.SignInAsset vSignInAsset = ControlCenter.Instance.mb_vPlayer.mb_vSignInAsset;

        vSignInAsset.mb_iAccRewardGetDay = vMessage.AccRewardGetDay;
        vSignInAsset.mb_iCurMonthStartTime = vMessage.CurMonthStartTime;
        vSignInAsset.mb_iFristSignTime = vMessage.FirstSignTime;
        vSignInAsset.mb_iHistorySignDay = vMessage.HistorySignDay;
        vSignInAsset.mb_iSignTime = vMessage.SignCount;
        vSignInAsset.mb_iCurDay = vMessage.CurDay;
        vSignInAsset.mb_bCanSignDay = vMessage.CanSignToday;

        if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
        {
            GUIMainCityManager.Instance.MainCenter.RefreshSign();
        }
        if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.SignIn))
        {
            GUIMainCityManager.Instance.SignIn.Refresh();
        }
    }

    private void _handleS2CLampInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ShowLamp_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ShowLamp_PB)) as Protocol.MSG_S2C_ShowLamp_PB;

        // Each lamp entry is added to the rolling info in message order.
        foreach (Protocol.ST_Lamp_PB lamp in vMessage.Lamps)
        {
            GUICommonManager.Instance.AddRollingInfo(lamp);
        }
    }

    private void _handleS2CClanOnline(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanOnline_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanOnline_PB)) as Protocol.MSG_S2C_ClanOnline_PB;
        AssetHelper.ClanAsset vClanAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;
        // Only a positive online count is stored; a value of 0 leaves the previous count in place.
        if(vMessage.Online > 0)
        {
            vClanAsset.mb_iUserClanOnlineNumber = vMessage.Online;
        }
    }

    /// <summary>
    /// Stores how many energy purchases remain, and refreshes the top bar energy display only while
    /// MainCenter is visible.
    /// </summary>
    private void _handleS2CBuyAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BuyAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BuyAssetInfo_PB)) as Protocol.MSG_S2C_BuyAssetInfo_PB;

        ControlCenter.Instance.mb_vPlayer.mb_vBuyAsset.mb_iEnergyRemainCount = vMessage.EnergyRemainBuyCount;
        if (GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.MainCenter))
        {
            GUITopBottomManager.Instance.MainTop.RefreshEnergy();
        }
    }

    private void _handleS2CBuyEnergyRet(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_EnergyBuyResualt_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_EnergyBuyResualt_PB)) as Protocol.MSG_S2C_EnergyBuyResualt_PB;

        // Each known result code logs a line and shows its own warning line, with success as
        // WT_SUCCESS and each failure as WT_WARN. An unknown code only logs an error.
        switch(vMessage.RetCode)
        {
            case Protocol.MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_SUCCESS://购买成功
                {
                    Debug.Log("购买成功");
                    GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_ENERGY_SUCCESS, GUIHelper.WaringType.WT_SUCCESS);
                    break;
                }
            case Protocol.MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_DIAMONDLESS://额度不足
                {
                    Debug.Log("元宝不足");
                    GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_ENERGY_FAIL_DIAMONDLESS, GUIHelper.WaringType.WT_WARN);
                    break;
                }
            case Protocol.MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_MAXCOUNT://购买上限
                {
                    Debug.Log("次数已达上限");
                    GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_ENERGY_FAIL_MAXCOUNT, GUIHelper.WaringType.WT_WARN);
                    break;
                }
            case Protocol.MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_MAXENERGY://体力上限
                {
                    Debug.Log("体力已满");
                    GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_ENERGY_FAIL_MAXENERGY, GUIHelper.WaringType.WT_WARN);
                    break;
                }
            case Protocol.MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_FAIL_OTHERS://other
                {
                    Debug.LogError("服务器返回, 其它错误");
                    GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_ENERGY_FAIL_OTHER, GUIHelper.WaringType.WT_WARN);
                    break;
                }
            default:
                Debug.LogError("_handleS2CBuyEnergyRet error, not found type: " + vMessage.RetCode);
                break;
        }
        
    }

    #endregion
}
