/*
 * Runs local training and tutorial battles, with the opponent's moves generated on this client.
 * The Start methods build both player entries, reset this manager and BattleManager, fill in the
 * battle settings and change to the arena scene. During the battle, StoreAction groups card plays
 * into key-frame events. GenerateTrainingFrame lets the enemy play a random affordable card once
 * the start frame is reached. On each key frame, Update advances the enemy's resource bar, runs
 * the AI and forwards events from earlier key frames to KeyFrameEventManager. Init must run once
 * before Reuse or any battle, because it creates the event list and the bar helper.
 */
using System;
using System.Collections.Generic;
using Protocol;

/************************************************************************/
/* 训练管理器                                                           */
/************************************************************************/
public class TrainingManager
{
    /// <summary>
    /// TT_TUTORIAL and TT_NORMAL match the type values 0 and 1 that the Start methods pass to
    /// FindTrainingListByTypeAndLevel.
    /// </summary>
    public enum TrainingType
    {
        TT_TUTORIAL     = 0,
        TT_NORMAL       = 1,
    };

    /// <summary>
    /// Tutorial progress values for StartTrainingTutorial (TutorialManager.RegisterTutorial: 0 is
    /// the first tutorial); a new player starts at RETRACT.
    /// </summary>
    public enum TrainingTutorialStepEnum
    {
        RETRACT         = 0,
    };

    // 对外成员
    public long mb_lTrainStart;
    /// <summary>
    /// Pending events, at most one per key-frame ID, filled by StoreAction and drained by Update.
    /// </summary>
    private List<ST_KeyFrameEvent_PB> mb_vKeyFrameEventList;

    /// <summary>
    /// Tracks the enemy's available resource (LeftFood), which gates the AI's card plays.
    /// </summary>
    private BattleProcessBarHelper mb_vProcessBarHelper;

    // 定位随机上限
    private readonly int mb_lLocationLoop = 10;

    /// <summary>
    /// Card types given to the tutorial player, each at the player's level.
    /// </summary>
    private int[] mb_vTutorialCard = { 102, 103, 104, 110, 112, 113 };

    public TrainingManager()
    {

    }

    private static TrainingManager instance = null;
    public static TrainingManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TrainingManager();
            }
            return instance;
        }
    }

    // 初始化
    public void Init()
    {
        // Creates the containers that Reuse later clears and resets.
        mb_vKeyFrameEventList = new List<ST_KeyFrameEvent_PB>();
        mb_vProcessBarHelper = new BattleProcessBarHelper();
    }

    // 重置
    public void Reuse()
    {
        mb_vKeyFrameEventList.Clear();
        mb_vProcessBarHelper.Init();
        // AI plays begin once the frame reaches 15 frame steps; PauseGenerate moves this
        // threshold.
        mb_lTrainStart = GameControllerHelper.DEFAULT_BATTLE_FRAME_STEP * 15;
    }

    /// <summary>
    /// Linear search by key-frame ID; returns null when no event exists yet for that key frame.
    /// </summary>
    public ST_KeyFrameEvent_PB ContainKeyFrame(long lKeyFrame)
    {
        for (int i = 0; i < mb_vKeyFrameEventList.Count; ++i)
        {
            if (mb_vKeyFrameEventList[i].FrameID == lKeyFrame)
            {
                return mb_vKeyFrameEventList[i];
            }
        }
        return null;
    }

    // 储存操作，这里都是网络序列化之后的东西
    public void StoreAction(GameControllerHelper.PlayerActionType eType, int iCardType, ST_Vector3Int_PB vLocation, int uid)
    {
        // Integer division groups frames into key frames: with a step of 5, frames 10 to 14 all
        // map to key frame 2, so their actions share one event.
        long lKeyFrame = BattleManager.Instance.Frame / BattleManager.Instance.KeyFrameStep;
        ST_KeyFrameEvent_PB pkEvent = ContainKeyFrame(lKeyFrame);
        if (null == pkEvent)
        {
            pkEvent = new ST_KeyFrameEvent_PB();
            pkEvent.FrameID = lKeyFrame;
            mb_vKeyFrameEventList.Add(pkEvent);
        }

        ST_KeyFrameAction_PB vAction = new ST_KeyFrameAction_PB();
        // The card level comes from the deck of the player that BlueSideUID(uid) finds. If the
        // card type is not in that deck, CardLevel keeps its default.
        ST_BattelePlayerEntry_PB vBattelePlayer = BattleManager.Instance.FindBattlePlayer(GameControllerHelper.BlueSideUID(uid));
        for (int i = 0; i < vBattelePlayer.CardList.Count; ++i)
        {
            if (vBattelePlayer.CardList[i].CardType == iCardType)
            {
                // If a card type appears more than once, the last match's level is used.
                vAction.CardLevel = vBattelePlayer.CardList[i].CardLevel;
            }
        }
        vAction.CardType = iCardType;
        vAction.OpType = (int)eType;
        vAction.Position = vLocation;
        vAction.UID = uid;

        pkEvent.ActionList.Add(vAction);
    }

    // 训练的时候自己跑出来的包
    public void GenerateTrainingFrame()
    {
        // mb_lTrainStart is the gate; long.MaxValue from PauseGenerate stops AI plays entirely.
        if (BattleManager.Instance.Frame >= mb_lTrainStart)
        {
            ST_BattelePlayerEntry_PB vEnemy = BattleManager.Instance.FindEnemyPlayer();
            // The index comes from RandomInt(0, 4). A played card moves to the end of the list, so
            // the cards in the front slots change as the deck rotates.
            int iCardIndex = ToolKitBaseHelper.RandomInt(0, 4);
            ST_CardAssetEntry_PB pkCardAsset = vEnemy.CardList[iCardIndex];
            int iCardType = pkCardAsset.CardType;

            // 检查可不可以放
            ConfigCardType.DataEntry vCardData = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(iCardType);
            // Unaffordable picks do nothing this key frame; nothing is retried until the next key
            // frame.
            if (mb_vProcessBarHelper.LeftFood >= vCardData.mb_iCost)
            {
                Fix64 fSize = Fix64.Create(vCardData.mb_iDeploySize,100);

                ST_Vector3Int_PB vRandomPoint = new ST_Vector3Int_PB();
                bool bFind = false;
                // Cards of type 3 are placed at the position of an NPC found by FindBuildingPoint.
                // All other cards need a collision-free spot near the red attack point.
                if (vCardData.mb_iType == 3)
                {
                    bFind = FindBuildingPoint(ref vRandomPoint);
                }
                else
                {
                    bFind = FindTrainingPoint(fSize, ref vRandomPoint);
                }

                if (bFind)
                {
                    // The enemy's play is recorded like any other action, so it reaches the battle
                    // through the same key-frame path. The cost is deducted only when a spot was
                    // found.
                    StoreAction(GameControllerHelper.PlayerActionType.PAT_CARD, iCardType, vRandomPoint, vEnemy.UID);
                    mb_vProcessBarHelper.CostLeft(vCardData.mb_iCost);

                    // 放到最后
                    vEnemy.CardList.Remove(pkCardAsset);
                    vEnemy.CardList.Add(pkCardAsset);
                }
            }
        }
    }

    // 停止放怪
    public void PauseGenerate(bool bPause)
    {
        if (bPause)
        {
            // Frame can never reach long.MaxValue, so pausing stops generation. Resuming sets the
            // gate to the current frame, so plays restart at once.
            mb_lTrainStart = long.MaxValue;
        }
        else
        {
            mb_lTrainStart = BattleManager.Instance.Frame;
        }
    }

    // 找出生兵点
    private bool FindTrainingPoint(Fix64 fSize, ref ST_Vector3Int_PB vPoint)
    {
        bool bSuccess = true;
        UnityEngine.Vector3 randomPoint = UnityEngine.Vector3.zero;
        int iIndex = 0;
        // Tries up to mb_lLocationLoop random offsets around mb_vRedAttackPoint1. It keeps the
        // first point where CheckBuildingCollision returns false and converts it to grid
        // coordinates. After that many failures it reports failure and no card is played.
        while (iIndex++ < mb_lLocationLoop)
        {
            randomPoint = WorldManager.Instance.mb_vRedAttackPoint1;
            int iX = ToolKitBaseHelper.LocalRandom(-4, 5);
            int iZ = ToolKitBaseHelper.LocalRandom(1, 5);
            randomPoint.x += iX;
            randomPoint.z += iZ;

            bSuccess = NPCManager.Instance.CheckBuildingCollision(randomPoint, fSize);
            if (!bSuccess)
            {
                vPoint = ToolKitBaseHelper.ConvertCoordinateFromVector3(new Vector3d(randomPoint));
                return true;
            }
        }
        return false;
    }

    // 找出随机的建筑物点
    private bool FindBuildingPoint(ref ST_Vector3Int_PB vPoint)
    {
        // Picks one of three character types at random and targets that NPC on BattleManager's
        // LogicSide. If the chosen NPC is not found, it returns false without trying the other
        // two.
        int iRand = ToolKitBaseHelper.RandomInt(0, 3);
        ActiveObjectNPC vTargetActive = null;
        switch (iRand)
        {
            case 0:
                vTargetActive = NPCManager.Instance.FindByCharType(10003, BattleManager.Instance.LogicSide);
                break;
            case 1:
                vTargetActive = NPCManager.Instance.FindByCharType(10004, BattleManager.Instance.LogicSide);
                break;
            case 2:
                vTargetActive = NPCManager.Instance.FindByCharType(10005, BattleManager.Instance.LogicSide);
                break;
        }
        if (null != vTargetActive)
        {
            vPoint = ToolKitBaseHelper.ConvertCoordinateFromVector3(vTargetActive.Position);
            return true;
        }
        return false;
    }

    // 轮询手动操作的操作记录,返回操作事件
    public void Update(Fix64 fCurrentTime)
    {
        // Runs only in training or tutorial battles; other play types never use this path.
        if (BattleManager.Instance.Training || BattleManager.Instance.Tutorial)
        {
            bool iIsKeyFrame = BattleManager.Instance.CheckKeyFrame();
            // 如果是关键帧，考虑随机生成单位
            if (iIsKeyFrame)
            {
                // The resource bar and the AI advance only on key frames, so their pace is tied to
                // KeyFrameStep.
                mb_vProcessBarHelper.UpdateLogic(fCurrentTime);
                GenerateTrainingFrame();

                // 取出不需要等待上报的
                long lFrameID = BattleManager.Instance.Frame / BattleManager.Instance.KeyFrameStep;

                List<ST_KeyFrameEvent_PB> vNeedRemove = new List<ST_KeyFrameEvent_PB>();
                for (int i = 0; i < mb_vKeyFrameEventList.Count; ++i)
                {
                    ST_KeyFrameEvent_PB pkEvent = mb_vKeyFrameEventList[i];
                    // Events from earlier key frames are complete. Each is restamped with the
                    // current key-frame ID before it is handed on, so actions stored at key frame
                    // 3 are sent with FrameID 4 on the first key frame whose ID is 4.
                    if (lFrameID > pkEvent.FrameID)
                    {
                        pkEvent.FrameID = lFrameID;
                        KeyFrameEventManager.Instance.InputKeyFrame(pkEvent);
                        vNeedRemove.Add(pkEvent);
                    }
                }

                for (int i = 0; i < vNeedRemove.Count; ++i)
                {
                    mb_vKeyFrameEventList.Remove(vNeedRemove[i]);
                }
            }
        }
    }

    // 开始单机战斗
    private void StartTraining(BattleManager.BattlePlayType ePlayType, ConfigTrainingList.DataEntry vTraining, ST_BattelePlayerEntry_PB vMyInfo, ST_BattelePlayerEntry_PB vEnemyInfo)
    {
        // Both managers are reset before any battle field below is set. The scene change comes
        // last, after side, mask, attack points and arena are set.
        Reuse();
        BattleManager.Instance.Reuse();
        BattleManager.Instance.PlayType = ePlayType;
        BattleManager.Instance.KeyFrameStep = GameControllerHelper.DEFAULT_BATTLE_FRAME_STEP;
        BattleManager.Instance.BeginBattleTime = ToolKitBaseTimeManager.Instance.GetCurrentMs();
        BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_WAIT;

        List<ST_BattelePlayerEntry_PB> vBattlePlayer = new List<ST_BattelePlayerEntry_PB>();
        vBattlePlayer.Add(vMyInfo);
        vBattlePlayer.Add(vEnemyInfo);
        BattleManager.Instance.PlayerList = vBattlePlayer;

        foreach (ST_BattelePlayerEntry_PB vPlayer in vBattlePlayer)
        {
            // Only the entry whose UID matches the local player sets the side, the honor and gold
            // values, and the card bar.
            if( vPlayer.UID == (int)ControlCenter.Instance.mb_vPlayer.UID)
            {
                BattleManager.Instance.LogicSide  = vPlayer.LogicSide;
                BattleManager.Instance.WinHonor   = vPlayer.WinHonor;
                BattleManager.Instance.LoseHonor  = vPlayer.LoseHonor;
                BattleManager.Instance.WinGold    = vPlayer.CanGetBattleGold;

                List<int> vCardList = new List<int>();
                for ( int i = 0; i < vPlayer.CardList.Count; i++)
                {
                    vCardList.Add(vPlayer.CardList[i].CardType);
                }

                GUIBattleManager.Instance.BattleBottom.InitBattleCard(vCardList);
                break;
            }
        }

        // Reads LogicSide, so it must follow the loop above that sets it.
        BattleManager.Instance.BattleMask = GameControllerHelper.GetDefaultBattleAreaMask(BattleManager.Instance.LogicBlueSide());
        BattleManager.Instance.InitAttackPointList();
        BattleManager.Instance.ArenaLevel = vTraining.mb_iArenaResID;

        ConfigArenaList.DataEntry pkArenaEntry = ToolKitBaseDBManager.Instance.ConfigInfoArenaList.GetEntryPtr(vTraining.mb_iArenaResID);
        WorldManager.Instance.ChangeScene(pkArenaEntry.mb_iSceneResID);
    }

    // 开始训练和训练场景
    public void StartTrainingFight()
    {
        // 随机one
        uint iPlayerLevel = ControlCenter.Instance.mb_vPlayer.Level;
        // Training battles use rows of type 1 matched to the player's level, and one matching row
        // is chosen at random.
        List<ConfigTrainingList.DataEntry> vList = ConfigHelper.FindTrainingListByTypeAndLevel(1, iPlayerLevel);
        int iIndex = ToolKitBaseHelper.LocalRandom(0, vList.Count);
        ConfigTrainingList.DataEntry vTraining = vList[iIndex];
        
        ST_BattelePlayerEntry_PB vMyInfo = InitLocalPlayer();
        ST_BattelePlayerEntry_PB vEnemyInfo = InitEnemyPlayer(vTraining);
        
        // 开始战斗
        StartTraining(BattleManager.BattlePlayType.BPT_TRAIN, vTraining, vMyInfo, vEnemyInfo);
    }

    // 开始教学
    public void StartTrainingTutorial(int iTutorialProgress)
    {
        // 播放教学提示
        List<ConfigTrainingList.DataEntry> vList = ConfigHelper.FindTrainingListByTypeAndLevel(0, (uint)iTutorialProgress);
        // Tutorial rows use type 0 and are matched by progress; the first match is used.
        ConfigTrainingList.DataEntry vTraining = vList[0];
        ST_BattelePlayerEntry_PB vEnemyInfo = InitEnemyPlayer(vTraining);
        ST_BattelePlayerEntry_PB vMyInfo;

        BattleManager.BattlePlayType ePlayType = BattleManager.BattlePlayType.BPT_TRAIN;
        // Progress below MAX_TRAINING_TUTORIAL registers the tutorial, sets the play type to
        // BPT_TUTOR and uses the fixed tutorial deck. Higher progress runs as plain training with
        // the player's own battle deck, though the enemy still comes from the type 0 row.
        if (iTutorialProgress < AssetHelper.MAX_TRAINING_TUTORIAL)
        {
            TutorialManager.Instance.RegisterTutorial(iTutorialProgress);
            // 这里假装还在教学中
            ePlayType = BattleManager.BattlePlayType.BPT_TUTOR; 
            vMyInfo = InitTutorialPlayer();
        }
        else
        {
            vMyInfo = InitLocalPlayer();
        }

        // 开始战斗
        StartTraining(ePlayType, vTraining, vMyInfo, vEnemyInfo);
        // Set only after StartTraining has reset BattleManager.
        BattleManager.Instance.WinChest = vTraining.mb_iChestType;
    }

    // 设定土豪的属性
    ST_BattelePlayerEntry_PB InitTutorialPlayer()
    {
        ST_BattelePlayerEntry_PB vMyInfo = new ST_BattelePlayerEntry_PB();
        PlayerAsset vPlayer = ControlCenter.Instance.mb_vPlayer;
        InitPlayerInfo(vMyInfo, vPlayer);

        // 初始化卡牌
        List<ST_CardAssetEntry_PB> vCardList = new List<ST_CardAssetEntry_PB>();
        for (int i = 0; i < mb_vTutorialCard.Length; i++)
        {
            ST_CardAssetEntry_PB vCardEntry = new ST_CardAssetEntry_PB();
            vCardEntry.CardType = mb_vTutorialCard[i];
            vCardEntry.CardLevel = (int)vPlayer.Level;
            vCardList.Add(vCardEntry);
        }
        vMyInfo.CardList.AddRange(vCardList); 
        return vMyInfo;
    }

    // 设定本地玩家的属性
    ST_BattelePlayerEntry_PB InitLocalPlayer()
    {
        ST_BattelePlayerEntry_PB vMyInfo = new ST_BattelePlayerEntry_PB();
        PlayerAsset vPlayer = ControlCenter.Instance.mb_vPlayer;
        InitPlayerInfo(vMyInfo, vPlayer);

        vMyInfo.CardList.AddRange(vPlayer.mb_vCardAsset.GetBattleCardList());
        return vMyInfo;
    }

    // 初始化DataEntry
    void InitPlayerInfo(ST_BattelePlayerEntry_PB vMyInfo, PlayerAsset vPlayer)
    {
        // Shared by both local-player builders: LogicSide is 0, and gold and honor rewards start
        // at zero.
        vMyInfo.AllianceID = vPlayer.mb_vAllianceAsset.mb_iAllianceID;
        vMyInfo.AllianceName = vPlayer.mb_vAllianceAsset.mb_vAllianceName;
        vMyInfo.CanGetBattleGold = 0;
        vMyInfo.CurHonorCount = ControlCenter.Instance.mb_vPlayer.mb_vBattleAsset.mb_iCurHonorCount;
        vMyInfo.LogicSide = 0;
        vMyInfo.LoseHonor = 0;
        vMyInfo.PlayerLevel = (int)vPlayer.Level;
        vMyInfo.PlayerName = vPlayer.CharName;
        vMyInfo.UID = (int)vPlayer.UID;
        vMyInfo.WinHonor = 0;
    }

    // 设定敌军的属性
    ST_BattelePlayerEntry_PB InitEnemyPlayer(ConfigTrainingList.DataEntry vTraining)
    {
        ST_BattelePlayerEntry_PB vEnemyInfo = new ST_BattelePlayerEntry_PB();
        vEnemyInfo.AllianceID = 0;
        vEnemyInfo.AllianceName = string.Empty;
        vEnemyInfo.CanGetBattleGold = 0;

        // 初始化卡牌
        List<ST_CardAssetEntry_PB> vCardList = new List<ST_CardAssetEntry_PB>();
        // Parallel lists: the i-th card type pairs with the i-th level, so mb_vCardLevel needs at
        // least as many entries as mb_vOpenCard.
        List<int> viCardType = ToolKitBaseHelper.ParseIntList(vTraining.mb_vOpenCard);
        List<int> viCardLevel = ToolKitBaseHelper.ParseIntList(vTraining.mb_vCardLevel);
        for (int i = 0; i < viCardType.Count; i++)
        {
            ST_CardAssetEntry_PB vCardEntry = new ST_CardAssetEntry_PB();
            vCardEntry.CardType = viCardType[i];
            vCardEntry.CardLevel = viCardLevel[i];
            vCardList.Add(vCardEntry);
        }
        vEnemyInfo.CardList.AddRange(vCardList); 

        vEnemyInfo.CurHonorCount = 0;
        vEnemyInfo.LogicSide = 1;
        vEnemyInfo.LoseHonor = 0;

        // Rows of type 0 always give level 1; other rows use mb_iLevel, with 0 treated as 1.
        if(vTraining.mb_iType == 0)
        {
            vEnemyInfo.PlayerLevel = 1;
        }
        else
        {
            vEnemyInfo.PlayerLevel = (vTraining.mb_iLevel == 0) ? 1 : vTraining.mb_iLevel;
        }
        
        vEnemyInfo.PlayerName = LangLocalize.Get(vTraining.mb_vName);
        // The local UID plus one keeps the enemy's UID distinct from the local player's.
        vEnemyInfo.UID = (int)ControlCenter.Instance.mb_vPlayer.UID + 1;
        vEnemyInfo.WinHonor = 0;
        return vEnemyInfo;
    }
};
