/*
 * Runs the clock and rules for one match. A single instance, created lazily, holds the frame
 * counter, stage, crowns, rewards, lane masks and a list of placement anchors, and Reuse must run
 * before each battle to reset them and derive KeyFrameStep. Each rendered frame, UpdateLogic picks
 * UpdateNormal for networked play or UpdateLocal for replay, training and tutorial; both turn real
 * time into whole fixed logic steps and call UpdateFight, which advances the stage, applies
 * key-frame events, steps the world managers and then the GUI. Battle time is the frame count
 * times Time.fixedDeltaTime, so stage timers follow logic steps, not wall clock. Tower-loss
 * callbacks widen the walkable mask, add anchors and refresh the score, and FindValidPoint uses
 * the anchors to move a rejected placement.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Protocol;

public class BattleManager
{
    
    /// <summary>
    /// Set through PlayType: REPLAY, TRAIN and TUTOR run on local time in UpdateLocal, NORMAL runs
    /// in the server-paced UpdateNormal, and TUTOR also moves the normal-stage limit to
    /// int.MaxValue.
    /// </summary>
    public enum BattlePlayType
    {
        BPT_NORMAL = 0,
        BPT_REPLAY,
        BPT_TRAIN,
        BPT_TUTOR,
    };

    /// <summary>
    /// Read only when the play type is NORMAL, where it picks which analytics event
    /// ComputeBattleResult sends.
    /// </summary>
    public enum BattleResultMode
    {
        BRM_NORMAL = 0,
        BRM_FUN,
        BRM_TOURNAMENT,
        BRM_CLANFRIENDLY,
    };


    /// <summary>
    /// UpdateStage moves NORMAL to FAST by time, FAST to END or FINAL by the crowns, and FINAL to
    /// END; CLEAN_UP is entered only through BattleCleanByKingTowerDown and UpdateStage never
    /// leaves it.
    /// </summary>
    public enum BattleStageType
    {
        BST_WAIT = 0,			// Show loading.
        BST_NORMAL,             // First (2) mins.
        BST_FAST,               // Next (1) min.
        BST_FINAL,              // Sudden death mode (1 min)
        BST_CLEAN_UP,           // Player 1 destroy the enemy's King Tower, and then normal soldier go to destroy the enemy tower.
        BST_END,				// Show result .
        /// <summary>
        /// As an alias it shares value 0 with BST_WAIT, so no comparison or switch on Stage can
        /// tell the two apart.
        /// </summary>
        BST_READY = BST_WAIT,   // Battle data set (begin message, replay, training): the wait state starts the fight once loaded.
    };

    public enum BattleResultType
    {
        BRT_WIN = 0,
        BRT_LOSE,
        BRT_DARW,
    };

    /// <summary>
    /// Created on the first read of Instance and only replaced there; Reuse resets its state
    /// between battles.
    /// </summary>
    private static BattleManager instance = null;
    /// <summary>
    /// Reuse sets this to the number of logic frames in one second of fixed-step time, e.g. 50 when
    /// Time.fixedDeltaTime is 0.02. It is a divisor in CheckKeyFrame, so it must be non-zero before
    /// any update.
    /// </summary>
    public int mb_iKeyFrameStep = 0;                      // 关键帧间隔（保存帧）

    /// <summary>
    /// Only UpdateLogicFrame increments this; BattleTimePassed turns it into seconds.
    /// </summary>
    private long mb_lFrame = 0;                           // battle offset frame
    private int mb_iLogicSide = (int)GameControllerHelper.INVALID_SIDE;    // local player battle side.
    private BattleStageType mb_eStage = BattleStageType.BST_NORMAL;
    private int mb_iMineCrown = 0;                        // Mine score
    private int mb_iEnemyCrown = 0;                       // Other player score
    private BattleResultType mb_eBattleResult = BattleResultType.BRT_DARW;    // 0 win, 1 lost, 2 draw.
    
    private int mb_iWinHonor = 0;                         // Win get how many honor.
    private int mb_iLoseHonor = 0;                        // Lose case how many honor.
    private int mb_iWinGold = 0;                          // win get how many gold.
    private int mb_iWinChest = 0;                         // win get how many chest

    /// <summary>
    /// Real time already credited to logic by UpdateNormal, in seconds; it is compared with the
    /// wall-clock milliseconds since RealBeginBattleTime to find time lost to stalls.
    /// </summary>
    private Fix64 mb_fLogicAccTime = Fix64.Zero;          // battle genuine elapsed time
    /// <summary>
    /// Backlog not yet turned into steps; each logic step removes one MAX_APP_UPDATE_INTERVAL,
    /// times mb_fBattleScale in local play.
    /// </summary>
    private Fix64 mb_fAccumilatedTime = Fix64.Zero;       // Accumilated Time between last logic frame time point and current time.
    /// <summary>
    /// These flags make each tip fire once; the ending and countdown flags are cleared when FAST
    /// hands over to FINAL so they can fire again there.
    /// </summary>
    private bool mb_bShowFastMidTips = false;             // 1分钟快速倒计时提示，到30秒。
    private bool mb_bShowBattleEndingTips = false;        // 1分钟快速倒计时提示，到12秒。
    private bool mb_bDownCount = false;                   // 是否显示倒计时，剩余10秒。 
    private BattlePlayType mb_ePlayType = BattlePlayType.BPT_NORMAL; // Battle play type (normal, replay, train)
    private BattleResultMode mb_eResultMode = BattleResultMode.BRM_NORMAL; // 竞技场战斗记录需回传服务器，两种竞技场都需上传记录.
    private int mb_iArenaLevel = 0;                       // 战斗属于那个级别的竞技场.
    /// <summary>
    /// Must be assigned before FindBattlePlayer or FindEnemyPlayer runs; Reuse leaves it untouched.
    /// </summary>
    private List<ST_BattelePlayerEntry_PB> mb_vPlayerList = null;
    
    private string mb_vCurrentGFXName;                    // Current GFXName.
    private int mb_iCurrentGFXID;
    private int mb_iBattleAreaMask;

    /// <summary>
    /// The next UpdateNormal call consumes this, clearing it and running that call's catch-up
    /// without the per-call step cap.
    /// </summary>
    private bool mb_bNeedReoverBattleOffline = false;     // 断线重连
    private bool mb_bReportBattleBeginInfo = false;       // 是否已经上传ReqBeginBattle_PB给logserver
    private long mb_ulBeginBattleTime =  0;               // 上传ReqBeginBattle_PB给logserver的标移.
    /// <summary>
    /// Wall-clock milliseconds when UpdateNormal sent the begin request; real elapsed time is
    /// measured from here.
    /// </summary>
    private long mb_ulRealBeginBattleTime = 0;

    private long mb_ulAccTime = 0;

    /// <summary>
    /// Slows local play: UpdateLocal needs MAX_APP_UPDATE_INTERVAL times this much real time per
    /// step, so 2 runs at half speed and Zero pauses.
    /// </summary>
    private Fix64 mb_fBattleScale = Fix64.One;

    static readonly int DefaultNormalTime = 120;
    /// <summary>
    /// Not readonly because the PlayType setter swaps it between DefaultNormalTime and
    /// int.MaxValue; Reuse does not touch it.
    /// </summary>
    int NormalTime = DefaultNormalTime;        // Normal State Interval (Seconds)
    readonly int FastMidTime = 30;        // Fast State Mid-Point (Seconds)
    readonly int FastTime = 60;           // Fast State Interval (Seconds)
    readonly int FinalTime = 60;          // Final State Interval (Seconds)
    readonly int BattleEndingTime = 48;   // Tips: battle going to end in 12 seconds.
    readonly int DownCountTime = 50;      // Countdow for 10 seconds.

    readonly Fix64 ProcessBarPlusTimeNormal = (Fix64)2.8f;  // 2.8 seconds
    readonly Fix64 ProcessBarPlusTimeFast = (Fix64)1.4f;    // 1.4 seconds
    /// <summary>
    /// Caps the steps one update call may run when not recovering, so a long frame spreads its
    /// backlog over later calls.
    /// </summary>
    readonly int MaxUpdateStep = 4;

    public readonly int FULLCROWN = 3;                    // Max Crown Num

    /// <summary>
    /// Anchors for FindValidPoint; the bool is true for points from AddBuildingPoint, which makes
    /// TryValidPoint push half the object size past the anchor. Reuse clears the list, and
    /// InitAttackPointList and AddEnemyPoint append to it.
    /// </summary>
    private List<KeyValuePair<Vector3, bool>> mb_vAttackPointList = new List<KeyValuePair<Vector3, bool>>();

    public BattleManager()
    {
    }

    public static BattleManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BattleManager();
            }
            return instance;
        }
    }

    public long Frame
    {
    	get
    	{
    		return mb_lFrame;
    	}
    	set
    	{
    		mb_lFrame = value;
    	}
    }

    public int KeyFrameStep
    {
    	get
    	{
    		return mb_iKeyFrameStep;
    	}
    	set
    	{
    		mb_iKeyFrameStep = value;
    	}
    }

    public int LogicSide
    {
        get
        {
            return mb_iLogicSide;
        }
        set
        {
            mb_iLogicSide = value;
        }
    }

    public BattleStageType Stage
    {
        get
        {
            return mb_eStage;
        }
        set
        {
            mb_eStage = value;
        }
    }

    /// <summary>
    /// Any side other than BLUE, including the INVALID_SIDE left by Reuse, counts as red here, so
    /// BLUE is reported as the enemy.
    /// </summary>
    public int EnemyLogicSide
    {
        get
        {
            if (LogicBlueSide())
            {
                return (int)GameControllerHelper.RED_SIDE;
            }
            else
            {
                return (int)GameControllerHelper.BLUE_SIDE;
            }
        }
    }

    public List<ST_BattelePlayerEntry_PB> PlayerList
    {
        get
        {
            return mb_vPlayerList;
        }
        set
        {
            mb_vPlayerList = value;
        }
    }

    public BattleResultType BattleResult
    {
        get
        {
            return mb_eBattleResult;
        }
        set
        {
            mb_eBattleResult = value;
        }
    }

    /// <summary>
    /// Clamped from above only: assigning 4 stores 3, while values below zero are kept.
    /// </summary>
    public int MineCrown
    {
        get
        {
            return mb_iMineCrown;
        }
        set
        {
            mb_iMineCrown = value;
            if (mb_iMineCrown > FULLCROWN)
            {
                mb_iMineCrown = FULLCROWN;
            }
        }
    }

    public int EnemyCrown
    {
        get
        {
            return mb_iEnemyCrown;
        }
        set
        {
            mb_iEnemyCrown = value;
            if (mb_iEnemyCrown > FULLCROWN)
            {
                mb_iEnemyCrown = FULLCROWN;
            }
        }
    }

    public int WinHonor
    {
        get
        {
            return mb_iWinHonor;
        }
        set
        {
            mb_iWinHonor = value;
        }
    }

    public int WinGold
    {
        get
        {
            return mb_iWinGold;
        }
        set
        {
            mb_iWinGold = value;
        }
    }

    public int LoseHonor
    {
        get
        {
            return mb_iLoseHonor;
        }
        set
        {
            mb_iLoseHonor = value;
        }
    }

    public int WinChest
    {
        get
        {
            return mb_iWinChest;
        }
        set
        {
            mb_iWinChest = value;
        }
    }

    public string CurrentGFXName
    {
        get
        {
            return mb_vCurrentGFXName;
        }
        set
        {
            mb_vCurrentGFXName = value;
        }
    }

    public int CurrentGFXID
    {
        get
        {
            return mb_iCurrentGFXID;
        }
        set
        {
            mb_iCurrentGFXID = value;
        }
    }

    public int BattleMask
    {
        get
        {
            return mb_iBattleAreaMask;
        }
        set
        {
            mb_iBattleAreaMask = value;
        }
    }

    public bool NeedReoverBattleOffline
    {
        get
        {
            return mb_bNeedReoverBattleOffline;
        }
        set
        {
            mb_bNeedReoverBattleOffline = value;
        }
    }


    public long BeginBattleTime
    {
        get
        {
            return mb_ulBeginBattleTime;
        }
        set
        {
            mb_ulBeginBattleTime = value;
        }
    }

    public long RealBeginBattleTime
    {
        get
        {
            return mb_ulRealBeginBattleTime;
        }
        set
        {
            mb_ulRealBeginBattleTime = value;
        }
    }

    /// <summary>
    /// TUTOR moves the NORMAL-to-FAST threshold to int.MaxValue seconds so a tutorial stays in
    /// NORMAL by time; any other value restores 120. Reuse writes mb_ePlayType directly, so
    /// NormalTime keeps what this setter last chose.
    /// </summary>
    public BattlePlayType PlayType
    {
        get
        {
            return mb_ePlayType;
        }
        set
        {
            if (value == BattlePlayType.BPT_TUTOR)
            {
                NormalTime = int.MaxValue;
            }
            else
            {
                NormalTime = DefaultNormalTime;
            }
            mb_ePlayType = value;
        }
    }

    public bool Replay
    {
        get
        {
            return mb_ePlayType == BattlePlayType.BPT_REPLAY;
        }
    }

    public bool Training
    {
        get
        {
            return mb_ePlayType == BattlePlayType.BPT_TRAIN;
        }
    }

    public bool Tutorial
    {
        get
        {
            return mb_ePlayType == BattlePlayType.BPT_TUTOR;
        }
    }

    public Fix64 BattleScale
    {
        get
        {
            return mb_fBattleScale;
        }
        set
        {
            mb_fBattleScale = value;
        }
    }

    public int ArenaLevel
    {
        get
        {
            return mb_iArenaLevel;
        }
        set
        {
            mb_iArenaLevel = value;
        }
    }

    public BattleResultMode ResultMode
    {
        get
        {
            return mb_eResultMode;
        }
        set
        {
            mb_eResultMode = value;
        }
    }

    /// <summary>
    /// Returns every per-battle value to its start state. Stage is parked at BST_END, so
    /// UpdateStage and UpdateFrame do nothing until a real stage is set, and the cleared
    /// begin-report flag makes the next UpdateNormal send a fresh begin request. LogicSide becomes
    /// INVALID_SIDE, so side-dependent calls treat the local side as red until it is assigned.
    /// </summary>
    public void Reuse()
    {
        Frame = 0;
        // 1 / fixedDeltaTime is computed in Fix64 and truncated, e.g. 0.02 gives 50 frames per key
        // frame.
        KeyFrameStep = (int)((Fix64)1 / ((Fix64)Time.fixedDeltaTime));

        LogicSide = (int)GameControllerHelper.INVALID_SIDE;
        Stage = BattleStageType.BST_END;

        BattleResult = BattleResultType.BRT_DARW;
        MineCrown = 0;
        EnemyCrown = 0;

        mb_iWinHonor = 0;
        mb_iLoseHonor = 0;
        mb_iWinGold = 0;
        mb_iWinChest = 0;

        CurrentGFXName = GameControllerHelper.BATTLE_AREA_FULL;
        CurrentGFXID = GameControllerHelper.INVALID_GFX_ID;

        NeedReoverBattleOffline = false;
        mb_bReportBattleBeginInfo = false;
        mb_ulRealBeginBattleTime = 0;
        mb_vAttackPointList.Clear();
        
        mb_fAccumilatedTime = Fix64.Zero;
        mb_ulAccTime = 0;
        mb_fLogicAccTime = Fix64.Zero;
        mb_bShowFastMidTips = false;
        mb_bShowBattleEndingTips = false;
        mb_bDownCount = false;
        mb_ePlayType = BattlePlayType.BPT_NORMAL;
        mb_eResultMode = BattleResultMode.BRM_NORMAL;
        mb_fBattleScale = Fix64.One;

        KeyFrameEventManager.Instance.Reuse();
    }

    /// <summary>
    /// Both paths add Time.deltaTime, so this belongs once per rendered frame; a second call in the
    /// same frame would count that time twice.
    /// </summary>
    public void UpdateLogic()
    {
        if (Replay || Training || Tutorial)
        {
            UpdateLocal();
        }
        else
        {
            UpdateNormal();
        }
    }

    public void UpdateNormal()
    {
        bool bNeedRecover = false;
        // A pending reconnection marks the begin report as sent, so no second request goes out and
        // RealBeginBattleTime must already hold the battle's start; recovery also lifts the step
        // cap for this call.
        if (NeedReoverBattleOffline)
        {
            mb_bReportBattleBeginInfo = true;
            NeedReoverBattleOffline = false;
            bNeedRecover = true;
        }

        // On a battle's first call, the start is reported and that instant becomes zero for real
        // elapsed time; this call adds no deltaTime to mb_fLogicAccTime.
        if (!mb_bReportBattleBeginInfo)
        {
            ToolKitNWHelper.Instance.RequestBeginBattle(ToolKitBaseTimeManager.Instance.GetCurrentMs());
            RealBeginBattleTime = ToolKitBaseTimeManager.Instance.GetCurrentMs();
            mb_bReportBattleBeginInfo = true;
            mb_ulAccTime = 0;
        }
        else
        {
            mb_fLogicAccTime = mb_fLogicAccTime + (Fix64)Time.deltaTime;
        }

        mb_ulAccTime = ToolKitBaseTimeManager.Instance.GetCurrentMs() - RealBeginBattleTime;

        mb_fAccumilatedTime = mb_fAccumilatedTime + (Fix64)Time.deltaTime;

        // When wall clock runs ahead, e.g. 5200 ms real against 5.0 s credited, the 0.2 s gap is
        // added to both the credited time and the backlog so the loop runs extra steps; when logic
        // is ahead nothing is taken back.
        if (mb_ulAccTime > (long)(mb_fLogicAccTime * (Fix64)1000))
        {
            Fix64 fAdd = ((Fix64)mb_ulAccTime - mb_fLogicAccTime * (Fix64)1000) / (Fix64)1000;
            mb_fAccumilatedTime += fAdd;   // The unit is second.
            mb_fLogicAccTime += fAdd;
        }

        int iStep = 0;
        // Each pass runs one step; the loop also stops at a key frame whose previous key frame's
        // events are missing, keeping the backlog for later calls.
        while (mb_fAccumilatedTime > GameControllerHelper.MAX_APP_UPDATE_INTERVAL && !CheckKeyFrameDelay())
        {
            // The time manager advances first so UpdateFight reads this step's process time.
            ToolKitBaseTimeManager.Instance.UpdateLogic();
            Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();


            UpdateFight(fCurrentTime, bNeedRecover);

            mb_fAccumilatedTime = mb_fAccumilatedTime - GameControllerHelper.MAX_APP_UPDATE_INTERVAL;

            // 不需要追帧时，每个update最多走4次。
            if (!bNeedRecover)
            {
                iStep++;
                if (iStep >= MaxUpdateStep)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Local play has no server, so there is no begin report and no key-frame wait; real time
    /// becomes steps of MAX_APP_UPDATE_INTERVAL times mb_fBattleScale. With scale Zero the backlog
    /// does not grow, so a pause builds no steps to replay later. bNeedRecover is always false
    /// here, so the MaxUpdateStep cap always applies.
    /// </summary>
    public void UpdateLocal()
    {
        if (mb_fBattleScale != Fix64.Zero)
        {
            mb_fAccumilatedTime = mb_fAccumilatedTime + (Fix64)Time.deltaTime;
            bool bNeedRecover = false;
            int iStep = 0;
            // With an interval of 0.02 and scale 0.5, a step costs 0.01 s, so a 0.05 s frame runs
            // four steps, hits the cap and keeps 0.01 s; the strict comparison leaves exactly one
            // interval waiting.
            while (mb_fAccumilatedTime > GameControllerHelper.MAX_APP_UPDATE_INTERVAL * mb_fBattleScale)
            {
                ToolKitBaseTimeManager.Instance.UpdateLogic();
                Fix64 fCurrentTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();


                UpdateFight(fCurrentTime, bNeedRecover);

                mb_fAccumilatedTime = mb_fAccumilatedTime - GameControllerHelper.MAX_APP_UPDATE_INTERVAL * mb_fBattleScale;

                // 不需要追帧时，每个update最多走4次。
                if (!bNeedRecover)
                {
                    iStep++;
                    if (iStep >= MaxUpdateStep)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The stage updates first so UpdateFrame acts on this step's stage, and the GUI runs last on
    /// the finished state.
    /// </summary>
    void UpdateFight(Fix64 fCurrentTime, bool bNeedRecoverOfflineThisFrame)
    {
        // Battle Area Process
        UpdateStage();			
        UpdateFrame(fCurrentTime, bNeedRecoverOfflineThisFrame);
        GUIManager.Instance.UpdateLogic(fCurrentTime);
    }

    // 当前世界坐标是否在蓝侧.
    public bool LogicBlueSide()
    {
        return mb_iLogicSide == GameControllerHelper.BLUE_SIDE;
    }

    /// <summary>
    /// Returns null when the list holds no player on the side opposite LogicBlueSide.
    /// </summary>
    public ST_BattelePlayerEntry_PB FindEnemyPlayer()
    {
        if (LogicBlueSide())
        {
            return FindBattlePlayer(false);
        }
        else
        {
            return FindBattlePlayer(true);
        }
    }

    /// <summary>
    /// Returns the first entry whose UID GameControllerHelper places on the requested side, or
    /// null; a null list throws here.
    /// </summary>
    public ST_BattelePlayerEntry_PB FindBattlePlayer(bool bBlue)
    {
        for (int i = 0; i < mb_vPlayerList.Count; i++)
        {
            ST_BattelePlayerEntry_PB vEntry = mb_vPlayerList[i];
            if (GameControllerHelper.BlueSideUID(vEntry.UID) && bBlue)
            {
                return vEntry;
            }
            if (!GameControllerHelper.BlueSideUID(vEntry.UID) && !bBlue)
            {
                return vEntry;
            }
        }
        return null;
    }

    // Cost time from start timer (seconds).
    public int BattleTimePassed()
    {
        // Frame 6000 with fixedDeltaTime 0.02 gives 120; flooring counts a second only once it has
        // fully elapsed.
        return Mathf.FloorToInt(Time.fixedDeltaTime * Frame);
    }

    /// <summary>
    /// Counts down to the end of the current phase group: NORMAL and FAST share the 180-second
    /// target, FINAL, CLEAN_UP and END use 240, and any other stage uses NormalTime. In FAST at
    /// frame 5000 with fixedDeltaTime 0.02 this is 180 - 100 = 80.
    /// </summary>
    public int BattleTimeLeft()
    {
        int iTargetTime = NormalTime;
        switch (Stage)
        {
            case BattleStageType.BST_NORMAL:
            case BattleStageType.BST_FAST:
                {
                    iTargetTime = NormalTime + FastTime;
                }
                break;
            case BattleStageType.BST_FINAL:
            case BattleStageType.BST_CLEAN_UP:
            case BattleStageType.BST_END:
                {
                    iTargetTime = NormalTime + FastTime + FinalTime;
                }
                break;
        }  
        return iTargetTime - BattleTimePassed();
    }

    // The processing bar addition interval.
    public Fix64 BattleFoodAddInterval()
    {
        // 2.8 seconds in NORMAL and 1.4 in FAST, FINAL and CLEAN_UP; WAIT and END get
        // Fix64.MaxValue, the largest possible interval.
        switch (Stage)
        {
            case BattleStageType.BST_NORMAL:
                {
                    return ProcessBarPlusTimeNormal;
                }
            case BattleStageType.BST_FAST:
            case BattleStageType.BST_FINAL:
            case BattleStageType.BST_CLEAN_UP:
                {
                    return ProcessBarPlusTimeFast;
                }
        }
        return Fix64.MaxValue;
    }

    // End the battle.
    public void BattleCleanByKingTowerDown()
    {
        // In CLEAN_UP, UpdateStage ignores the timers and UpdateFrame skips key-frame events, but
        // the world managers keep stepping; BattleEnd reports true from here on.
        GUIManager.Instance.RegisterBattleResult();

        Stage = BattleManager.BattleStageType.BST_CLEAN_UP;

        if (Tutorial && GUITutorialManager.Instance.GUIVisible(GUITutorialManager.GUIType.ATTACK_AREA))
        {
            GUITutorialManager.Instance.AttackAreaTutorial.HideKing();
        }
    }

    // Enemy Battle Tower Dead.
    public void EnemyBattleTowerDown(int iDeadTowerType, Vector3 vPosition)
    {
        // Reads MineCrown without changing it, so the score and card-area choice show what the
        // caller assigned before. For QUEUE_LEFT_TOWER or QUEUE_RIGHT_TOWER, it ORs side-dependent
        // lane and bridge bits into BattleMask, picks a new card-area effect and adds the enemy's
        // defend point on that lane; other tower types only update the score and seal. The OR
        // never clears bits, so a repeated call changes no mask.
        if (iDeadTowerType == GameObjectType.QUEUE_LEFT_TOWER)
        {
            // Left Tower.
            if(LogicBlueSide())
            {
                BattleMask =  BattleMask | GameControllerHelper.RED_LEFT_WALKABLE_MASK | GameControllerHelper.BRIDGE_RIGHT_WALKABLE_MASK;
            }
            else
            {
                BattleMask =  BattleMask | GameControllerHelper.BLUE_LEFT_WALKABLE_MASK | GameControllerHelper.BRIDGE_LEFT_WALKABLE_MASK;
            }
            ChangeBattleCardAreaGFXName(iDeadTowerType);
            AddEnemyPoint(true);

            if (Tutorial && GUITutorialManager.Instance.GUIVisible(GUITutorialManager.GUIType.ATTACK_AREA))
            {
                GUITutorialManager.Instance.AttackAreaTutorial.HideQueueLeft();
            }
        }
        else if(iDeadTowerType == GameObjectType.QUEUE_RIGHT_TOWER)
        {
            // Right Tower.
            if(LogicBlueSide())
            {
                BattleMask =  BattleMask | GameControllerHelper.RED_RIGHT_WALKABLE_MASK | GameControllerHelper.BRIDGE_LEFT_WALKABLE_MASK;
            }
            else
            {
                BattleMask =  BattleMask | GameControllerHelper.BLUE_RIGHT_WALKABLE_MASK | GameControllerHelper.BRIDGE_RIGHT_WALKABLE_MASK;
            }
            ChangeBattleCardAreaGFXName(iDeadTowerType);
            AddEnemyPoint(false);

            if (Tutorial && GUITutorialManager.Instance.GUIVisible(GUITutorialManager.GUIType.ATTACK_AREA))
            {
                GUITutorialManager.Instance.AttackAreaTutorial.HideQueueRight();
            }
        }
        GUIBattleManager.Instance.SetBattleScore(MineCrown, true);
        GUIManager.Instance.RegisterBattleSeal(vPosition, true);
    }

    // Mine Battle Tower Dead.
    public void MineBattleTowerDown(int iDeadTowerType, Vector3 vPosition)
    {
        // Unlike the enemy case, this adds no anchor and leaves the card-area effect alone; it
        // only ORs the local side's queue-lane bit and shows EnemyCrown, which it reads without
        // changing.
        if (iDeadTowerType == GameObjectType.QUEUE_LEFT_TOWER)
        {
            // Left Tower.
            if(LogicBlueSide())
            {
                BattleMask = BattleMask | GameControllerHelper.BLUE_QUEUE_LEFT_WALKABLE_MASK;
            }
            else
            {
                BattleMask = BattleMask | GameControllerHelper.RED_QUEUE_LEFT_WALKABLE_MASK;
            }
        }
        else if(iDeadTowerType == GameObjectType.QUEUE_RIGHT_TOWER)
        {
            // Right Tower.
            if(LogicBlueSide())
            {
                BattleMask = BattleMask | GameControllerHelper.BLUE_QUEUE_RIGHT_WALKABLE_MASK;
            }
            else
            {
                BattleMask = BattleMask | GameControllerHelper.RED_QUEUE_RIGHT_WALKABLE_MASK;
            }
        }
        GUIBattleManager.Instance.SetBattleScore(EnemyCrown, false);
        GUIManager.Instance.RegisterBattleSeal(vPosition, false);
    }

    // Whether the logic must wait at this key frame because the last key frame's events have not arrived.
    // true - wait, false - go on
    public bool CheckKeyFrameDelay()
    {
        // Only key frames outside CLEAN_UP and END can wait. With KeyFrameStep 50, frame 150 is
        // key frame 3 and waits until events for key frame 2 are stored; key frames 0 and 1 are
        // exempt. When this returns true, UpdateNormal stops its loop, so the counter stays on
        // that key frame until the events arrive.
        if (CheckKeyFrame() && Stage != BattleStageType.BST_CLEAN_UP && Stage != BattleStageType.BST_END)
        {
            long iCurentKeyFrame = Frame / KeyFrameStep;
            if (((iCurentKeyFrame == 0) || (iCurentKeyFrame == 1)))
            {
                return false;
            }
            long iCheckKeyFrame = iCurentKeyFrame - 1; // Last key frame!
            bool bReturn = !KeyFrameEventManager.Instance.ContainKeyFrame(iCheckKeyFrame);
            return bReturn;
        }

        return false;
    }


    /// <summary>
    /// The current effect is always dropped first, so false just hides it and true replaces it;
    /// CurrentGFXID ends invalid when hidden or when no enemy king tower is found.
    /// </summary>
    public void RefreshBattleCardAreaGfx(bool bShow)
    {
        if (CurrentGFXID != GameControllerHelper.INVALID_GFX_ID)
        {
            ShadingGfxManager.Instance.UnRegisterActiveGfx(CurrentGFXID);
            CurrentGFXID = GameControllerHelper.INVALID_GFX_ID;
        }
        if (bShow)
        {
            CurrentGFXID = RefreshBattleGfx(CurrentGFXName, 0);
        }
    }

    /// <summary>
    /// Attaches the effect named by CurrentGFXName to the shading data of the enemy side's
    /// TOWER_KING and returns its id, or INVALID_GFX_ID when that tower is missing.
    /// </summary>
    public int RefreshBattleGfx(string vGFXName,float fDuration)
    {
        ActiveObjectBase vTarget = NPCManager.Instance.FindByCharType(GameObjectType.TOWER_KING, EnemyLogicSide);
        if (vTarget != null)
        {
            ShadingModel vShadingData = vTarget.mb_vShadingData;
            // fDuration <= 0 means gfx valid will be infinite.
            return vShadingData.AttachGfx(CurrentGFXName, string.Empty, ShadingGfx.AttachedGFXMode.AGM_TRANSLATE_ROTATE, fDuration, true, Vector3.zero, Quaternion.identity, 1.0f, 1.0f);
        }
        return GameControllerHelper.INVALID_GFX_ID;
    }

    /// <summary>
    /// Appends the local side's three attack points as non-building anchors without clearing the
    /// list, so a second call duplicates them; with LogicSide unset the red points are used.
    /// </summary>
    public void InitAttackPointList()
    {
        // blue side.
        if (LogicBlueSide())
        {
            mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vBlueAttackPoint1, false));
            mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vBlueAttackPoint2, false));
            mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vBlueAttackPoint3, false));       
        }
        else
        {
            mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vRedAttackPoint1, false));
            mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vRedAttackPoint2, false));
            mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vRedAttackPoint3, false));
        }
    }

    /// <summary>
    /// Adds the opposing side's defend point on the given lane, true meaning left, as a
    /// non-building anchor once that lane's tower has fallen.
    /// </summary>
    public void AddEnemyPoint(bool bLeft)
    {
        if (bLeft)
        {
            if (LogicBlueSide())
            {
                mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vRedDefendLeftPoint, false));
            }
            else
            {
                mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vBlueDefendLeftPoint, false));
            }
        }
        else
        {
            if (LogicBlueSide())
            {
                mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vRedDefendRightPoint, false));
            }
            else
            {
                mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(WorldManager.Instance.mb_vBlueDefendRightPoint, false));
            }
        }
    }

    /// <summary>
    /// The true flag makes TryValidPoint place a rejected position half the object size beyond this
    /// point.
    /// </summary>
    public void AddBuildingPoint(Vector3 vPoint)
    {
        mb_vAttackPointList.Add(new KeyValuePair<Vector3, bool>(vPoint, true));
    }

    /// <summary>
    /// Positions match by Unity's approximate Vector3 equality and the flag is not checked, so a
    /// non-building anchor at the same spot is removed too.
    /// </summary>
    public void RemoveBuildingPoint(Vector3 vPoint)
    {
        for (int i = 0 ; i < mb_vAttackPointList.Count ; i++)
        {
            KeyValuePair<Vector3, bool> vKeyValuePair = mb_vAttackPointList[i];
            if (vKeyValuePair.Key == vPoint)
            {
                mb_vAttackPointList.Remove(vKeyValuePair);
            }
        }
    }

    /// <summary>
    /// Tries two moves and writes each into vInvalidPoint. First only z is set to the anchor's z,
    /// pushed half fSize to the far side when bExpand: anchor z 5, point z 8 and size 2 give z 4.
    /// That point passes if reachable under iMask and free of building collision. Otherwise x is
    /// moved the same way, and the point passes only if reachable, free of collision and the mouse
    /// ray hits the click layers.
    /// </summary>
    private bool TryValidPoint(Vector3 vValidPoint, ref Vector3 vInvalidPoint, Fix64 fSize, bool bExpand, int iMask)
    {
        // Check Building Pos Type.
        float fExpandSize = 0;

        if (bExpand)
        {
            fExpandSize = (float)fSize * 0.5f;
        }

        if (vValidPoint.z < vInvalidPoint.z)
        {
            vInvalidPoint.z = vValidPoint.z - fExpandSize;
        }
        else
        {
            vInvalidPoint.z = vValidPoint.z + fExpandSize;
        }

        bool bTryValidPoint = GameControllerHelper.CheckPositionReach(vInvalidPoint, iMask);
        if (bTryValidPoint && !NPCManager.Instance.CheckBuildingCollision(vInvalidPoint, fSize))
        {
            return true;
        }

        if (vValidPoint.x < vInvalidPoint.x)
        {
            vInvalidPoint.x = vValidPoint.x - fExpandSize;
        }
        else
        {
            vInvalidPoint.x = vValidPoint.x + fExpandSize;
        }

        bTryValidPoint = GameControllerHelper.CheckPositionReach(vInvalidPoint, iMask);
        if (bTryValidPoint)
        {
            RaycastHit vHit;
            // This uses the current mouse position, so the second attempt also needs the pointer
            // over a clickable surface.
            int iMaskCustom = LayerMask.GetMask(GameControllerHelper.CLICK_LAYERS);
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out vHit, float.PositiveInfinity, iMaskCustom) && !NPCManager.Instance.CheckBuildingCollision(vInvalidPoint, fSize))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Works on a copy so failed anchors can be dropped without touching the stored list. Each pass
    /// takes the anchor nearest by Fix64 distance, the earliest on a tie since the comparison is
    /// strict, and tries it on a scratch point. Success writes the moved point back; failure
    /// removes that anchor and tries the next. vInvalidPoint changes only on success, and an empty
    /// list returns false at once.
    /// </summary>
    public bool FindValidPoint(ref Vector3 vInvalidPoint, Fix64 fSize, int iMask)
    {
        List<KeyValuePair<Vector3, bool>> vAttackPointList = new List<KeyValuePair<Vector3, bool>>();
        vAttackPointList.AddRange(mb_vAttackPointList);

        while (vAttackPointList.Count > 0)
        {
            Fix64 fValue = Fix64.MaxValue;
            KeyValuePair<Vector3, bool> vAttackPoint = vAttackPointList[0];
            for (int i = 0 ; i < vAttackPointList.Count ; i++)
            {
                KeyValuePair<Vector3, bool> vValidPointData = vAttackPointList[i];
                Vector3 vValidPoint = vValidPointData.Key;
                Fix64 fPointDistance = new Vector3d(vValidPoint).Distance(new Vector3d(vInvalidPoint));
                if (fPointDistance < fValue)
                {
                    fValue = fPointDistance;
                    vAttackPoint = vValidPointData;
                }
            }

            Vector3 vResultPoint = vInvalidPoint;
            bool bResult = TryValidPoint(vAttackPoint.Key, ref vResultPoint, fSize, vAttackPoint.Value, iMask);
            if (bResult)
            {
                vInvalidPoint = vResultPoint;
                return true;
            }

            vAttackPointList.Remove(vAttackPoint);
        }

        return false;
    }

	// Battle Area Process
    private void UpdateStage()
	{
        // With NormalTime 120, FAST begins at 120 s. FAST shows the 30-second, ending and
        // countdown tips at 150, 168 and 170 s, and at 180 s the crowns either end the battle or
        // start FINAL on a tie. FINAL shows the last two tips at 228 and 230 s, ends on any crown
        // difference, or ends as a draw at 240 s. CLEAN_UP and END stay put, and any stage not
        // listed, including WAIT, logs an error.
        if (Stage != BattleStageType.BST_END)
        {
            int iTimePassed = BattleTimePassed();
            switch (Stage)
            {
                case BattleStageType.BST_NORMAL:
                    {
                        if (iTimePassed >= NormalTime)
                        {
                            //Fast State Interval (Seconds)
                            Stage = BattleStageType.BST_FAST;
                            // No flag is needed because this branch runs only on the step that
                            // leaves NORMAL.
                            Show60sTips();
                        }
                    }
                    break;
                case BattleStageType.BST_FAST:
                    {
                        // 提示,30秒
                        if (iTimePassed >= NormalTime + FastMidTime && !mb_bShowFastMidTips)
                        {
                            // Timeout.
                            Show30sTips();                      
                        }

                        // 提示,游戏即将结束.
                        if (iTimePassed >= NormalTime + BattleEndingTime && !mb_bShowBattleEndingTips)
                        {
                            // Timeout.
                            ShowBattleEndingTips();                    
                        }

                        // 倒计时，10秒.
                        if (iTimePassed >= NormalTime + DownCountTime && !mb_bDownCount)
                        {
                            // Timeout.
                            ShowDownCount();
                        }

                        // On a tie, ComputeBattleResult returns false because the stage is not yet
                        // END, so play moves to FINAL.
                        if (iTimePassed >= (NormalTime + FastTime))
                        {
                            bool bResult = ComputeBattleResult();
                            if (bResult)
                            {
                                Stage = BattleStageType.BST_END;
                            }
                            else
                            {
                                // Continue sudden death battle.
                                Stage = BattleStageType.BST_FINAL;
                                // The 30-second flag stays set because FINAL has no mid-phase tip.
                                ShowFinalTips();

                                mb_bShowBattleEndingTips = false;
                                mb_bDownCount = false;
                            }
                        }
                    }
                    break;
                case BattleStageType.BST_FINAL:
                    {
                        // 提示,游戏即将结束.
                        if (iTimePassed >= NormalTime + FastTime + BattleEndingTime && !mb_bShowBattleEndingTips)
                        {
                            // Timeout.
                            ShowBattleEndingTips();
                        }

                        // 倒计时，10秒.
                        if (iTimePassed >= NormalTime + FastTime + DownCountTime && !mb_bDownCount)
                        {
                            // Timeout.
                            ShowDownCount();
                        }

                        // Setting END first lets ComputeBattleResult settle a tie as a draw on
                        // this same step; before 240 s it ends the battle only on a crown
                        // difference.
                        if (iTimePassed >= (NormalTime + FastTime + FinalTime))
                        {
                            Stage = BattleStageType.BST_END;
                        }

                        // This runs every FINAL step, so the first crown lead ends the battle at
                        // once.
                        bool bResult = ComputeBattleResult();
                        if (bResult)
                        {
                            Stage = BattleStageType.BST_END;
                        }
                    }
                    break;
                case BattleStageType.BST_CLEAN_UP:
                    {
                    }
                    break;
                case BattleStageType.BST_END:
                    {
                        // Current battle round is end, waiting for the further update.
                    }
                    break;
                default:
                    {
                        Debug.LogError("Error Battle Stage :" + Stage);
                    }
                    break;
            }
        }
	}

    // 根据情况做扣兵相关逻辑.
	private void UpdateFrame(Fix64 fCurrentTime, bool bNeedRecoverOffline)
	{
        // END stops all logic, and CLEAN_UP still steps the managers without key-frame events.
        // Key-frame events run before the counter moves, so with KeyFrameStep 50 the step at frame
        // 150 applies key frame 3 and then advances to 151.
        if (Stage != BattleStageType.BST_END)
        {
            if (Stage != BattleStageType.BST_CLEAN_UP)
            {
                // Control the creep spawn speed.
                bool bResult = CheckKeyFrame();
                if (bResult)
                {
                    UpdateKeyFrame(bNeedRecoverOffline);
                }
            }
            // Every frame need in clean up.
            UpdateLogicFrame(fCurrentTime);
        }
	}

    /// <summary>
    /// Passes the key-frame index and recovery flag to KeyFrameEventManager; UpdateFrame ignores
    /// the returned value.
    /// </summary>
    private bool UpdateKeyFrame(bool bNeedRecoverOffline)
    {
        long iKeyFrame = mb_lFrame / KeyFrameStep;
        return KeyFrameEventManager.Instance.UpdateKeyFrame(iKeyFrame, bNeedRecoverOffline);
    }

	/// <summary>
	/// Pathfinding and each manager step once in a fixed order, and the counter increments last, so
	/// the frame number and BattleTimePassed stay constant during the step.
	/// </summary>
	private void UpdateLogicFrame(Fix64 fCurrentTime)
    {
        if( AstarPath.active != null)
        {
            AstarPath.active.UpdateLogic();
        }
        BuffManager.Instance.Update(fCurrentTime);
        NPCManager.Instance.Update(fCurrentTime);
        PhysicsManager.Instance.Update();
        SpellManager.Instance.Update(fCurrentTime);
        BulletManager.Instance.Update(fCurrentTime);
        TriggerManager.Instance.Update(fCurrentTime);
        SkillEventManager.Instance.Update(fCurrentTime);
        TrainingManager.Instance.Update(fCurrentTime);  
        SpawnManager.Instance.Update();
       
        mb_lFrame++;
    }

    // Check key frame.
    public bool CheckKeyFrame()
    {
        // True on every multiple of KeyFrameStep, starting at frame 0; integer modulo throws if
        // KeyFrameStep is zero.
        if (mb_lFrame % KeyFrameStep == 0)
        {
            return true;
        }
        return false;
    }

    // End battle round, and get result.
    public bool ComputeBattleResult()
    {
        // Decides only when crowns differ, or on equal crowns once the stage is already END;
        // otherwise it changes nothing and returns false. A decision sends an analytics event
        // chosen by play type and, in NORMAL play, by result mode, then shows the result and
        // clears the battle. Replays send no event, and a tutorial sends one only on a win, named
        // with the training progress.
        bool bResult = false;

        if (MineCrown > EnemyCrown)
        {
            BattleResult = BattleResultType.BRT_WIN;
            bResult = true;
        }
        else if (MineCrown < EnemyCrown)
        {
            BattleResult = BattleResultType.BRT_LOSE;
            bResult = true;
        }
        else if (Stage == BattleStageType.BST_END)
        {
            BattleResult = BattleResultType.BRT_DARW;
            bResult = true;
        }

        if (bResult)
        {
            string sResult = string.Empty;
            if (BattleResult == BattleResultType.BRT_WIN)
            {
                sResult = "win";
            }
            else if (BattleResult == BattleResultType.BRT_LOSE)
            {
                sResult = "lose";
            }
            else
            {
                sResult = "draw";
            }

            Dictionary<string, object> vDict = new Dictionary<string, object>();
            vDict.Add("result", sResult);

            if (mb_ePlayType == BattlePlayType.BPT_NORMAL)
            {
                if (mb_eResultMode == BattleResultMode.BRM_NORMAL)
                {
                    TalkingDataGA.OnEvent("battleArena", vDict);
                }
                else if (mb_eResultMode == BattleResultMode.BRM_FUN)
                {
                    TalkingDataGA.OnEvent("battleFun", vDict);
                }
                else if (mb_eResultMode == BattleResultMode.BRM_TOURNAMENT)
                {
                    TalkingDataGA.OnEvent("battleTournament", vDict);
                }
                else if (mb_eResultMode == BattleResultMode.BRM_CLANFRIENDLY)
                {
                    TalkingDataGA.OnEvent("battleFriendlyBattle", vDict);
                }
            }
            else if (mb_ePlayType == BattlePlayType.BPT_TRAIN)
            {
                TalkingDataGA.OnEvent("battleTrain", vDict);
            }
            else if (mb_ePlayType == BattlePlayType.BPT_TUTOR)
            {
                if (BattleResult == BattleResultType.BRT_WIN)
                {
                    TalkingDataGA.OnEvent("tutorial" + ControlCenter.Instance.mb_vPlayer.mb_vTrainingAsset.mb_iTrainingProgress, vDict);
                }
            }

            GUIBattleManager.Instance.ShowResult();
            GUIManager.Instance.ClearBattle();
        }
        return bResult;
    }

    /// <summary>
    /// CLEAN_UP counts as ended even though logic frames still run in it.
    /// </summary>
    public bool BattleEnd()
    {
        if (Stage == BattleStageType.BST_CLEAN_UP || Stage == BattleStageType.BST_END)
        {
            return true;
        }
        return false;
    }

    // After a tower down, update BattleCardArea's status.
    private void ChangeBattleCardAreaGFXName(int iDeadTowerType)
    {
        // With MineCrown at 2 or more, the half-area effect beats the lane-specific one regardless
        // of lane. The new name is applied at once only while an effect is shown; otherwise it
        // waits for the next RefreshBattleCardAreaGfx(true).
        if (MineCrown >= 2)
        {
            CurrentGFXName = GameControllerHelper.BATTLE_AREA_HALF;
        }
        else if(iDeadTowerType == GameObjectType.QUEUE_LEFT_TOWER)
        {
            CurrentGFXName = GameControllerHelper.BATTLE_AREA_LEFT_EMPTY;
        }
        else if(iDeadTowerType == GameObjectType.QUEUE_RIGHT_TOWER)
        {
            CurrentGFXName = GameControllerHelper.BATTLE_AREA_RIGHT_EMPTY;
        }
        if (CurrentGFXID != GameControllerHelper.INVALID_GFX_ID)
        {
            RefreshBattleCardAreaGfx ( true );
        }
    }

    /// <summary>
    /// This and ShowFinalTips set no flag because each runs only on its stage change; the other
    /// tips set a flag so UpdateStage fires them once.
    /// </summary>
    private void Show60sTips()
    {
        GUIBattleManager.Instance.BattleCenter.Show60sTips();
    }

    private void Show30sTips()
    {
        GUIBattleManager.Instance.BattleCenter.Show30sTips();
        mb_bShowFastMidTips = true;
    }

    private void ShowBattleEndingTips()
    {
        GUIBattleManager.Instance.BattleCenter.ShowBattleEndingTips();
        mb_bShowBattleEndingTips = true;
    }

    private void ShowDownCount()
    {
        // Starts at 10, matching DownCountTime 50 in a 60-second phase.
        GUIBattleManager.Instance.BattleCenter.ShowDownCount(10);
        mb_bDownCount = true;
    }

    private void ShowFinalTips()
    {
        GUIBattleManager.Instance.BattleCenter.ShowSuddenDeathTips();
    }
}
