/*
 * Runs a robot client's connection to the game server. It cuts incoming bytes into messages,
 * dispatches them by type, and moves the robot through login, the full-info sync and pairing.
 * ProcessRecvedMessage splits the receive buffer into messages that each start with a 12-byte
 * header and passes each one to _handleRecvMessage, whose switch sends the handled types to
 * handlers that mostly deserialize a protobuf body and then call OwnerRobot. A logic-start message
 * sets mb_bLogicStart and asks the robot to log in, the login reply stores the user ID, sync-info
 * steps are answered one at a time, and sync end moves the robot to RS_TRY_PAIR. The other
 * handlers write into the shared ControlCenter player assets and refresh GUI managers. OwnerRobot
 * must be set before connecting, because ConnectToGameServer and many handlers reach through it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System;
using System.IO;
using System.Net.Sockets;
using MiscUtil.Conversion;
using MiscUtil.IO;

public class RobotGameServerSession : ToolKitNWConnector
{
    /// <summary>
    /// Credentials and session key are only cleared here, by Reset; mb_uiUserID is filled from a
    /// successful login reply.
    /// </summary>
    public string mb_vUserName;
    public string mb_vUserPassword;
    public uint mb_uiUserID;
    public byte[] mb_vSessionKey;
    /// <summary>
    /// True once the server's logic-start or a successful login reply arrives, and cleared by
    /// CloseSocket. Update checks the receive timeout only while this is set and the socket is
    /// connected.
    /// </summary>
    public bool mb_bLogicStart;
    /// <summary>
    /// Set to zero in Init; nothing else in this class reads or writes it.
    /// </summary>
    private float mb_fLastSyncHeartBeatTime;

    /// <summary>
    /// Running byte total across all packet types, added to by RecordPack. Per-type totals go into
    /// mb_vDebugPackRecordMap, keyed by packet type.
    /// </summary>
    private int mb_iDebugPackTotalSize;
    private Hashtable mb_vDebugPackRecordMap = new Hashtable();
    private float mb_fDebugPackPrintTime;

    private float mb_fDebugPackBeginTime = -1;
    /// <summary>
    /// The per-second debug counters below are kept alongside the per-type map;
    /// ProcessRecvedMessage resets mb_iDebugSecPackTotalSize at the start of every call.
    /// </summary>
    private float mb_fDebugSecPackTime;
    private int mb_iDebugSecPackMaxTotalSize;
    private int mb_iDebugSecPackTotalSize;
    /// <summary>
    /// The robot that owns this session. The server address, heartbeat replies, login, pairing
    /// state and battle transfer all go through it, so it must be assigned before
    /// ConnectToGameServer or any message arrives.
    /// </summary>
    public Robot OwnerRobot;
    /// <summary>
    /// Resets the logic and timing state after the base setup and tags the session as
    /// robot-to-game-server. The base Init runs first so these values are not overwritten by it.
    /// </summary>
    public override void Init()
    {
        base.Init();
        mb_bLogicStart = false;
        mb_fLastSyncHeartBeatTime = 0;
        mb_fLastRecvPkgTime = 0;
        mb_eSessionType = ToolKitNWHelper.NetSessionType.NST_ROBOT_TO_GAMESERVER;
    }

    /// <summary>
    /// Clears only the stored credentials and user ID; the connection state and mb_bLogicStart are
    /// left as they are.
    /// </summary>
    public void Reset()
    {
        mb_vUserName = string.Empty;
        mb_vUserPassword = string.Empty;
        mb_vSessionKey = null;
        mb_uiUserID = 0;
    }

    /// <summary>
    /// Treats the current frame time as the last moment data was received, which restarts the
    /// timeout window checked in Update.
    /// </summary>
    public void ResetRecvPkgTime()
    {
        mb_fLastRecvPkgTime = Time.time;
    }

    /// <summary>
    /// The base close runs first; mb_bLogicStart is then cleared so Update stops its
    /// receive-timeout check until a new logic-start or login arrives. A timeout close also logs
    /// the current time next to the last receive time, to show how long the line was silent.
    /// </summary>
    public override void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        base.CloseSocket(eDisconnectFlag);
        mb_bLogicStart = false;

        if (eDisconnectFlag == ToolKitNWHelper.DisconnectFlagType.DFT_TIMEOUT_ERROR)
        {
            ToolKitBaseDebugManager.LogError("Client Close Socket Flag Time Out " + Time.time + "|" + mb_fLastRecvPkgTime);
        }
    }
    /// <summary>
    /// The time is read before base.Update so both checks compare against the same instant, even if
    /// the base call spends time receiving.
    /// </summary>
    public override void Update()
    {
        float fCurrentTime = Time.time;
        base.Update();
        float fTimeOutValue = ToolKitNWHelper.NW_GAMESESSION_TIME_OUT;
        // Receive timeout: when more than NW_GAMESESSION_TIME_OUT has passed since the last
        // receive, only the timestamp is moved forward to now; the socket is not closed here. For
        // example, with a timeout of 10 and a last receive at 5, a frame at 15.1 sets the stamp to
        // 15.1.
        if ((mb_bConnected == true) && (mb_bLogicStart == true))
        {
            if (fCurrentTime > mb_fLastRecvPkgTime + fTimeOutValue)
            {
                mb_fLastRecvPkgTime = fCurrentTime;
            }
        }
        // While a connect is pending, giving up after NW_SESSION_CONNECT_TIME_OUT closes the
        // socket with the wait-connect flag. OnConnected clears mb_bWaitConnect, which ends this
        // check.
        if (mb_bWaitConnect)
        {
            if (fCurrentTime > mb_fStartWaitConnect + ToolKitNWHelper.NW_SESSION_CONNECT_TIME_OUT)
            {
                CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_WAIT_CONNECT_ERROR);
            }
        }
    }
    /// <summary>
    /// Takes the game server address from the robot's login session, which must already hold it,
    /// and casts the port to int for ConnectToServer.
    /// </summary>
    public void ConnectToGameServer()
    {
        RobotAuthServerSession.ServerInfo vServerInfo = OwnerRobot.mb_vLoginSession.GetServerInfo();
        ConnectToServer(vServerInfo.IP, (int)vServerInfo.Port);
    }
    protected override void Connected(IAsyncResult iar)
    {
        base.Connected(iar);

    }
    /// <summary>
    /// Clearing mb_bWaitConnect after the base handler stops the connect timeout in Update from
    /// firing on a live connection.
    /// </summary>
    protected override void OnConnected()
    {
        base.OnConnected();
        mb_bWaitConnect = false;
    }
    /// <summary>
    /// Adds one packet of the given type and size to the debug totals. A record is created the
    /// first time a type is seen and then fetched again from the map, so the same stored object is
    /// always the one updated. For example, two packets of type 5 with sizes 20 and 30 leave that
    /// record at count 2 and total 50, and add 50 to mb_iDebugPackTotalSize.
    /// </summary>
    protected void RecordPack(ushort packType, int packSize)
    {
        mb_iDebugPackTotalSize += (int)packSize;

        PackRecord packRecord = mb_vDebugPackRecordMap[packType] as PackRecord;
        if (packRecord == null)
        {
            PackRecord newRecord = new PackRecord();
            mb_vDebugPackRecordMap.Add(packType, newRecord);
            packRecord = mb_vDebugPackRecordMap[packType] as PackRecord;
        }
        packRecord.mb_iPackType = packType;
        packRecord.mb_iPackCount++;
        packRecord.mb_iPackTotalSize += packSize;


    }
    /// <summary>
    /// Builds a list of the per-type records ordered by total size, largest first, using insertion.
    /// Each record is inserted before the first entry with a smaller total, or appended if none is
    /// smaller, so equal totals keep arrival order. Tracing totals 10, 50, 30: [10], then 50 goes
    /// in at 0 to give [50, 10], then 30 goes in at 1 to give [50, 30, 10].
    /// </summary>
    protected void PrintPackRecord()
    {
        ArrayList sortedRecordList = new ArrayList();
        foreach (DictionaryEntry tmpEntry in mb_vDebugPackRecordMap)
        {
            PackRecord sortRecord = tmpEntry.Value as PackRecord;
            bool bInsert = false;
            for (int i = 0; i < sortedRecordList.Count; i++)
            {
                PackRecord tmpRecord = sortedRecordList[i] as PackRecord;
                if (tmpRecord == null)
                {
                    continue;
                }
                if (sortRecord.mb_iPackTotalSize > tmpRecord.mb_iPackTotalSize)
                {
                    sortedRecordList.Insert(i, sortRecord);
                    bInsert = true;
                    break;
                }
            }
            if (!bInsert)
            {
                sortedRecordList.Add(sortRecord);
            }
        }

        for (int i = 0; i < sortedRecordList.Count; i++)
        {
            PackRecord tmpRecord = sortedRecordList[i] as PackRecord;
            if (tmpRecord == null)
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Any disconnect other than an active close logs an error asking the user to reconnect; an
    /// active close is silent.
    /// </summary>
    protected override void ProcessDisconnectFlag(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        if (eDisconnectFlag != ToolKitNWHelper.DisconnectFlagType.DFT_ACTIVITE_CLOSE)
        {
            ToolKitBaseDebugManager.LogError("和服务器断开连接，点击确定重新连接");
        }
    }

    /// <summary>
    /// Splits the receive buffer into whole messages. Each message has a 12-byte big-endian header
    /// whose mb_usSize counts the header plus the body. The header bytes are copied out and decoded
    /// first. If mb_usSize is larger than what is buffered, the loop stops before anything is
    /// popped, so a partly received message stays in place for the next call.
    /// </summary>
    protected override void ProcessRecvedMessage()
    {
        // One 12-byte array, stream, reader and header object are reused for every message in the
        // loop; the stream position is reset to 0 before each decode, because decoding advances
        // it.
        byte[] abyEachPackMessage = new byte[12];
        MemoryStream vEachPackStream = new MemoryStream(abyEachPackMessage);
        EndianBinaryReader vEachPackReader = new EndianBinaryReader(EndianBitConverter.Big, vEachPackStream);
        CS_MG_HEAD vMessageHead = new CS_MG_HEAD();

        mb_iDebugSecPackTotalSize = 0;
        while (mb_vRecvBuffer.GetBuffValidSize() >= 12)
        {
            //CS_CommunicationMessageHead解析
            int iSizeOfGotData = mb_vRecvBuffer.GetData(ref abyEachPackMessage, 12);
            vEachPackStream.Position = 0;
            vMessageHead.CSDecode(vEachPackReader);

            // The size is compared with the buffer while the header is still in it, which is
            // correct because mb_usSize includes those 12 bytes. For example, mb_usSize 40 needs
            // at least 40 buffered bytes.
            if (vMessageHead.mb_usSize > mb_vRecvBuffer.GetBuffValidSize())
            {
                break;
            }

            if (!(mb_vRecvBuffer.PopData(12)))
            {
                break;
            }

            // Body length is the total minus the header: 40 gives a 28-byte body. A size of 12 or
            // less gives zero or a negative value, and the message is then handled with an empty
            // stream.
            int iClientMessageSize = vMessageHead.mb_usSize - 12;

            MemoryStream vRecieverMessageStream = null;

            if (iClientMessageSize > 0)
            {
                byte[] abyBuffClientMessage = new byte[iClientMessageSize];
                bool PopResult = mb_vRecvBuffer.PopDataArray(ref abyBuffClientMessage, iClientMessageSize);

                if (!PopResult)
                {
                    break;
                }

                // The body bytes are removed from the buffer before the handler runs, so a handler
                // that throws still leaves the buffer past this message.
                vRecieverMessageStream = new MemoryStream(abyBuffClientMessage);
            }
            else
            {
                vRecieverMessageStream = new MemoryStream(0);
            }

            _handleRecvMessage(vMessageHead, vRecieverMessageStream);
        }
        // Runs once, after every complete message has been consumed, so any partial trailing
        // message is kept for the next receive.
        mb_vRecvBuffer.Regroup();//理一下碎片
    }

    /// <summary>
    /// Routes a decoded header's message type to its handler. Types without a case are ignored
    /// silently, and the body stream is left unread.
    /// </summary>
    private void _handleRecvMessage(CS_MG_HEAD vMessageHead, MemoryStream vMessageStream)
    {
        switch ((Protocol.GameServerMessageType)(vMessageHead.mb_usMsgType))
        {
            case Protocol.GameServerMessageType.MSG_S2C_HEARTBEAT:
                {
                    // The server heartbeat is answered by asking the robot to send its own game
                    // heartbeat.
                    OwnerRobot.RequestGameHeartBeat();
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_LOGIC_START:
                {
                    _handleLogicStartMessage(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_REQ_LOGIN:
                {
                    _handlerS2CLogin(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_SYNCALLINFO:
                {
                    _handlerS2CSyncInfo(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_SYNCALLINFO_END:
                {
                    _handlerS2CSyncInfoEnd(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_CANCEL_BATTLE:
                {
                    _handleCancelBattle(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_TRANSFER2BATTLESERVER:
                {
                    _handlerS2CTransfer2BattleServer(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_BATTLE_ASSET_INFO:
                {
                    _handlerS2CBattleAssetInfo(vMessageStream);
                }break;
            case Protocol.GameServerMessageType.MSG_S2C_PLAYER_RENAME:
                {
                    _handleS2CPlayerRenameInfo(vMessageStream);
                }break;

        }
    }
    /// <summary>
    /// Deserializes a tip message and shows its text as a server-type warning line.
    /// </summary>
    protected void _handleTipMessage(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Tip_PB TipPB = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Tip_PB)) as Protocol.MSG_S2C_Tip_PB;
        GUICommonManager.Instance.SetWarningLine(TipPB.TipContent, GUIHelper.WaringType.WT_SERVER);
    }
    /// <summary>
    /// The body is not read. Setting mb_bLogicStart before the login request turns on the
    /// receive-timeout check in Update.
    /// </summary>
    protected void _handleLogicStartMessage(MemoryStream vMessageStream)
    {
        mb_bLogicStart = true;
        OwnerRobot.RequestLoginGameServer();
    }
    /// <summary>
    /// A non-zero ResultCode logs the failure and returns before any state changes, so the user ID
    /// stays unset. On success the ID is copied to both the session and the robot. InitRobot runs
    /// only when the reported player state is not PS_AFTER_NAME.
    /// </summary>
    protected void _handlerS2CLogin(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Login_PB LoginPB = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Login_PB)) as Protocol.MSG_S2C_Login_PB;

        if (LoginPB.ResultCode != 0)
        {
            ToolKitBaseDebugManager.LogError("GameSession Login Failed");
            return;
        }
        mb_uiUserID = LoginPB.UserID;
        OwnerRobot.UserID = mb_uiUserID;
        mb_bLogicStart = true;
        if (LoginPB.PlayerState != (uint)GameControllerHelper.PlayerState.PS_AFTER_NAME)
        {
            OwnerRobot.InitRobot();
        }
    }

    /// <summary>
    /// Each sync step from the server is answered with a request for the next step, so step 3 is
    /// answered with step 4. The reply goes out through the ToolKitNWHelper singleton rather than
    /// directly on this session. The exchange ends when the server sends MSG_S2C_SYNCALLINFO_END.
    /// </summary>
    protected void _handlerS2CSyncInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_SyncAllInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_SyncAllInfo_PB)) as Protocol.MSG_S2C_SyncAllInfo_PB;
        Protocol.MSG_C2S_SyncAllInfo_PB vReply = new Protocol.MSG_C2S_SyncAllInfo_PB();

        
        vReply.Step = vMessage.Step + 1;
        //请求下一步
        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_SYNCALLINFO, vReply);
    }
    /// <summary>
    /// Sync is finished, so the robot switches to trying to pair, and the current time is stored as
    /// the start of the pairing wait.
    /// </summary>
    protected void _handlerS2CSyncInfoEnd(MemoryStream vMessageStream)
    {
        OwnerRobot.mb_eRobotStat = Robot.RobotStat.RS_TRY_PAIR;
        OwnerRobot.mb_fWaitPair = Time.time;
    }
    /// <summary>
    /// Copies experience, level and creation time onto the ControlCenter player. Before the player
    /// is named, CharName is forced to the default name and the server's name is kept in RealName.
    /// After naming, the server's name becomes CharName directly.
    /// </summary>
    protected void _handlerS2CPlayerProperty(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Player_Property_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Player_Property_PB)) as Protocol.MSG_S2C_Player_Property_PB;
        
        if (ControlCenter.Instance.mb_vPlayer != null)
        {
                ControlCenter.Instance.mb_vPlayer.Exp = (uint)vMessage.Exp;
                ControlCenter.Instance.mb_vPlayer.Level = (uint)vMessage.PlayerLevel;
                ControlCenter.Instance.mb_vPlayer.CreateTime = vMessage.CreateTime;
                if (ControlCenter.Instance.mb_vPlayer.PlayerState != GameControllerHelper.PlayerState.PS_AFTER_NAME)
                {
                    ControlCenter.Instance.mb_vPlayer.CharName = GameControllerHelper.DEFAULT_NAME;
                    ControlCenter.Instance.mb_vPlayer.RealName = vMessage.CharName;
                }
                else
                {
                    ControlCenter.Instance.mb_vPlayer.CharName = vMessage.CharName;
                }
                
                GUITopBottomManager.Instance.RefreshLevel();
                GUIMainCityManager.Instance.Refresh();
            
        }
    }

    /// <summary>
    /// Inserts or updates each currency in the message in the player's cash table. Currencies the
    /// message leaves out keep their previous values.
    /// </summary>
    protected void _handlerS2CCashAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CashAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CashAssetInfo_PB)) as Protocol.MSG_S2C_CashAssetInfo_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.CashAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vCashAsset;
            for (int i = 0, iCount = vMessage.CashList.Count; i < iCount; i++)
            {
                if (vMyAsset.mb_vCash.ContainsKey((AssetHelper.CurrencyEnum)vMessage.CashList[i].CashType))
                {
                    vMyAsset.mb_vCash[(AssetHelper.CurrencyEnum)vMessage.CashList[i].CashType] = vMessage.CashList[i].Count;
                }
                else
                {
                    vMyAsset.mb_vCash.Add((AssetHelper.CurrencyEnum)vMessage.CashList[i].CashType, vMessage.CashList[i].Count);
                }
            }
            GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CASH);
        }
    }
    /// <summary>
    /// Cards are inserted or updated by CardType. Battle decks are then written by position in the
    /// order received, so this assumes mb_vBattleDeck already has a slot for every deck in the
    /// message.
    /// </summary>
    protected void _handlerS2CCardAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CardAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CardAsset_PB)) as Protocol.MSG_S2C_CardAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.CardAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset;

            for (int i = 0, iCount = vMessage.CardList.Count; i < iCount; i++)
            {
                if (vMyAsset.mb_vCard.ContainsKey(vMessage.CardList[i].CardType))
                {
                    vMyAsset.mb_vCard[vMessage.CardList[i].CardType] = vMessage.CardList[i];
                }
                else
                {
                    vMyAsset.mb_vCard.Add(vMessage.CardList[i].CardType, vMessage.CardList[i]);
                }
            }
            vMyAsset.mb_iCurBattleDeck = vMessage.CurBattleDeck;
            int idx = 0;
            foreach (Protocol.ST_BattleDeck_PB battleDeck in vMessage.BattleDeckList)
            {
                vMyAsset.mb_vBattleDeck[idx++] = battleDeck.CardTypeList;
            }
            GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CARD);
        }
    }
    /// <summary>
    /// ReuseCardAsset runs before AddRange so the received sale list goes into a reset asset. The
    /// refresh time is stamped with the local clock in seconds.
    /// </summary>
    protected void _handlerS2CShopAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ShopAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ShopAsset_PB)) as Protocol.MSG_S2C_ShopAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.ShopAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset;
            vMyAsset.ReuseCardAsset();
            vMyAsset.mb_lRefreshTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();
            vMyAsset.mb_vCardSell.LeftTime = vMessage.CardList.LeftTime;
            vMyAsset.mb_vCardSell.List.AddRange(vMessage.CardList.List);
            GUIShopManager.Instance.Refresh();
        }
    }

    /// <summary>
    /// A profile whose UID matches the local player is stored in the player's own asset. Any other
    /// player's profile goes into a new asset object, so viewing someone else never overwrites the
    /// local profile.
    /// </summary>
    protected void _handlerS2CPlayerProfileInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerProfile_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerProfile_PB)) as Protocol.MSG_S2C_PlayerProfile_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            if (vMessage.Profile.UID == ControlCenter.Instance.mb_vPlayer.UID)
            {
                AssetHelper.PlayerProfileAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vPlayerProfile;
                vMyAsset.ReuseProfileAsset();
                vMyAsset.mb_vPlayerProfile = vMessage;
                GUIProfileManager.Instance.Refresh(vMyAsset);
            }
            else
            {
                AssetHelper.PlayerProfileAsset vMyAsset = new AssetHelper.PlayerProfileAsset();
                vMyAsset.ReuseProfileAsset();
                vMyAsset.mb_vPlayerProfile = vMessage;
                GUIProfileManager.Instance.Refresh(vMyAsset);
            }
        }
    }

    /// <summary>
    /// For ShopType 1, one card fragment is added only when both the shop entry and the player's
    /// card entry are found; if either is missing the method returns early and the shop is not
    /// refreshed. ShopType 3 only shows the gold message. Every other path refreshes the shop.
    /// </summary>
    protected void _handlerS2CBuyShopInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_C2S_BuyShop_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_C2S_BuyShop_PB)) as Protocol.MSG_C2S_BuyShop_PB;

        if (vMessage.ShopType == 1)
        {
            Protocol.ST_CardSellEntry_PB shopEntry = ControlCenter.Instance.mb_vPlayer.mb_vShopAsset.GetCardAssetEntry(vMessage.ShopItem);
            if (shopEntry == null)
            {
                return;
            }
            Protocol.ST_CardAssetEntry_PB CardEntry = ControlCenter.Instance.mb_vPlayer.mb_vCardAsset.GetCardAssetEntry(vMessage.ShopItem);
            if (CardEntry == null)
            {
                return;
            }
            CardEntry.CardFragment = CardEntry.CardFragment + 1;
            GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_CARD_SUCCESS, GUIHelper.WaringType.WT_SUCCESS);
        }
        else if (vMessage.ShopType == 3)
        {
            GUICommonManager.Instance.SetWarningLine(GUIHelper.BUY_GOLD_SUCCESS, GUIHelper.WaringType.WT_SUCCESS);
        }
        GUIShopManager.Instance.Refresh();
    }
    /// <summary>
    /// The body is decompressed before it is deserialized. The local ranking is reset, refilled and
    /// sorted before the GUI refresh so the view sees the ordered list.
    /// </summary>
    protected void _handlerS2CLocalHonorRankInfo(MemoryStream vMessageStream)
    {
        MemoryStream vDeZipStream = ToolKitNWHelper.DecompressMsgStream(vMessageStream);
        Protocol.MSG_S2C_LocalHonorRankData_PB vMessage = mb_vPBSerializer.Deserialize(vDeZipStream, null, typeof(Protocol.MSG_S2C_LocalHonorRankData_PB)) as Protocol.MSG_S2C_LocalHonorRankData_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.HonorRankingAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset;
            vMyAsset.ReuseLocalHonorRankingAsset();
            vMyAsset.mb_vLocalHonorRank.AddRange(vMessage.LocalRankList);
            vMyAsset.SortLocalHonorRankingAsset();

            GUIRankingManager.Instance.Refresh();
        }
    }

    /// <summary>
    /// Same flow as the local ranking: decompress, reset, refill and sort the world list, then
    /// refresh.
    /// </summary>
    protected void _handlerS2CWorldHonorRankInfo(MemoryStream vMessageStream)
    {
        MemoryStream vDeZipStream = ToolKitNWHelper.DecompressMsgStream(vMessageStream);
        Protocol.MSG_S2C_WorldHonorRankData_PB vMessage = mb_vPBSerializer.Deserialize(vDeZipStream, null, typeof(Protocol.MSG_S2C_WorldHonorRankData_PB)) as Protocol.MSG_S2C_WorldHonorRankData_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.HonorRankingAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vHonorRankingAsset;

            vMyAsset.ReuseWorldHonorRankingAsset();
            vMyAsset.mb_vWorldHonorRank.AddRange(vMessage.WorldRankList);
            vMyAsset.SortWorldHonorRankingAsset();

            GUIRankingManager.Instance.Refresh();
        }
    }
    /// <summary>
    /// Only the current honor count is used, and it is passed to the robot.
    /// </summary>
    protected void _handlerS2CBattleAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BattleAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BattleAsset_PB)) as Protocol.MSG_S2C_BattleAsset_PB;

        OwnerRobot.RefreshHonor(vMessage.CurHonorCount);

    }

    /// <summary>
    /// After the first load, the new chest animation plays only when the message holds exactly one
    /// chest more than the stored list and the activity log is not open. It uses the entry at the
    /// old count, which is the last one: with 2 stored and 3 received, index 2. The stored list is
    /// then replaced and mb_bFirstLoad cleared, so the very first load never animates.
    /// </summary>
    protected void _handleS2CChestAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ChestAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ChestAsset_PB)) as Protocol.MSG_S2C_ChestAsset_PB;

        if (ControlCenter.Instance.mb_vPlayer != null)
        {
            AssetHelper.ChestAsset vMyAsset = ControlCenter.Instance.mb_vPlayer.mb_vChestAsset;
            if (!vMyAsset.mb_bFirstLoad)
            {
                if (vMyAsset.mb_vChestList.Count +1 == vMessage.ChestList.Count)
                {
                    if (!GUIMainCityManager.Instance.GUIVisible(GUIMainCityManager.GUIType.ActivityLog))
                    {
                        
                        int iChestType = vMessage.ChestList[vMyAsset.mb_vChestList.Count].ChestType; ;
                        GUIAnimationManager.Instance.CreateGetChestEvent(iChestType);
                    }
                }
            }
            vMyAsset.mb_vChestList.Clear();
            foreach (Protocol.ST_ChestEntry_PB tmpEntry in vMessage.ChestList)
            {
                vMyAsset.mb_vChestList.Add(tmpEntry);
            }
            GUIMainCityManager.Instance.Refresh();
            vMyAsset.mb_bFirstLoad = false;
        }
    }
    /// <summary>
    /// The transfer details go to the robot, which handles the move to the battle server.
    /// </summary>
    protected void _handlerS2CTransfer2BattleServer(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_Transfer2BattleServer_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_Transfer2BattleServer_PB)) as Protocol.MSG_S2C_Transfer2BattleServer_PB;

        OwnerRobot.HandlerTransferBattle(vMessage);
    }
    /// <summary>
    /// Shows the card upgrade panel filled with the card type and the level it is upgraded from.
    /// </summary>
    protected void _handlerS2CCardLevelUp(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CardLevelUp_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CardLevelUp_PB)) as Protocol.MSG_S2C_CardLevelUp_PB;
        GUICardManager.Instance.CardUpgrade.SetInfo(vMessage.CardType,vMessage.FromLevel);
        GUICardManager.Instance.CardUpgrade.Show();
    }

    /// <summary>
    /// A BattleCardType of 0 refreshes the whole card view; any other value hides that battle card
    /// in favour of the owned card.
    /// </summary>
    protected void _handlerS2CCardUse(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_CardUse_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_CardUse_PB)) as Protocol.MSG_S2C_CardUse_PB;
        if (vMessage.BattleCardType == 0)
        {
            GUICardManager.Instance.Card.Refresh();
        }
        else
        {
            GUICardManager.Instance.Card.HideUsingCard(vMessage.BattleCardType, vMessage.OwnCardType);
        }
    }
    /// <summary>
    /// A cancelled battle puts the robot back into the pairing state; unlike sync end, the pairing
    /// wait time is not restamped.
    /// </summary>
    protected void _handleCancelBattle(MemoryStream vMessageStream)
    {
        OwnerRobot.mb_eRobotStat = Robot.RobotStat.RS_TRY_PAIR;
    }
    /// <summary>
    /// Shows the match screen and hides the main city and top/bottom bars.
    /// </summary>
    protected void _handleStartMatch(MemoryStream vMessageStream)
    {
        GUIMainMatchManager.Instance.Show();
        GUIMainCityManager.Instance.Hide();
        GUITopBottomManager.Instance.Hide();
    }
    protected void _handleS2CPlayerLevelUp(MemoryStream vMessageStream)
    {
        Debug.Log("==>> MSG_S2C_PlayerLevelUp_PB");

        Protocol.MSG_S2C_PlayerLevelUp_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerLevelUp_PB)) as Protocol.MSG_S2C_PlayerLevelUp_PB;
        GUICommonManager.Instance.ShowPlayerLevelUp((int)vMessage.OldLevel, (int)vMessage.NewLevel);

    }
    /// <summary>
    /// The top bar animation plays only when it is active. The gold total is raised with +=, so a
    /// CE_GOLD entry must already be in the cash table.
    /// </summary>
    protected void _handleS2CAddGoldAnimation(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_AddGoldAnimation_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_AddGoldAnimation_PB)) as Protocol.MSG_S2C_AddGoldAnimation_PB;
        if (GUITopBottomManager.Instance.MainTop.isActiveAndEnabled)
        {
            GUITopBottomManager.Instance.MainTop.PlayAddGoldAnimation(vMessage.AddCount);
        }
        GUICommonManager.Instance.ShowFlyingIcons(GUIHelper.UI_ICON_CASH_MONEY, (int)vMessage.AddCount);
        ControlCenter.Instance.mb_vPlayer.mb_vCashAsset.mb_vCash[AssetHelper.CurrencyEnum.CE_GOLD] += (uint)vMessage.AddCount;
    }
    /// <summary>
    /// The animation runs from the current experience to current plus AddCount. The sum is formed
    /// as long and then cast to int, and the stored Exp itself is not changed here.
    /// </summary>
    protected void _handleS2CAddExpAnimation(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_AddExpAnimation_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_AddExpAnimation_PB)) as Protocol.MSG_S2C_AddExpAnimation_PB;

        GUIAnimationManager.Instance.CreateAddExpEvent((int)ControlCenter.Instance.mb_vPlayer.Exp, (int)((long)ControlCenter.Instance.mb_vPlayer.Exp + vMessage.AddCount));
    }
    protected void _handleS2CPlayerUpgradeAnimation(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerUpgradeAnimation_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayerUpgradeAnimation_PB)) as Protocol.MSG_S2C_PlayerUpgradeAnimation_PB;

        GUIAnimationManager.Instance.CreatePlayerUpgradeEvent((int)vMessage.OldLevel, (int)vMessage.NewLevel);
    }
    /// <summary>
    /// The chest-open event is created first, then the animation manager is told to process
    /// open-chest events, so the new event is there to run.
    /// </summary>
    protected void _handleS2COpenChest(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_OpenChest_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_OpenChest_PB)) as Protocol.MSG_S2C_OpenChest_PB;

        GUIAnimationManager.Instance.CreateChestOpenEvent(vMessage);

        GUIAnimationManager.Instance.NotifyProcessAniEvent(GUIAnimationManager.AniType.AT_OPEN_CHEST);
    }
    /// <summary>
    /// The record list is replaced from the message, and each FightTime is turned from a timestamp
    /// into seconds elapsed: with a current time of 1000 and FightTime 400, it becomes 600.
    /// </summary>
    protected void _handleS2CBattleRecordAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BattleRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BattleRecord_PB)) as Protocol.MSG_S2C_BattleRecord_PB;

        AssetHelper.BattleRecordAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset;
        vAsset.mb_vRecordList.Clear();
        vAsset.mb_vRecordList.AddRange(vMessage.List);
        for (int i = 0; i < vAsset.mb_vRecordList.Count; i++)
        {
            Protocol.ST_Record_PB record = vAsset.mb_vRecordList[i];
            record.FightTime = ToolKitBaseTimeManager.Instance.GetCurrentSec() - record.FightTime;
        }
    }
    /// <summary>
    /// Replaces the TV record list with the received records and refreshes the battle TV view.
    /// </summary>
    protected void _handleS2CBattleTVRecordInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_BattleRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_BattleRecord_PB)) as Protocol.MSG_S2C_BattleRecord_PB;

        AssetHelper.BattleRecordAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset;
        vAsset.mb_vTVRecordList.Clear();
        vAsset.mb_vTVRecordList.AddRange(vMessage.List);

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_BATTLE_TV);
    }

    /// <summary>
    /// Prepares a local replay of a stored battle. The seed and NPC ID counter are reset so the
    /// replay runs the same way, the event log and battle manager are reused, and ResultMode is
    /// saved and put back because Reuse would reset it. The record must already be in the local
    /// battle record asset, since FindRecord's result is used without a null check.
    /// </summary>
    protected void _handleS2CBattleReplay(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PlayRecord_PB)) as Protocol.MSG_S2C_PlayRecord_PB;

        //精细控制随机种子，以及猿剑的ID
        ToolKitBaseHelper.CurrentSeed = vMessage.RandomSeed;
        NPCManager.mb_uiGameNPCID = GameControllerHelper.NPC_ID_BEGIN;
        
        ToolKitBaseEventLogManager.Instance.Reuse();
		
		BattleManager.BattleResultMode mode = BattleManager.Instance.ResultMode;
        BattleManager.Instance.Reuse();
		BattleManager.Instance.ResultMode = mode;

        BattleManager.Instance.PlayType = BattleManager.BattlePlayType.BPT_REPLAY;

        BattleManager.Instance.KeyFrameStep = vMessage.KeyFrameStep;
        BattleManager.Instance.BeginBattleTime = ToolKitBaseTimeManager.Instance.GetCurrentMs();

        BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_WAIT;

        Protocol.ST_Record_PB record = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.FindRecord(vMessage.RecordID);

        BattleManager.Instance.ArenaLevel = record.ArenaLevel;

        // Replay always uses two entries in a fixed order: index 0 is the record's own player and
        // index 1 the opponent.
        List<Protocol.ST_BattelePlayerEntry_PB> vPlayerList = new List<Protocol.ST_BattelePlayerEntry_PB>();
        vPlayerList.Add( record.MyInfo);
        vPlayerList.Add( record.OppInfo);

        BattleManager.Instance.PlayerList = vPlayerList;

        bool bSelfNotInBattle = true;
        for (int i = 0; i < vPlayerList.Count; i++)
        {
            Protocol.ST_BattelePlayerEntry_PB playerEntry = vPlayerList[i];
            if (playerEntry.UID == ControlCenter.Instance.mb_vPlayer.UID)
            {
                bSelfNotInBattle = false;
                break;
            }
        }

        // When the local player took part in neither side, slot 0's UID is swapped for the local
        // UID and the original is kept. The rest of the replay then treats slot 0 as the local
        // player.
        int iTempFakerUID = 0;
        if (bSelfNotInBattle)
        {
            iTempFakerUID = vPlayerList[0].UID;
            vPlayerList[0].UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
        }

        // The first entry matching the local UID supplies the logic side, honor and gold rewards
        // and the card bar. When the local player was not in the battle the condition holds at
        // once, so entry 0 is used.
        for (int i = 0; i < vPlayerList.Count; i++)
        {
            Protocol.ST_BattelePlayerEntry_PB otherPlayerEntry = vPlayerList[i];
            if (bSelfNotInBattle || otherPlayerEntry.UID == (int)ControlCenter.Instance.mb_vPlayer.UID)
            {
                BattleManager.Instance.LogicSide = otherPlayerEntry.LogicSide;

                BattleManager.Instance.WinHonor = otherPlayerEntry.WinHonor;
                BattleManager.Instance.LoseHonor = otherPlayerEntry.LoseHonor;
                BattleManager.Instance.WinGold = otherPlayerEntry.CanGetBattleGold;

                List<int> vBattleCardList = new List<int>();
                for (int j = 0; j < otherPlayerEntry.CardList.Count; j++)
                {
                    vBattleCardList.Add(otherPlayerEntry.CardList[j].CardType);
                }
                GUIBattleManager.Instance.BattleBottom.InitBattleCard(vBattleCardList);
                break;
            }
        }

        
        // The battle mask depends on the logic side, so it must come after LogicSide is set above,
        // and attack points are set up after the mask.
        BattleManager.Instance.BattleMask = GameControllerHelper.GetDefaultBattleAreaMask(BattleManager.Instance.LogicBlueSide());
        BattleManager.Instance.InitAttackPointList();

        // Key frames are passed on in message order. When the UID was swapped, every action by the
        // original slot-0 UID is rewritten to the local UID so it stays with the swapped player.
        foreach (Protocol.ST_KeyFrameEvent_PB keyFrameEvent in vMessage.EventList)
        {
            //替换掉ID
            if (bSelfNotInBattle)
            {
                for (int i = 0; i < keyFrameEvent.ActionList.Count; i++)
                {
                    Protocol.ST_KeyFrameAction_PB action = keyFrameEvent.ActionList[i];
                    if (action.UID == iTempFakerUID)
                    {
                        action.UID = (int)ControlCenter.Instance.mb_vPlayer.UID;
                    }
                }
            }

            KeyFrameEventManager.Instance.InputKeyFrame(keyFrameEvent);
        }
    }

    /// <summary>
    /// Stores the training progress. Reaching MAX_TRAINING_TUTORIAL moves a player who is in
    /// PS_AFTER_CREATE to PS_BEFORE_NAME; players in other states keep their state.
    /// </summary>
    protected void _handleS2CTrainingAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TrainingAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TrainingAsset_PB)) as Protocol.MSG_S2C_TrainingAsset_PB;

        AssetHelper.TrainingAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset;

        vAsset.mb_iTrainingProgress = (int)vMessage.TrainingProgress;
        if (vAsset.mb_iTrainingProgress >= AssetHelper.MAX_TRAINING_TUTORIAL && ControlCenter.Instance.mb_vPlayer.PlayerState == GameControllerHelper.PlayerState.PS_AFTER_CREATE)
        {
            ControlCenter.Instance.mb_vPlayer.PlayerState = GameControllerHelper.PlayerState.PS_BEFORE_NAME;
        }

        GUIMainCityManager.Instance.Refresh();
    }

    /// <summary>
    /// Passes the arena change straight to the animation manager as an event.
    /// </summary>
    protected void _handleS2CArenaChange(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ArenaChange_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ArenaChange_PB)) as Protocol.MSG_S2C_ArenaChange_PB;

        GUIAnimationManager.Instance.CreateArenaChangeEvent(vMessage);
    }

    /// <summary>
    /// LeftTime is turned into an absolute end time on the local clock: a current time of 5000 and
    /// LeftTime 120 give 5120.
    /// </summary>
    protected void _handleS2CEnergyAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_EnergyAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_EnergyAssetInfo_PB)) as Protocol.MSG_S2C_EnergyAssetInfo_PB;
        AssetHelper.EnergyAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vEnergyAsset;
        vAsset.mb_iCurEnergy = vMessage.EnergyCount;
        vAsset.mb_iMaxEnergy = vMessage.MaxEnergyCount;
        vAsset.mb_iEndTime = ToolKitBaseTimeManager.Instance.GetCurrentSec() + vMessage.LeftTime;

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_ENERGY);
    }

    /// <summary>
    /// Only illegal or invalid name results are logged, with the robot's user ID and index; other
    /// results do nothing.
    /// </summary>
    protected void _handleS2CPlayerRenameInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PlayerRename_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream , null , typeof(Protocol.MSG_S2C_PlayerRename_PB)) as Protocol.MSG_S2C_PlayerRename_PB;
        ResultDefine eResult = (ResultDefine)vMessage.Result;
        if (eResult == ResultDefine.RE_NAME_ILLEGAL || eResult == ResultDefine.RE_NAME_INVALID)
        {
            ToolKitBaseDebugManager.LogError("Robot " + OwnerRobot.UserID + " code " + eResult + " index " + OwnerRobot.mb_iIndex);
        }
    }

    /// <summary>
    /// The basic tournament info is stored with the local time it arrived, so the GUI can work out
    /// how old it is.
    /// </summary>
    protected void _handleS2CTournamentBasicInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TournamentBasicInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TournamentBasicInfo_PB)) as Protocol.MSG_S2C_TournamentBasicInfo_PB;
        AssetHelper.TournamentAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;

        vAsset.mb_vBasicInfo = vMessage.BasicInfo;
        vAsset.mb_iBasicInfoUpdateTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_TOURNAMENT);
    }

    /// <summary>
    /// Same as the basic info, but for the detail block, and the state and its remaining time are
    /// logged.
    /// </summary>
    protected void _handleS2CTournamentDetailInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TournamentDetailInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TournamentDetailInfo_PB)) as Protocol.MSG_S2C_TournamentDetailInfo_PB;
        AssetHelper.TournamentAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vTournamentAsset;

        vAsset.mb_vDetailInfo = vMessage.DetailInfo;
        vAsset.mb_iDetailInfoUpdateTime = ToolKitBaseTimeManager.Instance.GetCurrentSec();

        ToolKitBaseDebugManager.Log("State " + vMessage.DetailInfo.State + " State time " + vMessage.DetailInfo.StateLeftTime);

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_TOURNAMENT);
    }

    /// <summary>
    /// Replaces the task list with the received tasks and refreshes the task view.
    /// </summary>
    protected void _handleS2CTaskAssetInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_TaskAssetInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_TaskAssetInfo_PB)) as Protocol.MSG_S2C_TaskAssetInfo_PB;
        AssetHelper.TaskAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vTaskAsset;

        vAsset.mb_vTaskList.Clear();
        vAsset.mb_vTaskList.AddRange(vMessage.TaskList);

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_TASKLIST);
    }

    /// <summary>
    /// A new config object replaces the previous one as a whole; only the clan creation cost is
    /// copied from the message.
    /// </summary>
    protected void _handleS2CSystemConfig(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_SystemConfig_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_SystemConfig_PB)) as Protocol.MSG_S2C_SystemConfig_PB;
        GameServerConfigAsset vAsset = new GameServerConfigAsset();
        vAsset.mb_iCreateClanCost = vMessage.CreateClanCost;
        ControlCenter.Instance.mb_vGameServerConfig = vAsset;
    }

    /// <summary>
    /// Replaces the clan list and refreshes the clan screen.
    /// </summary>
    protected void _handleS2CClanListInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanList_PB)) as Protocol.MSG_S2C_ClanList_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.mb_vClanList.Clear();
        vAsset.mb_vClanList.AddRange(vMessage.ClanList);

        GUIClanManager.Instance.Refresh();
    }

    /// <summary>
    /// A null ClanInfo marks the player as clanless and returns without a GUI refresh; the previous
    /// mb_vUserClanAsset value is left in place.
    /// </summary>
    protected void _handleS2CClanAsset(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanAsset_PB)) as Protocol.MSG_S2C_ClanAsset_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        if (vMessage.ClanInfo == null)
        {
            vAsset.mb_vUserHaveClanAsset = false;
            return;
        }

        vAsset.mb_vUserHaveClanAsset = true;
        vAsset.mb_vUserClanAsset = vMessage.ClanInfo;
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CLAN_USERASSET);
    }

    /// <summary>
    /// Search results go into a separate list, so the main clan list is untouched.
    /// </summary>
    protected void _handleS2CSearchClan(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanList_PB)) as Protocol.MSG_S2C_ClanList_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.mb_vSearchClanList.Clear();
        vAsset.mb_vSearchClanList.AddRange(vMessage.ClanList);

        GUIClanManager.Instance.RefreshSearchResult();
    }

    /// <summary>
    /// Stores the detail of one clan and refreshes the detail view.
    /// </summary>
    protected void _handleS2CClanDetailInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanDetailInfo_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanDetailInfo_PB)) as Protocol.MSG_S2C_ClanDetailInfo_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.mb_vClanDetailInfo = vMessage.ClanInfo;

        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_CLAN_DETAIL);
    }

    /// <summary>
    /// Removes the clan locally, closes its info panel, and refreshes the search results and the
    /// not-joined clan view so none of them still show it.
    /// </summary>
    protected void _handleS2CInvalidClan(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_InvalidClan_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_InvalidClan_PB)) as Protocol.MSG_S2C_InvalidClan_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.RemoveClan(vMessage.ClanID);
        GUIClanManager.Instance.HideClanInfo();
        GUIClanManager.Instance.RefreshSearchResult();

        GUIClanManager.Instance.RefreshNotJoinedClan();
    }

    /// <summary>
    /// The record is always appended. It then opens a replay or a result view depending on the
    /// current request mode, and the mode is reset to NONE, so each request is used by one record
    /// only.
    /// </summary>
    protected void _handleS2CClanFriendBattleRecord(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanFriendBattleRecord_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanFriendBattleRecord_PB)) as Protocol.MSG_S2C_ClanFriendBattleRecord_PB;
        AssetHelper.BattleRecordAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset;

        vAsset.mb_vFriendRecordList.Add(vMessage.Record);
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
    /// Stores the clan log with the local time of arrival and refreshes the clan screen.
    /// </summary>
    protected void _handleS2CClanLogInfo(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanLogAsset vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanLogAsset)) as Protocol.MSG_S2C_ClanLogAsset;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.mb_vClanLogAsset = vMessage;
        vAsset.mb_vClanLogRefreshLocalTimeStamp = ToolKitBaseTimeManager.Instance.GetCurrentSec();
        GUIClanManager.Instance.Refresh();
    }

    /// <summary>
    /// Clears the player's clan data. If the clan screen is open, it is destroyed and shown again
    /// so it is rebuilt without the old clan, and a leave tip is shown.
    /// </summary>
    protected void _handleS2CLeaveClan(MemoryStream vMessageStream)
    {
        ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.ClearUserClanAsset();

        if (GUIClanManager.Instance.IsVisible())
        {
            GUIClanManager.Instance.Destroy();
            GUIClanManager.Instance.Show();
        }
        GUICommonManager.Instance.SetWarningLine(GUIHelper.APPLY_CLAN_LEAVE_TIP, GUIHelper.WaringType.WT_WARN);
    }

    /// <summary>
    /// Replaces the local clan ranking and refreshes the ranking screen.
    /// </summary>
    protected void _handleS2ClanLocalRank(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanRankList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanRankList_PB)) as Protocol.MSG_S2C_ClanRankList_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.mb_vClanLocalRankAsset.Clear();
        vAsset.mb_vClanLocalRankAsset.AddRange(vMessage.ClanList);

        GUIRankingManager.Instance.Refresh();
    }

    /// <summary>
    /// Replaces the global clan ranking and refreshes the ranking screen.
    /// </summary>
    protected void _handleS2CClanGlobalRank(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_ClanRankList_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_ClanRankList_PB)) as Protocol.MSG_S2C_ClanRankList_PB;
        AssetHelper.ClanAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset;

        vAsset.mb_vClanGlobalRankAsset.Clear();
        vAsset.mb_vClanGlobalRankAsset.AddRange(vMessage.ClanList);

        GUIRankingManager.Instance.Refresh();
    }

    /// <summary>
    /// The mail asset merges the message itself, then the mail view is refreshed.
    /// </summary>
    protected void _handleS2CMailAsset(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_MailAsset_PB vMessage = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_MailAsset_PB)) as Protocol.MSG_S2C_MailAsset_PB;
        AssetHelper.MailAsset vAsset = ControlCenter.Instance.mb_vPlayer.mb_vMailAsset;
        vAsset.UpdateMailAsset(vMessage);
        GUIRefreshManager.Instance.RefreshData(GUIRefreshManager.GUIRefreshDataType.GUIST_MAIL_ASSET);
    }

    /// <summary>
    /// A non-zero ResultCode ends the purchase and shows a failure dialog. A transaction ID that
    /// RechargeManager will not accept also ends it. Only when both checks pass does recharging
    /// begin.
    /// </summary>
    private void _handlerS2CPreRecharge(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_PreRecharge_PB vMessagePreRecharge = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_PreRecharge_PB)) as Protocol.MSG_S2C_PreRecharge_PB;
        Debug.Log("==>> _handlerS2CPreRecharge, msgPreRecharge.ResultCode: " + vMessagePreRecharge.ResultCode);

        if (vMessagePreRecharge.ResultCode != 0)
        {
            RechargeManager.Instance.FinishRecharge();
            GUICommonManager.Instance.ShowGameDialog("购买失败,请重试！", GUIHelper.GameDialogType.GDT_TIP);
            return;
        }

        string productId = vMessagePreRecharge.ProductId;
        if (!RechargeManager.Instance.CanRecharge(vMessagePreRecharge.TransactionID))
        {
            Debug.LogError("PreRecharge Transaction Error!");
            RechargeManager.Instance.FinishRecharge();
            return;
        }
        RechargeManager.Instance.BeginRecharging();
    }

    /// <summary>
    /// Builds the success tip from the bought and bonus counts. The bonus clause is added only when
    /// GiveCount is above zero, so 60 bought with 6 given mentions both, while 60 with 0 ends right
    /// after the bought amount.
    /// </summary>
    private void _handlerS2CRechargeSuccess(MemoryStream vMessageStream)
    {
        Protocol.MSG_S2C_RechargeSuccess_PB successPB = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(Protocol.MSG_S2C_RechargeSuccess_PB)) as Protocol.MSG_S2C_RechargeSuccess_PB;

        int nRealCount = (int)successPB.BuyCount;
        int nGiveCount = (int)successPB.GiveCount;

        string tip = LangLocalize.Get("充值成功！购买了") + nRealCount + " " + LangLocalize.Get("元宝");
        if (nGiveCount > 0)
        {
            tip += LangLocalize.Get("，额外赠送") + nGiveCount + " " + LangLocalize.Get("元宝") + LangLocalize.Get("。");
         }
        else 
        {
            tip += "。";
        }

        GUICommonManager.Instance.ShowGameDialog(tip, GUIHelper.GameDialogType.GDT_TIP);
    }

    /// <summary>
    /// Running per-type packet statistics kept in mb_vDebugPackRecordMap: the type, how many
    /// packets were seen and their total size.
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
}
