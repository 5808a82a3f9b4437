/*
 * Singleton that runs the robot test. Init finds the NGUI root, then binds and initialises
 * RobotMainUI; it must run before Update or Output, since both read UIRobotCenter. Update does
 * nothing until the panel's RunTest is on, then creates the robots once. After that, about every
 * 0.0333 seconds at most, it checks each robot's connection, reconnects dropped robots in robot
 * mode, tallies their states, updates them and pushes the counts to the panel.
 */
using UnityEngine;

public class RobotManager
{
    public bool mb_bRobotMode = true;

    //机器人主控界面
    public RobotMainUI UIRobotCenter;

    //机器人管理(运行中的所有机器人)
    protected Robot[] RobotPlayers;

    //最近一次登录时间
    public float LastConnectTime;
    //更新运行机器人时间控制
    float UpdateInterval = 0.0333f;
    /// <summary>
    /// Time of the last throttled pass. Init resets it to 0, so the first pass after Run starts
    /// right away.
    /// </summary>
    public float LastUpdateTime;

    //是否正在启动机器人标志
    public int RunIndex;

    #region Singleton

    private static readonly RobotManager instance = new RobotManager();

    public static RobotManager Instance
    {
        get
        {
            return instance;
        }
    }

    #endregion

    public void Init()
    {
        ToolKitBaseDebugManager.Instance.EnableLog = true;

        GameObject goUIRoot = GameObject.Find("UI Root (2D)");

        // If there is no root, Init returns with UIRobotCenter left unset.
        if (null == goUIRoot)
            return;

        UIRobotCenter = goUIRoot.GetComponentInChildren<RobotMainUI>();
        UIRobotCenter.Init();

        ToolKitBaseDebugManager.Log("init Robot");
        RobotManager.Instance.Output(2, "*****Press Run To Start Robot Test *****");

        LastConnectTime = Time.time;
        LastUpdateTime = 0.0f;
        RunIndex = 0;
    }

    public void Update()
    {
        if (UIRobotCenter.RunTest == false)
            return;

        //启动机器人
        int iBeginIndex = UIRobotCenter.GetBeginAccountIndex();
        int iRobotCount = UIRobotCenter.GetRobotCount();

        // Created once from the panel's values on the first run; later edits to the count or begin
        // index don't resize it. Robot i logs in with account index begin + i, e.g. begin 100 and
        // count 3 give 100, 101, 102.
        if(null == RobotPlayers)
        {
            RobotPlayers = new Robot[iRobotCount];
            for (int i = 0; i< iRobotCount; ++i)
            {
                RobotPlayers[i] = new Robot();
                Robot kRobot = RobotPlayers[i];
                kRobot.Init(iBeginIndex + i);
            }
        }

        int iTotalRobotCount = 0;
        int iRobotInMapCount = 0;
        int iRobotInArenaCount = 0;
        int iRobotNotInGame = 0;

        float fTime = Time.time;
        // With frames at 60 per second, about 0.0167 s apart, this check passes roughly every
        // other frame.
        if (fTime > LastUpdateTime + UpdateInterval)
        {
            LastUpdateTime = fTime;
            //机器人，重连控制
            foreach (Robot kRobot in RobotPlayers)
            {
                // Disconnected robots count as not in game. They are reconnected only in robot
                // mode.
                if (!kRobot.CheckConnect())
                {
                    //机器人模式下，服务器退出的机器人，重连
                    if (RobotManager.Instance.mb_bRobotMode)
                        kRobot.ReConnect();

                    iRobotNotInGame++;
                }
                else
                {
                    // A connected robot still in RS_NONE also counts as not in game. Every other
                    // state counts toward the total and is split into map (RS_GAME, RS_TRY_PAIR)
                    // or arena (RS_BATTLE); any other state counts only in the total.
                    if (kRobot.mb_eRobotStat == Robot.RobotStat.RS_NONE)
                    {
                        iRobotNotInGame++;
                    }
                    else
                    {
                        iTotalRobotCount++;
                        if (kRobot.mb_eRobotStat == Robot.RobotStat.RS_GAME
                            || kRobot.mb_eRobotStat == Robot.RobotStat.RS_TRY_PAIR)
                        {
                            iRobotInMapCount++;
                        }
                        else if (kRobot.mb_eRobotStat == Robot.RobotStat.RS_BATTLE)
                        {
                            iRobotInArenaCount++;
                        }
                    }
                }

                // Every robot is updated, whatever its connection or state.
                kRobot.Update();

            }

            // Example: 10 robots, 7 past RS_NONE, 5 in map, 2 in battle and 3 not in game give
            // "7/10" and "5/2/3". The denominator is read from the panel again on each pass.
            UIRobotCenter.SetRobotState(iTotalRobotCount + "/" + iRobotCount, iRobotInMapCount + "/" + iRobotInArenaCount + "/" + iRobotNotInGame);
        }
    }

    public void Output(int iInfoLevel, string kInfoContent)
    {
        // Lines are dropped while the panel's log is hidden.
        if(UIRobotCenter.RunLog)
            UIRobotCenter.Output(iInfoLevel, kInfoContent);
    }
}
