/*
 * Drives one test client through login, game-server entry, matchmaking and automated battle play,
 * one step per Update call. Update dispatches on mb_eRobotStat. The three sessions built in Init
 * call back into the Handler methods as replies arrive, and those handlers move the state on:
 * RS_WAIT_LOGIN to RS_LOGIN to RS_GAME, RS_BATTLE after a transfer, and RS_GAME again when a
 * battle ends. UpdatePair sends a match request from RS_TRY_PAIR. In battle, a food counter
 * refills on a timer and limits card plays, which go near fixed lane points or onto the enemy
 * tower. InitRobot uses debug commands to give an account its configured name, cards, exp, cash,
 * levels and deck.
 */
using UnityEngine;
using System.Collections.Generic;

public class Robot
{
    /// <summary>
    /// Delay in seconds from battle start to the first card play; after that, plays are attempted
    /// every PickCardIntervalMin seconds.
    /// </summary>
    public  static float FirstPickCardInterval = 15f;

    /// <summary>
    /// Seconds between card attempts once battle play is running.
    /// </summary>
    public  static float PickCardIntervalMin = 2f;

    public  static float PickCardIntervalMax = 15f;

    /// <summary>
    /// Seconds per point of food. With the value 2.8, filling the bar from empty takes
    /// ProcessBarFull × 2.8 seconds.
    /// </summary>
    public  static float PlusTimeNormal = 2.8f;

    /// <summary>
    /// Seconds after battle start before a tower-down report may be sent, and only outside robot
    /// mode.
    /// </summary>
    public  static float ReportTime = 20f;

    /// <summary>
    /// How long, in seconds, CheckConnect tolerates all three sessions being down before it reports
    /// failure.
    /// </summary>
    public  static float ConnectTimeOut = 30f;

    /// <summary>
    /// Card ids treated as the stock deck; UseCard leaves these in place and swaps other cards in
    /// for them.
    /// </summary>
    public static int[] DefaultCard = {102,103,104,110,112,113};

    public string UserName;//login name

    public bool Dead = false;

    public string Password;//login password

    /// <summary>
    /// Matched against the player UIDs in the begin-battle message to find this robot's side, and
    /// sent as the uid in the battle-server login.
    /// </summary>
    public uint UserID;//user id

    /// <summary>
    /// Absolute Time.time at which the next food point is added; it is pushed forward each time
    /// that time passes.
    /// </summary>
    public float mb_fNextAddCostTime = 0;
    //下一次选牌时间
    public float mb_fNextUseCardTime = 0;

    /// <summary>
    /// Three sessions, one for each server role, all created in Init and owned by this robot.
    /// </summary>
    public RobotGameServerSession mb_vGameSession = null;

    public RobotAuthServerSession mb_vLoginSession = null;

    public RobotBattleServerSession mb_vBattleSession = null;

    public RobotStat mb_eRobotStat = RobotStat.RS_WAIT_LOGIN;
    //当前robotid
    public int mb_iIndex = 0;
    //我方的阵营
    public GameControllerHelper.BattleLogicSide mb_eLogicSide = GameControllerHelper.BattleLogicSide.BLS_RED;
    //当前的费用
    public int mb_iLeftFood = 0;

    /// <summary>
    /// The battle hand as sent by the server. Picks come from the front slots, and a played card
    /// moves to the back.
    /// </summary>
    public List<int> mb_vCardList = new List<int>();
    //初始的牌
    public List<int> mb_vDefaultList = new List<int>();

    /// <summary>
    /// This side's own building positions, used to keep normal card drops clear of them.
    /// </summary>
    public List<Vector3> mb_vBuildList = new List<Vector3>();
    //敌方水晶塔的位置
    public Vector3 mb_vEnemyTower = Vector3.zero;
    //机器人配置数据
    public ConfigBot.DataEntry mb_vBotConfig = null;
    //战斗开始时间
    public float mb_fBattleBeginTime = 0;
    //是否报点标记
    public bool mb_bReportTower = false;
    //标记一次战斗开始
    public bool mb_bBattleBeginFlag = false;
    //标记最后一次重连时间
    public float mb_fLastConnectTime = 0f;
    //等待匹配的时间
    public float mb_fWaitPair = 0f;
    /// <summary>
    /// Must run before Update, because Update and the handlers use these sessions. Setting
    /// OwnerRobot lets each session call back into this robot's handlers. The index selects both
    /// the account name and the bot config entry.
    /// </summary>
    public void Init(int iIndex)
    {
        mb_iIndex = iIndex;
        mb_vLoginSession = new RobotAuthServerSession();
        mb_vLoginSession.Init();
        mb_vLoginSession.OwnerRobot = this;

        mb_vGameSession = new RobotGameServerSession();
        mb_vGameSession.Init();
        mb_vGameSession.OwnerRobot = this;

        mb_vBattleSession = new RobotBattleServerSession();
        mb_vBattleSession.Init();
        mb_vBattleSession.OwnerRobot = this;

        mb_eRobotStat = RobotStat.RS_WAIT_LOGIN;

        UserName = "robot" + iIndex;//机器人账号
        Password = "123";

        mb_vCardList.Clear();
        // Copies the static deck into the instance list that UseCard checks against.
        mb_vDefaultList.AddRange(DefaultCard);

        // InitRobot and RefreshHonor read the name, cards, exp and honor bounds from this entry,
        // so it must exist before they run.
        mb_vBotConfig = ToolKitBaseDBManager.Instance.ConfigInfoBot.GetEntryPtr(mb_iIndex);
        mb_fLastConnectTime = 0f;
    }

    /// <summary>
    /// Returns false only when all three sessions are down and either no connect time has been
    /// recorded (0) or ConnectTimeOut has passed since it was recorded. Any live session refreshes
    /// that time. Example: with the time set at t=100 and all sessions down, t=120 gives true and
    /// t=131 gives false.
    /// </summary>
    public bool CheckConnect()
    {
        if (!mb_vLoginSession.mb_bConnected && !mb_vGameSession.mb_bConnected && !mb_vBattleSession.mb_bConnected)
        {
            if (Time.time > mb_fLastConnectTime + ConnectTimeOut || mb_fLastConnectTime == 0)
            {
                return false;
            }
        }
        else
        {
            mb_fLastConnectTime = Time.time;
        }
        return true;
    }

    /// <summary>
    /// Restarts the login flow from the first state. Stamping the time gives CheckConnect a fresh
    /// ConnectTimeOut window.
    /// </summary>
    public void ReConnect()
    {
        //重连
        mb_eRobotStat = RobotStat.RS_WAIT_LOGIN;
        mb_fLastConnectTime = Time.time;
    }

    /// <summary>
    /// Points the shared NetworkManager session slots at this robot's sessions before stepping.
    /// With several robots, each call repoints them at the robot being updated. RS_NONE matches no
    /// case and does nothing.
    /// </summary>
    public void Update()
    {
        NetworkManager.Instance.mb_vRobotAuthServerSession = mb_vLoginSession;
        NetworkManager.Instance.mb_vRobotGameServerSession = mb_vGameSession;
        NetworkManager.Instance.mb_vRobotBattleServerSession = mb_vBattleSession;

        switch (mb_eRobotStat)
        {
            case RobotStat.RS_WAIT_LOGIN:
                UpdateWaitLogin();
                break;
            case RobotStat.RS_LOGIN:
                UpdateLogin();
                break;
            case RobotStat.RS_GAME:
                UpdateGame();
                break;
            case RobotStat.RS_TRY_PAIR:
                UpdatePair();
                break;
            case RobotStat.RS_BATTLE:
                UpdateBattle();
                break;
        }
    }

    /// <summary>
    /// RobotManager.LastConnectTime is shared, so across all robots at most one login connect
    /// starts per connect-step interval. The send type is set before connecting so that the session
    /// answers the server's logic-start message with HandlerFetchUID.
    /// </summary>
    public void UpdateWaitLogin()
    {
        float fCurrentTime = Time.time;
        if (fCurrentTime > RobotManager.Instance.LastConnectTime + RobotManager.Instance.UIRobotCenter.GetConnectStepTime())
        {
            RobotManager.Instance.LastConnectTime = fCurrentTime;
            mb_vLoginSession.SetSendMessageType(Protocol.AuthMessageType.MSG_C2A_GETUID);
            mb_vLoginSession.mb_vAuthServerIP = RobotManager.Instance.UIRobotCenter.GetServerIP();
            mb_vLoginSession.mb_iAuthServerPort = RobotManager.Instance.UIRobotCenter.GetServerPort();
            mb_vLoginSession.ConnectToServer();

            // Relies on the enum order: RS_WAIT_LOGIN (0) + 1 is RS_LOGIN.
            mb_eRobotStat = mb_eRobotStat + 1;
        }
    }

    #region LOGIN
    /// <summary>
    /// Called by the auth session when the server signals logic start. It sends the account name
    /// and the password passed through MD5Algorithm.Encrypt.
    /// </summary>
    public void HandlerFetchUID()
    {
        Protocol.MSG_C2A_Login_PB vLoginInfo = new Protocol.MSG_C2A_Login_PB();
        vLoginInfo.UserName = UserName;
        vLoginInfo.Version = 1;
        vLoginInfo.SessionKey = MD5Algorithm.Encrypt(Password);

        ToolKitNWHelper.Instance.SendRobotMessageToAuthServer(Protocol.AuthMessageType.MSG_C2A_GETUID, vLoginInfo);
    }

    /// <summary>
    /// Called on a successful uid reply. It keeps the session key for the game-server login,
    /// records the game server's address, connects to that server and moves RS_LOGIN to RS_GAME
    /// with the +1 step.
    /// </summary>
    public void HandlerRecvUID(Protocol.MSG_A2C_Login_PB msgA2CLogin)
    {
        mb_vGameSession.mb_vSessionKey = msgA2CLogin.SessionKey;

        mb_vLoginSession.mb_vServerInfo.IP = msgA2CLogin.GameServerIP;
        mb_vLoginSession.mb_vServerInfo.ID = (uint)msgA2CLogin.GameServerID;
        mb_vLoginSession.mb_vServerInfo.Port = (uint)msgA2CLogin.GameServerPort;
        mb_vLoginSession.mb_vServerInfo.Name = "sanguofwq";

        mb_vGameSession.ConnectToGameServer();
        mb_eRobotStat = mb_eRobotStat + 1;
    }
    #endregion

    #region Game
    /// <summary>
    /// Needs the session key stored by HandlerRecvUID; without it the request is logged and
    /// dropped. Along with the key it sends device details read from Unity's SystemInfo, Screen and
    /// network APIs.
    /// </summary>
    public void RequestLoginGameServer()
    {
        byte[] vSessionKey = mb_vGameSession.mb_vSessionKey;
        if (vSessionKey == null)
        {
            ToolKitBaseDebugManager.LogError("no session key!!!");
            return;
        }

        Protocol.MSG_C2S_Login_PB msgC2SLogin = new Protocol.MSG_C2S_Login_PB();
        msgC2SLogin.SessionKey = vSessionKey;
        msgC2SLogin.RecoverSceneLogicID = 0;

        Protocol.ST_DeviceInfo_PB vDeviceInfo = new Protocol.ST_DeviceInfo_PB();
        vDeviceInfo.IPV4 = Network.player.ipAddress.ToString();
        vDeviceInfo.device_model = SystemInfo.deviceModel;
        vDeviceInfo.device_height = Screen.height;
        vDeviceInfo.device_width = Screen.width;
        vDeviceInfo.os_name = SystemInfo.operatingSystem;
        vDeviceInfo.os_ver = SystemInfo.operatingSystem;
        string strMac = ToolKitBaseHelper.GetMacAddress();
        // A null MAC becomes an empty string so the field is always set.
        if (strMac == null)
        {
            strMac = string.Empty;
        }
        vDeviceInfo.mac_addr = strMac;
        vDeviceInfo.udid = SystemInfo.deviceUniqueIdentifier;

        vDeviceInfo.isp = "isp";
        // Only a LAN connection is reported as wifi; any other reachability, including none, is
        // sent as nowifi.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            vDeviceInfo.network = "wifi";
        }
        else
        {
            vDeviceInfo.network = "nowifi";
        }
        vDeviceInfo.app_channel = "android";

        GameVersion vGameVersion = GameSetting.Instance.GameVersionObj;
        vDeviceInfo.app_ver = "Robot0.1";

        msgC2SLogin.DeviceInfo = vDeviceInfo;

        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_REQ_LOGIN, msgC2SLogin);
    }
    #endregion

    #region BATTLE
    //TransferBattle 
    public void HandlerTransferBattle(Protocol.MSG_S2C_Transfer2BattleServer_PB msgS2CTransfer2BattleServer)
    {
        //GS
        mb_vGameSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);

        //BS
        mb_vBattleSession.ConnectToBattleServer(msgS2CTransfer2BattleServer.BattleServerIP, msgS2CTransfer2BattleServer.BattleServerPort);
        
        // Enters battle with card play held off. MaxValue keeps UpdateBattle from picking until
        // HandlerBeginBattle sets the real first-pick time, and the cleared begin flag stops
        // battle logic until then. The build list is cleared because InitBuildingList only appends
        // to it.
        mb_eRobotStat = RobotStat.RS_BATTLE;
        mb_fNextUseCardTime = float.MaxValue;
        mb_fNextAddCostTime = Time.time + PlusTimeNormal;
        mb_vBuildList.Clear();
        mb_bBattleBeginFlag = false;
    }
    // battle logic start
    public void HandlerBattleLogicStart()
    {
        // Logs into the battle server with this robot's UserID as the uid.
        Protocol.MSG_C2B_Login_PB vMsg = new Protocol.MSG_C2B_Login_PB();
        vMsg.Uid = (int)UserID;
        ToolKitNWHelper.Instance.SendRobotMessageToBattleServer(Protocol.BattleMessageType.MSG_C2B_REQ_LOGIN, vMsg);
    }
    public void HandlerEnterScene()
    {
        ToolKitNWHelper.Instance.SendRobotMessageToBattleServer(Protocol.BattleMessageType.MSG_C2B_LOADING_FINISH);
    }
    /// <summary>
    /// The hand comes from the server and the first pick is set FirstPickCardInterval seconds
    /// ahead. The robot's side is found by matching UserID and stays unchanged if no entry matches.
    /// Food starts at the bar's start value, and building positions follow the side found. The
    /// begin flag is set last, and it enables UpdateBattle's battle logic.
    /// </summary>
    public void HandlerBeginBattle(Protocol.MSG_B2C_BeginBattle_PB msgBeginBattle)
    {
        mb_vCardList.Clear();
        mb_vCardList.AddRange(msgBeginBattle.BattleCardList);
        mb_fNextUseCardTime = Time.time + FirstPickCardInterval;
        foreach (Protocol.ST_BattelePlayerEntry_PB vPlayerEntry in msgBeginBattle.PlayerList)
        {
            if (vPlayerEntry.UID == (int)UserID)
            {
                mb_eLogicSide = (GameControllerHelper.BattleLogicSide)vPlayerEntry.LogicSide;
                break;
            }
        }
        mb_iLeftFood = BattleProcessBarHelper.ProcessBarStart;
        InitBuildingList();

        mb_fBattleBeginTime = Time.time;
        mb_bReportTower = false;
        mb_bBattleBeginFlag = true;
    }
    //battlele end
    public void HandlerBattleEnd()
    {
        // Leaves the battle server and returns to the game server in RS_GAME, ready for another
        // match.
        mb_vBattleSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
        mb_vGameSession.ConnectToGameServer();
        mb_eRobotStat = RobotStat.RS_GAME;
    }



    public void RequestGameHeartBeat()
    {
        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_HEARTBEAT);
    }

    public void RequestBattleHeartBeat()
    {
        ToolKitNWHelper.Instance.SendRobotMessageToBattleServer(Protocol.BattleMessageType.MSG_C2B_HEARTBEAT);
    }

    /// <summary>
    /// The two layouts mirror across z = 9.5. Red's buildings at z 2.5 and 4.75 become blue's at
    /// 16.5 and 14.25 (19 − z), and each side's enemy tower is the other side's main building
    /// point.
    /// </summary>
    public void InitBuildingList()
    {
        //红方
        if (mb_eLogicSide == GameControllerHelper.BattleLogicSide.BLS_RED)
        {
            mb_vBuildList.Add(new Vector3(7, 0, 2.5f));
            mb_vBuildList.Add(new Vector3(4.25f, 0, 4.75f));
            mb_vBuildList.Add(new Vector3(9.75f, 0, 4.75f));
            mb_vEnemyTower = new Vector3(7, 0, 16.5f);
        }
        else
        {
            mb_vBuildList.Add(new Vector3(7, 0, 16.5f));
            mb_vBuildList.Add(new Vector3(4.25f, 0, 14.25f));
            mb_vBuildList.Add(new Vector3(9.75f, 0, 14.25f));
            mb_vEnemyTower = new Vector3(7, 0, 2.5f);
        }
    }

    /// <summary>
    /// Tries one card from the front hand slots. If food covers its cost, the card is placed, food
    /// is reduced and the card moves to the back of the hand. Type 3 cards go on the enemy tower;
    /// other types go near the attack point. Example: with hand [a,b,c,d,e], playing b gives
    /// [a,c,d,e,b]. With too little food nothing happens, and UpdateBattle tries again after the
    /// next interval.
    /// </summary>
    public void PickRandomCard()
    {
        //随机选择一张卡
        int iCardIndex = ToolKitBaseHelper.RandomInt(0, 4);
        // Assumes the hand holds enough cards for any index RandomInt returns.
        int iCardType = mb_vCardList[iCardIndex];
        ConfigCardType.DataEntry vConfigCard = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(iCardType);
        if (mb_iLeftFood >= vConfigCard.mb_iCost)
        {
            var fDeploySize = Fix64.Create(vConfigCard.mb_iDeploySize, 100);

            Protocol.ST_Vector3Int_PB vPickPoint = new Protocol.ST_Vector3Int_PB();
            bool pickSucceed = false;
            if (vConfigCard.mb_iType != 3)
            {
                pickSucceed = PickNormalCard(iCardType);
            }
            else
            {
                pickSucceed = PickSpellCard(iCardType);
            }

            if (pickSucceed)
            {
                mb_iLeftFood -= vConfigCard.mb_iCost;

                // Remove takes the first matching entry and Add puts the card at the end, so the
                // hand cycles.
                mb_vCardList.Remove(iCardType);
                mb_vCardList.Add(iCardType);
            }
        }
    }

    /// <summary>
    /// True when the point lies closer than 2 + fSize to any own building. With fSize 1.5 the limit
    /// is 3.5: the red point (7,0,6) is exactly 3.5 from (7,0,2.5), so it does not collide.
    /// </summary>
    public bool CheckBuildingCollision(Vector3 vPosition, float fSize)
    {
        for (int i = 0; i < mb_vBuildList.Count; i++)
        {
            var vBuildingPoint = mb_vBuildList[i];
            float fDis = Vector3.Distance(vPosition, vBuildingPoint);
            if (fDis < 2f + fSize)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tries random points near this side's attack point, offset toward the enemy: positive z for
    /// red, negative z for blue. The first point clear of buildings is used; if none is clear, the
    /// last candidate is still sent. Returns false only when the final point is exactly the origin.
    /// </summary>
    public bool PickNormalCard(int iCardType)
    {
        var vPickPoint = Vector3.zero;

        int iTryTime = 0;
        // The post-increment compares 0 through 4, which gives five attempts.
        while (iTryTime++ < 5)
        {
            if (mb_eLogicSide == GameControllerHelper.BattleLogicSide.BLS_RED)
            {
                var vRedAttackPoint = WorldManager.Instance.mb_vRedAttackPoint1;
                vPickPoint = vRedAttackPoint;

                //做一些偏移 
                int iOffsetX = ToolKitBaseHelper.LocalRandom(-4, 5);
                int iOffsetZ = ToolKitBaseHelper.LocalRandom(1, 5);
                vPickPoint.x += iOffsetX;
                vPickPoint.z += iOffsetZ;
            }
            else
            {
                var vBlueAttackPoint = WorldManager.Instance.mb_vBlueAttackPoint1;
                vPickPoint = vBlueAttackPoint;

                int iOffsetX = ToolKitBaseHelper.LocalRandom(-4, 5);
                int iOffsetZ = ToolKitBaseHelper.LocalRandom(-5, -1);
                vPickPoint.x += iOffsetX;
                vPickPoint.z += iOffsetZ;
            }

            if(!CheckBuildingCollision(vPickPoint,1.5f))
            {
                break;
            }
        }

        if (vPickPoint != Vector3.zero)
        { 
            Protocol.ST_Vector3Int_PB stPickPoint = ToolKitBaseHelper.ConvertCoordinateFromVector3(new Vector3d(vPickPoint));
            RequestCardAction(iCardType, stPickPoint);
            return true;
        }
        return false;
    }

    //法术只能点击敌方水晶塔
    public bool PickSpellCard(int iCardType)
    {
        // Always aims at the enemy tower position set by InitBuildingList and always reports
        // success.
        var vPickPoint = mb_vEnemyTower;
        Protocol.ST_Vector3Int_PB stPickPoint = ToolKitBaseHelper.ConvertCoordinateFromVector3(new Vector3d(vPickPoint));
        RequestCardAction(iCardType, stPickPoint);
        return true;
    }

    /// <summary>
    /// Sends a play of the card at the converted integer position; OpType is always 0 here.
    /// </summary>
    public void RequestCardAction(int iCardType, Protocol.ST_Vector3Int_PB vPosition)
    {
        Protocol.MSG_C2B_PlayerAction_PB vCardActionMsg = new Protocol.MSG_C2B_PlayerAction_PB();
        vCardActionMsg.OpType = 0;
        vCardActionMsg.CardType = iCardType;
        vCardActionMsg.Position = vPosition;
        ToolKitNWHelper.Instance.SendRobotMessageToBattleServer(Protocol.BattleMessageType.MSG_C2B_PLAYER_ACTION, vCardActionMsg);
    }

    /// <summary>
    /// Sends a tower-down report that names this robot as the tower owner, with a fixed tower type.
    /// </summary>
    public void RequestTowerDown()
    {
        Protocol.MSG_C2B_BattleTowerDown_PB vMsgC2BBattleTowerDown = new Protocol.MSG_C2B_BattleTowerDown_PB();
        vMsgC2BBattleTowerDown.TowerOwner = (int)UserID;
        vMsgC2BBattleTowerDown.TowerType = 10003;

        ToolKitNWHelper.Instance.SendRobotMessageToBattleServer(Protocol.BattleMessageType.MSG_C2B_REQUEST_BATTLE_TOWER_DOWN, vMsgC2BBattleTowerDown);
    }

    #endregion

    #region Login


    // 初始化机器人
    public void InitRobot()
    {
        //改名
        RenameRobot();
        // The config strings are parsed into card ids and a level list matched to them by index.
        // The steps below send in order over the game session, so cards are granted before they
        // are levelled or put in the deck.
        List<int> vOpenCardList = ToolKitBaseHelper.ParseIntList(mb_vBotConfig.mb_vOpenCard);
        List<int> vCardLevelList = ToolKitBaseHelper.ParseIntList(mb_vBotConfig.mb_vCardLevel);
        //初始化卡片
        InitCard(vOpenCardList);
        //初始化分数
        InitRobotExp(mb_vBotConfig.mb_iExp);
        //初始化水晶
        InitCash();
        //升级卡片
        CardLevelUp(vOpenCardList, vCardLevelList);
        //上阵卡片
        UseCard(vOpenCardList);
    }

    /// <summary>
    /// Sets the account's display name from the bot config.
    /// </summary>
    public void RenameRobot()
    {
        Protocol.MSG_C2S_PlayerRename_PB vMsgC2SPlayerRename = new Protocol.MSG_C2S_PlayerRename_PB();
        vMsgC2SPlayerRename.Name = mb_vBotConfig.mb_vName;
        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_PLAYER_RENAME, vMsgC2SPlayerRename);
    }
    // 初始化分数
    public void InitRobotExp(int iExp)
    {
        //解锁组队 竞技等级
        Protocol.MSG_C2S_DebugCommand vDebugCommand0 = new Protocol.MSG_C2S_DebugCommand();
        // First sets the step, then adds the configured exp, as two separate debug commands.
        string strDebugCommand0 = "setstep 7";
        vDebugCommand0.debugCommandList = strDebugCommand0;
        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vDebugCommand0);

        Protocol.MSG_C2S_DebugCommand vDebugCommand = new Protocol.MSG_C2S_DebugCommand();
        string strDebugCommand = "addexp " + iExp;
        vDebugCommand.debugCommandList = strDebugCommand;
        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vDebugCommand);
    }
    // 初始化卡片
    public void InitCard(List<int> vCardList)
    {
        // One message object is reused; its command text is overwritten for each card just before
        // sending, granting count 9999999 of each card.
        Protocol.MSG_C2S_DebugCommand vDebugCommand = new Protocol.MSG_C2S_DebugCommand();
        for(int i = 0; i < vCardList.Count; i++)
        {
            int iCardType = vCardList[i];
            string strDebugCommand = "addcard " + iCardType + " 9999999";
            vDebugCommand.debugCommandList = strDebugCommand;
            ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vDebugCommand);
        }
    }
    // 初始化水晶
    public void InitCash()
    {
        // Grants 9999999 of cash type 1 through a debug command.
        Protocol.MSG_C2S_DebugCommand vDebugCommand = new Protocol.MSG_C2S_DebugCommand();
        string strDebugCommand = "addcash 1 9999999";
        vDebugCommand.debugCommandList = strDebugCommand;
        ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vDebugCommand);
    }
    // 卡片升级
    public void CardLevelUp(List<int> vCardList, List<int> vLevelList)
    {
        // vLevelList must be at least as long as vCardList. The pre-decrement sends level − 1
        // requests: level 3 sends two, and level 1 or 0 sends none.
        for(int i = 0; i < vCardList.Count; i++)
        {
            int iCardType = vCardList[i];
            Protocol.MSG_C2S_CardLevelUp_PB vCardLevelUp = new Protocol.MSG_C2S_CardLevelUp_PB();
            vCardLevelUp.CardType = vCardList[i];
            int iLevelCount = vLevelList[i];
            while (--iLevelCount > 0)
            {
                ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_CARD_LEVELUP, vCardLevelUp);
            }
        }
    }
    // 卡片上阵
    public void UseCard(List<int> vCardList)
    {
        //用备选的方式
        List<int> vOwnCardList = new List<int>();
        // Works on a copy so that removals leave the caller's list unchanged.
        vOwnCardList.AddRange(vCardList);
        //预先替换两张卡
        int iUseCard = 0;

        // First pass: up to two non-default cards are sent with BattleCardType 0 and removed from
        // the copy. The i-- keeps the loop on the element that shifted into the removed slot.
        for (int i = 0; i < vOwnCardList.Count; i++)
        {
            int iCardType = vOwnCardList[i];
            //默认卡片不替换
            if (!mb_vDefaultList.Contains(iCardType))
            {
                Protocol.MSG_C2S_CardUse_PB vCardUse = new Protocol.MSG_C2S_CardUse_PB();
                vCardUse.BattleCardType = 0;
                vCardUse.OwnCardType = iCardType;
                vCardUse.BattleDeckIndex = 0;
                iUseCard++;
                vOwnCardList.Remove(iCardType);
                i--;
                ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_CARD_USE, vCardUse);
                if(iUseCard >= 2)
                {
                    break;
                }
            }
        }

        // Second pass: pairs defaults missing from the remaining own cards with the remaining
        // non-default cards by position, sending one swap per pair until the shorter list ends.
        // Example: open cards [102,201,103,202,203] make the first pass send 201 and 202, leaving
        // [102,103,203]. The missing defaults are [104,110,112,113] and the remaining non-defaults
        // are [203], so one message goes out with BattleCardType 104 and OwnCardType 203.
        List<int> vDefaultCard = new List<int>();
        List<int> vRemainCard = new List<int>();
        for (int i = 0; i < mb_vDefaultList.Count; i++)
        {
            int iCardType = mb_vDefaultList[i];
            if (!vOwnCardList.Contains(iCardType))
            {
                vDefaultCard.Add(iCardType);
            }
        }
        for (int i = 0; i < vOwnCardList.Count; i++)
        {
            int iCardType = vOwnCardList[i];
            if (!mb_vDefaultList.Contains(iCardType))
            {
                vRemainCard.Add(iCardType);
            }
        }
        for(int i = 0; i < vDefaultCard.Count && i < vRemainCard.Count; i++)
        {
            int iDefaultCard = vDefaultCard[i];
            int iRemainCard = vRemainCard[i];
            Protocol.MSG_C2S_CardUse_PB vCardUse = new Protocol.MSG_C2S_CardUse_PB();
            vCardUse.BattleCardType = iDefaultCard;
            vCardUse.OwnCardType = iRemainCard;
            vCardUse.BattleDeckIndex = 0;
            ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_CARD_USE, vCardUse);
        }
    }

    //修改荣誉值
    public void RefreshHonor(int iHonor)
    {
        // Honor outside [low, high] is moved to the base value by sending the difference. Example:
        // with base 1000, an honor of 1500 that is above high sends "addhonor -500". Inside the
        // bounds nothing is sent.
        if (iHonor < mb_vBotConfig.mb_iLowHonor || iHonor > mb_vBotConfig.mb_iHighHonor)
        {
            Protocol.MSG_C2S_DebugCommand vDebugCommand = new Protocol.MSG_C2S_DebugCommand();
            string strDebugCommand = "addhonor " + (mb_vBotConfig.mb_iBaseHonor - iHonor);
            vDebugCommand.debugCommandList = strDebugCommand;
            ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_DEBUG_COMMANDLINE, vDebugCommand);
        }

    }

    #endregion

    #region UPDATE

    public void UpdateLogin()
    {
        mb_vLoginSession.Update();
    }

    public void UpdateGame()
    {
        mb_vGameSession.Update();
    }

    /// <summary>
    /// The session is pumped on every call, but card play, food and reporting wait for the begin
    /// flag set in HandlerBeginBattle.
    /// </summary>
    public void UpdateBattle()
    {
        mb_vBattleSession.Update();
        if(mb_bBattleBeginFlag)
        {
            float fCurrentTime = Time.time;
            //常规选卡
            if (fCurrentTime > mb_fNextUseCardTime)
            {
                // The next attempt is scheduled before the play, so an unaffordable or failed pick
                // is retried after PickCardIntervalMin.
                mb_fNextUseCardTime = fCurrentTime + PickCardIntervalMin;
                PickRandomCard();
            }

            //费用定时增加一个
            if (fCurrentTime > mb_fNextAddCostTime)
            {
                // Food stops at ProcessBarFull, but the timer resets either way.
                if (mb_iLeftFood < BattleProcessBarHelper.ProcessBarFull)
                {
                    //增加费用
                    mb_iLeftFood += 1;
                }
                mb_fNextAddCostTime = fCurrentTime + PlusTimeNormal;
            }

            //报点 测试模式
            if (!RobotManager.Instance.mb_bRobotMode && fCurrentTime > mb_fBattleBeginTime + ReportTime && !mb_bReportTower)
            {
                //概率发送报点,5%
                int iReport = ToolKitBaseHelper.RandomInt(0, 100);
                // Only rolls above 94 send the report.
                if (iReport > 94)
                {
                    RequestTowerDown();
                    mb_bReportTower = true;
                }
            }
        }
    }

    /// <summary>
    /// mb_fWaitPair is an absolute time compared with Time.time. Once it passes, one match request
    /// is sent and the state returns to RS_GAME.
    /// </summary>
    public void UpdatePair()
    {
        //等待若干秒发送匹配
        if (Time.time > mb_fWaitPair)
        {
            Protocol.MSG_C2S_BeginBattle_PB vBeginBattleMsg = new Protocol.MSG_C2S_BeginBattle_PB();

            //选择模式
            int iRobotPairMode = ToolKitBaseHelper.RandomInt(0, 100);
            // Rolls above 70 request mode 1; the rest request mode 0.
            if (iRobotPairMode > 70)
            {
                vBeginBattleMsg.Mode = 1;
            }
            else
            {
                vBeginBattleMsg.Mode = 0;
            }

            vBeginBattleMsg.Robot = RobotManager.Instance.mb_bRobotMode;
            ToolKitNWHelper.Instance.SendRobotMessageToGameServer(Protocol.GameServerMessageType.MSG_C2S_BEGIN_BATTLE, vBeginBattleMsg);
            mb_eRobotStat = RobotStat.RS_GAME;
        }
    }

    #endregion

    #region STAT

    /// <summary>
    /// The values must stay consecutive from RS_WAIT_LOGIN, because UpdateWaitLogin and
    /// HandlerRecvUID advance the state by adding 1.
    /// </summary>
    public enum RobotStat
    {
        // No state yet (never set by the step machine, which starts at RS_WAIT_LOGIN).
        RS_NONE = -1,
        //等待连接状态
        RS_WAIT_LOGIN = 0,
        //正在登录
        RS_LOGIN = 1,
        //登录游戏服务器
        RS_GAME = 2,
        //进入匹配状态
        RS_TRY_PAIR = 3,
        //战斗中
        RS_BATTLE = 4

    }
    #endregion

}
