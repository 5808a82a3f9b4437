/*
 * Runs the client side of the battle-server connection on top of the connector base. The base
 * fills mb_vRecvBuffer from the socket. Each Update, this class splits that buffer into messages
 * with a 12-byte big-endian header and routes them by type to handlers that drive the battle,
 * scene and chat managers. The logic-start message sets mb_bLogicStart, which Update needs before
 * it sends periodic heartbeats; CloseSocket clears it again. A disconnect flag raised by the base
 * leads to a dialog whose OK button sends the client back to the game-server session.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using MiscUtil.IO;
using Protocol;

public class ToolKitNWBattleServerSession : ToolKitNWConnector
{
	public string mb_vUserName;
	public string mb_vUserPassword;
	public uint mb_uiUserID;
	public byte[] mb_vSessionKey;
	public bool mb_bLogicStart;
	public bool mb_bRecovery;
	
	/// <summary>
	/// Starts at 0 in Init, so the first heartbeat goes out on the first Update after logic start
	/// once game time exceeds the heartbeat interval.
	/// </summary>
	float mb_fLastSyncHeartBeatTime;
	
	/// <summary>
	/// Per-message-type tally kept by RecordPack: how many messages of a type arrived and their
	/// summed sizes.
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
	};
	
	public ToolKitNWBattleServerSession()
	{
	}

    public override void Init()
    {
        base.Init();

		// Heartbeats wait for the logic-start message; mb_bRecovery is passed on with the later
		// battle login request.
		mb_bLogicStart = false;
		mb_bRecovery = false;
		mb_fLastSyncHeartBeatTime = 0;
		mb_fLastRecvPkgTime = 0.0f;
		
		mb_eSessionType = ToolKitNWHelper.NetSessionType.NST_CLIENT_TO_BATTLESERVER;
	}

	/// <summary>
	/// Clears credentials and the user ID only; connection state and flags are left as they are.
	/// </summary>
	public void Reset()
	{
		mb_vUserName = string.Empty;
		mb_vUserPassword = string.Empty;
		mb_vSessionKey = null;
		mb_uiUserID = 0;
	}

	public void ResetRecvPkgTime()
	{
		mb_fLastRecvPkgTime = UnityEngine.Time.time;
	}

    public override void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
    {
        base.CloseSocket(eDisconnectFlag);
		// Clearing mb_bLogicStart stops Update from sending heartbeats until a new logic-start
		// message arrives.
		mb_bLogicStart = false;
		mb_uiUserID = 0;
		
		if( eDisconnectFlag == ToolKitNWHelper.DisconnectFlagType.DFT_TIMEOUT_ERROR  )
		{
			ToolKitBaseDebugManager.LogError("Client Close Socket Flag Time Out " + UnityEngine.Time.time + "|" + mb_fLastRecvPkgTime );	
		}
			
    }

	public override void Update()
	{
		float TimeNow = UnityEngine.Time.time;

		base.Update();

		float HbTimeOut = ToolKitNWHelper.NW_BATTLESESSION_TIME_OUT;
		
		// When no message has arrived for NW_BATTLESESSION_TIME_OUT seconds, this only moves the
		// receive timestamp forward; the socket stays open.
		if( mb_bConnected && mb_bLogicStart )
		{
			if( TimeNow > mb_fLastRecvPkgTime + HbTimeOut )
			{
				mb_fLastRecvPkgTime = TimeNow;
			}
		}
		
		if( mb_bConnected && mb_bLogicStart )
		{
			// Example: with a heartbeat interval of 5 and the last send at 10.0, the next request
			// goes out on the first Update after 15.0.
			if( TimeNow > mb_fLastSyncHeartBeatTime + ToolKitNWHelper.NW_BATTLESESSION_HEARTBEAT_TIME )
			{
				mb_fLastSyncHeartBeatTime = TimeNow;
				
				ToolKitNWHelper.Instance.RequestBattleServerHeartbeat();
			}
		}

		// Connect attempts still pending after NW_SESSION_CONNECT_TIME_OUT are closed with
		// DFT_WAIT_CONNECT_ERROR, which the base hands to ProcessDisconnectFlag on its next
		// Update.
		if(mb_bWaitConnect)
		{
			if(TimeNow > mb_fStartWaitConnect + ToolKitNWHelper.NW_SESSION_CONNECT_TIME_OUT)
			{
				CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_WAIT_CONNECT_ERROR);
			}
		}
	}

	
	public void ConnectToBattleServer(string vIP ,int iPort )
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

		// Also cleared by Connected on success; clearing it here keeps the wait-connect timeout in
		// Update from closing a session that has connected.
		mb_bWaitConnect = false;
	}
	
	protected int mb_iDebugPackTotalSize = 0;
	protected float mb_fDebugPackPrintTime = 0.0f;
	protected float mb_fDebugSecPackTime = 0.0f;
	protected int mb_iDebugSecPackMaxTotalSize = 0;
	protected int mb_iDebugSecPackTotalSize = 0;
	protected float mb_fDebugPackBeginTime = -1.0f;
	protected Hashtable mb_vDebugPackRecordMap = new Hashtable();
	
	/// <summary>
	/// Adds the message to the running total and to its type's PackRecord; the Hashtable indexer
	/// returns null for an absent key, which is how a new type gets its record.
	/// </summary>
	protected void RecordPack(ushort packType, int packSize)
	{
		mb_iDebugPackTotalSize += packSize;
		
		PackRecord NewPackRecord = mb_vDebugPackRecordMap[packType] as PackRecord;
		if( NewPackRecord == null )
		{
			PackRecord TempPackRecord = new PackRecord();
			mb_vDebugPackRecordMap.Add(packType,TempPackRecord);
			NewPackRecord = mb_vDebugPackRecordMap[packType] as PackRecord;
		}
		
		NewPackRecord.mb_iPackType = packType;
		NewPackRecord.mb_iPackCount++;
		NewPackRecord.mb_iPackTotalSize += packSize;
	}
	
	protected void PrintPackRecord()
	{
		ArrayList TempArrayList = new ArrayList();
		
		// Insertion sort by mb_iPackTotalSize, largest first: each record goes before the first
		// listed record it exceeds, or at the end. Example: totals 30, 50, 40 arriving in that
		// order end as 50, 40, 30.
		foreach(DictionaryEntry  CurPair in mb_vDebugPackRecordMap)
		{
			PackRecord CurPackRecord = CurPair.Value as PackRecord;
			
			bool InsertSuccessed = false;
			
			for( int i=0; i<TempArrayList.Count; ++i )
			{
				PackRecord TempPackRecordFromArray = TempArrayList[i] as PackRecord;
				if( TempPackRecordFromArray == null )
				    continue;
									
				if( CurPackRecord.mb_iPackTotalSize > TempPackRecordFromArray.mb_iPackTotalSize )
				{
					TempArrayList.Insert(i, CurPackRecord);
					InsertSuccessed = true;
					break;
				}				
			}
			
			if( InsertSuccessed == false )
			{
				TempArrayList.Add(CurPackRecord);				
			}
		}
		
		for( int i=0; i<TempArrayList.Count; ++i )
		{
			PackRecord CurPackRecord = TempArrayList[i] as PackRecord;
			if( CurPackRecord == null )
			    continue;
		}
	}
	
	protected override void ProcessDisconnectFlag(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
	{
		// Any flag other than DFT_NONE shows a tip dialog; its OK callback reconnects to the game
		// server and switches to that session, not back to the battle server.
		if( eDisconnectFlag != ToolKitNWHelper.DisconnectFlagType.DFT_NONE)
		{
			GUICommonManager.Instance.ShowGameDialog(LangLocalize.Get("和服务器断开连接，点击确定重新连接"), GUIHelper.GameDialogType.GDT_TIP);
			GUICommonManager.Instance.RegisterDialogOKCallback(new EventDelegate(ConnectToGameServer));
		}
	}

	public void ConnectToGameServer()
	{
		NetworkManager.Instance.mb_vGameServerSession.ConnectToGameServer();
		NetworkManager.Instance.ChangeToGameSession();
	}

    protected override void ProcessRecvedMessage()
    {
		// Temp backs vMemoryStream, so each header copied into Temp is decoded by rewinding the
		// stream to 0 and reading with the big-endian reader.
		byte[] Temp = new byte[12];
		System.IO.MemoryStream vMemoryStream = new System.IO.MemoryStream(Temp);
		EndianBinaryReader vReader = new EndianBinaryReader(MiscUtil.Conversion.EndianBitConverter.Big, vMemoryStream);
		CS_MG_HEAD vMessageHead = new CS_MG_HEAD();

		mb_iDebugSecPackTotalSize = 0;
		
		// The header is copied out with GetData and only popped once mb_usSize, the full length
		// including the 12 header bytes, is buffered; a partial message waits for a later Update.
		// Example: mb_usSize 40 needs 40 valid bytes and yields a 28-byte body; 12 or less yields
		// an empty stream.
		while(mb_vRecvBuffer.GetBuffValidSize() >= 12)
		{
			mb_vRecvBuffer.GetData(ref Temp, 12);
			
			vMemoryStream.Position = 0;
			vMessageHead.CSDecode(vReader);

            if (vMessageHead.mb_usSize > mb_vRecvBuffer.GetBuffValidSize())
            {
                break;
            }

            {
                if (!mb_vRecvBuffer.PopData(12))
                {
                    break;
                }

                int iDataSize = vMessageHead.mb_usSize - 12;
                MemoryStream vMessageStream = null;

                if (iDataSize > 0)
                {
                    byte[] UnPackBuffer = new byte[iDataSize];

                    bool UnPackSuccessed = mb_vRecvBuffer.PopDataArray(ref UnPackBuffer, iDataSize);
                    if (UnPackSuccessed == false)
                    {
                        break;
                    }

                    vMessageStream = new MemoryStream(UnPackBuffer);
                }
                else
                {
                    vMessageStream = new MemoryStream(0);
                }

                _handleRecvMessage(vMessageHead, vMessageStream);
            }
		}

		// Runs once after the loop, whether it stopped for lack of data or after a failed pop.
		mb_vRecvBuffer.Regroup();
	}
	
	void _handleRecvMessage(CS_MG_HEAD vMessageHead, MemoryStream vMessageStream)
	{
		// Set for every message, including types the switch does not handle, which are otherwise
		// dropped.
		mb_fLastRecvPkgTime = UnityEngine.Time.time;
		
		switch( (Protocol.BattleMessageType)vMessageHead.mb_usMsgType)
		{
			case Protocol.BattleMessageType.MSG_B2C_LOGIC_START:
				{
					_handleLogicStartMessage( vMessageStream );
					break;
				}

			case Protocol.BattleMessageType.MSG_B2C_ENTER_SCENE:
				{
					_handleEnterSceneMessage( vMessageStream );
					break;
				}

			case Protocol.BattleMessageType.MSG_B2C_BATTLE_EVENT:
				{
					_handleBattleEventMessage( vMessageStream );
					break;
				}

			case Protocol.BattleMessageType.MSG_B2C_BEGIN_BATTLE:
				{
					_handleBeginBattleMessage( vMessageStream );
					break;
				}

			case Protocol.BattleMessageType.MSG_B2C_TRANSFER_MAIN:
				{
					_handleTransferToMainMessage( vMessageStream );
					break;
				}

			case Protocol.BattleMessageType.MSG_B2C_BATTLE_CHAT:
				{
					_handleBattleChat( vMessageStream );
					break;
				}

		}
	}

	protected void _handleLogicStartMessage(MemoryStream vMessageStream )
	{
		ToolKitBaseDebugManager.Log("_handleLogicStartMessage");

		// The user ID comes from the local player; the message stream is not read.
		mb_bLogicStart = true;
		mb_uiUserID = ControlCenter.Instance.mb_vPlayer.UID;   
		
		ToolKitNWHelper.Instance.RequestLoginBattle(mb_bRecovery);		
	}

	protected void _handleEnterSceneMessage(MemoryStream vMessageStream )
	{
		ToolKitBaseDebugManager.Log("_handleEnterSceneMessage");

		MSG_B2C_EnterScene_PB Rsp_EnterScene = mb_vPBSerializer.Deserialize(vMessageStream,null,typeof(MSG_B2C_EnterScene_PB)) as MSG_B2C_EnterScene_PB;
		// On success, the arena level picks a config entry whose scene resource ID is loaded; on
		// failure only an error is logged.
		if ( Rsp_EnterScene.Result == true )
		{
			BattleManager.Instance.ArenaLevel = Rsp_EnterScene.Arenalevel;
			ConfigArenaList.DataEntry ArenaConfig = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(Rsp_EnterScene.Arenalevel);
			WorldManager.Instance.ChangeScene(ArenaConfig.mb_iSceneResID);
		}
		else
		{
			ToolKitBaseDebugManager.LogError( "Battle Server Enter Error" );
		}
	}

	protected void _handleBattleEventMessage(MemoryStream vMessageStream )
	{
		MSG_B2C_KeyFrameEvent_PB RspKeyFrame = mb_vPBSerializer.Deserialize(vMessageStream,null,typeof(MSG_B2C_KeyFrameEvent_PB)) as MSG_B2C_KeyFrameEvent_PB;
		// Events go straight to KeyFrameEventManager; offline recovery in
		// _handleBeginBattleMessage feeds the same manager.
		KeyFrameEventManager.Instance.InputKeyFrame(RspKeyFrame.Event);
	}

	protected void _handleBeginBattleMessage(MemoryStream vMessageStream )
	{
		MSG_B2C_BeginBattle_PB Rsp_BeginBattle = mb_vPBSerializer.Deserialize(vMessageStream,null,typeof(MSG_B2C_BeginBattle_PB)) as MSG_B2C_BeginBattle_PB;

		// The server's begin timestamp becomes CurrentSeed, so every receiver of this message gets
		// the same value.
		ToolKitBaseHelper.CurrentSeed = Rsp_BeginBattle.BeginTimeStamp;

		BattleManager.Instance.Reuse();
        BattleManager.Instance.PlayType = BattleManager.BattlePlayType.BPT_NORMAL;
		BattleManager.Instance.ResultMode = (BattleManager.BattleResultMode)Rsp_BeginBattle.ResultMode;

		BattleManager.Instance.KeyFrameStep = Rsp_BeginBattle.KeyFrameStep;
		// Local milliseconds now plus the server delay; example: now 100000 and delay 3000 give
		// 103000.
		BattleManager.Instance.BeginBattleTime = ToolKitBaseTimeManager.Instance.GetCurrentMs() + Rsp_BeginBattle.DelayBeginTime;
		BattleManager.Instance.PlayerList = Rsp_BeginBattle.PlayerList;
        // The local UID is cast to int to match entries; if none matches, side, honor, gold and
        // chest are not set here.
        foreach (ST_BattelePlayerEntry_PB CurPlayerEntry in Rsp_BeginBattle.PlayerList)
        {
            if (CurPlayerEntry.UID == (int)ControlCenter.Instance.mb_vPlayer.UID)
            {
                BattleManager.Instance.LogicSide = CurPlayerEntry.LogicSide;
				BattleManager.Instance.WinHonor = CurPlayerEntry.WinHonor;
				BattleManager.Instance.LoseHonor = CurPlayerEntry.LoseHonor;
				BattleManager.Instance.WinGold = CurPlayerEntry.CanGetBattleGold;
				BattleManager.Instance.WinChest = CurPlayerEntry.WinChestType;
                break;
            }
        }
		BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_WAIT;

        //战场
        {
			// Runs after LogicSide is set in the loop above; the default area mask is chosen from
			// LogicBlueSide().
			BattleManager.Instance.BattleMask = GameControllerHelper.GetDefaultBattleAreaMask(BattleManager.Instance.LogicBlueSide());
			BattleManager.Instance.InitAttackPointList();            
        }

		GUIBattleManager.Instance.BattleBottom.InitBattleCard(Rsp_BeginBattle.BattleCardList);

        // On offline recovery, the real start time is stored and the listed key-frame events are
        // fed to KeyFrameEventManager in list order.
        if (Rsp_BeginBattle.RecoverOffline)
        {
            BattleManager.Instance.NeedReoverBattleOffline = true;
            BattleManager.Instance.RealBeginBattleTime = (long)Rsp_BeginBattle.RealBattleBeginTime;
            foreach (ST_KeyFrameEvent_PB curEvent in Rsp_BeginBattle.List)
            {
                KeyFrameEventManager.Instance.InputKeyFrame(curEvent);
            }

            Debug.LogWarning("Latest Key Frame:" + Rsp_BeginBattle.LatestKeyFrame);
        }
	}

	void _handleTransferToMainMessage(MemoryStream vMessageStream )
	{
		// Reconnects the game-server session and makes it current; the message body is not read.
		NetworkManager.Instance.mb_vGameServerSession.ConnectToGameServer();
		NetworkManager.Instance.ChangeToGameSession();
	}
	void _handleBattleChat(MemoryStream vMessageStream)
	{
		MSG_B2C_BattleChat_PB RspBattleChat = mb_vPBSerializer.Deserialize(vMessageStream, null, typeof(MSG_B2C_BattleChat_PB)) as MSG_B2C_BattleChat_PB;
		ConfigTalkList.DataEntry TalkEntry = ToolKitBaseDBManager.Instance.ConfigInfoTalkList.GetEntryPtr(RspBattleChat.ChatID);
		// ChatID selects a talk config entry; type 0 shows a face with audio, any other type shows
		// its text, both on the enemy chat widget.
		if (TalkEntry.mb_iType == 0)
		{
			GUIBattleManager.Instance.EnemyChat.SetFace(TalkEntry.mb_vFaceResName, TalkEntry.mb_vAudioResName, false);
		}
		else
		{
			GUIBattleManager.Instance.EnemyChat.SetWord(TalkEntry.mb_vWord, false);

		}
	}
};  
