using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The robot program and the debug commands' server side: the robot program (Host.exe --scene robot, taps on RobotMainUI)
/// against the server stand-in in this process, through the game's own Robot and robot sessions.
/// </summary>
public class RobotTests
{
    static string RunRobots(GameServerHost vServer, string sTaps, int iTimeoutMs)
    {
        string sRoot = HostRun.MakeWorld(vServer.mb_vPorts.mb_iHttp, vServer.mb_vPorts.mb_iAuth);
        try
        {
            return HostRun.RunHost(sRoot, "--scene robot --fresh", sTaps + "show\nquit\n", iTimeoutMs);
        }
        finally
        {
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }
    }

    /// <summary>A robot logs in as robot1, provisions itself with debug commands, is matched, plays its battle (stress
    /// mode: it reports the king tower down after 20 s), gets BATTLE_FINISH and goes back to the game server.</summary>
    [Fact]
    public void RobotLogsInProvisionsItselfAndPlaysABattleToItsFinish()
    {
        GameServerHost vServer = HostRun.StartServer();
        List<string> vEvents = new List<string>();
        ServerPlayer vRobot = vServer.Players.FindByName("robot1");
        lock (vServer.Lock)
        {
            vServer.Feature<BattleFeature>().Ended += b => { if (b.FindSide((int)vRobot.mb_uiUID) != null) vEvents.Add("battle end"); };
            vServer.OnConnect(ServerSessionKind.Game, s => vEvents.Add("game connect"));
        }
        try
        {
            string sOut = RunRobots(vServer, "type RobotCountInput 1\nclick btnMode\nclick btnRun\nwait 55\n", 120000);
            lock (vServer.Lock)
            {
                Assert.True(vRobot.mb_iTrainingStep == 7, "setstep 7 not applied\n" + sOut);
                Assert.True(vRobot.mb_ulGold >= 9000000, "addcash not applied: " + vRobot.mb_ulGold);
                Assert.True(vRobot.FindCard(101).mb_iLevel >= 2, "addcard + CARD_LEVELUP not applied");
                // CARD_USE: 101 and 105 into the new player's two free slots, 106-108 for 110, 112, 113.
                Assert.Equal(new[] { 101, 102, 103, 104, 105, 106, 107, 108 }, vRobot.mb_vDecks[0].OrderBy(i => i).ToArray());
                // Its battle ended, and only BATTLE_FINISH brings a robot back to the game server.
                int iEnd = vEvents.IndexOf("battle end");
                Assert.True(iEnd > 0 && vEvents.LastIndexOf("game connect") > iEnd, string.Join(", ", vEvents) + "\n" + sOut);
            }
            Assert.Contains("RobotTotalCountState  label \"1/1\"", sOut);
            Assert.DoesNotContain("[Exception]", sOut);
        }
        finally
        {
            vServer.Stop();
        }
    }

    /// <summary>Debug commands are run for test and robot accounts only: a plain account (a newly registered player
    /// who took the name robot2 in place of the server's robot account) logged in by the robot program keeps its
    /// state, while robot1 beside it is provisioned.</summary>
    [Fact]
    public void DebugCommandsOfAPlainAccountAreRefused()
    {
        GameServerHost vServer = HostRun.StartServer();
        ServerPlayer vPlain;
        lock (vServer.Lock)
        {
            Assert.True(vServer.Players.Rename(vServer.Players.FindByName("robot2"), "robot2-retired"));
            vPlain = vServer.Players.CreateNew("robot2", MD5Algorithm.Encrypt("123"));
        }
        try
        {
            string sOut = RunRobots(vServer, "type RobotCountInput 2\nclick btnRun\nwait 12\n", 60000);
            lock (vServer.Lock)
            {
                Assert.True(vServer.Players.FindByName("robot1").mb_iTrainingStep == 7, "robot1 not provisioned\n" + sOut);
                Assert.Equal(0, vPlain.mb_iTrainingStep);
                Assert.Equal(PlayerStore.NEW_PLAYER_GOLD, vPlain.mb_ulGold);
                Assert.Equal(0, vPlain.mb_iExp);
                Assert.Equal(0, vPlain.FindCard(102).mb_iFragment);
            }
        }
        finally
        {
            vServer.Stop();
        }
    }
}

/// <summary>
/// The debug tools. The hidden taps, the debug line (shown after GUIMainCityManager.RegisterGUIDebug: the host's
/// --debug), the screenshot button and the frame-rate HUD run in the program (host taps); the debug line's client
/// commands also run through its own handler in this process's boot scene.
/// </summary>
[Collection("GameRules")]
public class DebugToolTests
{
    /// <summary>The test account tester12 (debug = 1): twelve taps on the login screen's version mark it white-listed
    /// ("*"); a server command typed into the main city's debug line ("addcash 1 500") raises its gold; in a training
    /// battle (opponent "训练营") five taps on the name rename it and its "setstep 7" is run; the screenshot button
    /// writes its PNG; the HUD shows the frame rate. A plain account's command is refused and changes nothing.</summary>
    [Fact]
    public void HiddenTapsScreenshotAndFrameRate()
    {
        GameServerHost vServer = HostRun.StartServer();
        ServerPlayer p = vServer.Players.FindByName("tester12"), vPlain = vServer.Players.FindByName("tester3");
        ulong ulGold = p.mb_ulGold, ulPlainGold = vPlain.mb_ulGold;
        string sRoot = HostRun.MakeWorld(vServer.mb_vPorts.mb_iHttp, vServer.mb_vPorts.mb_iAuth);
        try
        {
            string sTaps = string.Concat(Enumerable.Repeat("click version\n", 12)) + "show\n"
                + "type inputUsername tester12\ntype inputPassword password12\nclick btnLogin\nwait 10\n"
                + "type GUIDebugLine| addcash 1 500\nwait 2\n"
                + "click btnTraining\nwait 1\nclick Confirm\nwait 8\nshow\n";
            string sOut = HostRun.RunHost(sRoot, "--from ControlCenter --fresh --debug", sTaps
                + "wait 1\n" + string.Concat(Enumerable.Repeat("click Name\n", 5)) + "click btnCapture\nwait 2\nshow\nquit\n", 120000);
            Assert.Matches("version  label \"[^\"]*\\*\"", sOut);
            Assert.Contains("mb_vName  label \"训练营\"", sOut);
            Assert.Matches("HUDFPS  label \"[0-9.]+ FPS\"", sOut);
            Assert.DoesNotContain("[Exception]", sOut);
            lock (vServer.Lock)
            {
                // The rename went through; "setstep 7" leaves a player past the tutorial at step 7 (the training
                // battle is only offered after it).
                Assert.Matches("^[0-9A-Z]{10}$", p.mb_sCharName);
                Assert.Equal(7, p.mb_iTrainingStep);
                Assert.Equal(ulGold + 500, p.mb_ulGold);
            }
            string[] vShots = Directory.GetFiles(Path.Combine(sRoot, "run"), "ScreenShot-*.png", SearchOption.AllDirectories);
            Assert.True(vShots.Length == 1, sOut);
            byte[] vPng = File.ReadAllBytes(vShots[0]);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, vPng.Take(4).ToArray());

            string sPlain = HostRun.RunHost(sRoot, "--from ControlCenter --fresh --debug",
                "type inputUsername tester3\ntype inputPassword password3\nclick btnLogin\nwait 10\ntype GUIDebugLine| addcash 1 500\nwait 2\nshow\nquit\n", 120000);
            Assert.Contains("GUIDebugLine|  input \"addcash 1 500\"", sPlain);
            lock (vServer.Lock)
                Assert.Equal(ulPlainGold, vPlain.mb_ulGold);
        }
        finally
        {
            vServer.Stop();
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }
    }

    private static bool s_bDevice;

    private static void Submit(GUIDebugLine vLine, string sCommand)
    {
        vLine.mb_vDebugLine.value = sCommand;
        vLine.OnSubmit();
    }

    /// <summary>The debug line's client commands for the test account tester1, logged in through the game's own
    /// sessions: showfight toggles the skill-event log, senior gives gold, diamonds and cards, quit leaves the game (in a
    /// process of its own: quit resets the game's singletons).</summary>
    [OwnProcessFact]
    public void DebugLineCommands()
    {
        BattleBoot.Build();
        if (!s_bDevice)
        {
            // The phone as the host program gives it (the login sends its MAC address).
            s_bDevice = true;
            Host.Device.Install();
        }
        GameServerHost vServer = HostRun.StartServer();
        ServerPlayer p = vServer.Players.FindByName("tester1");
        try
        {
            BattleBoot.LogIn(vServer, "tester1", "password1", p.mb_uiUID);

            GUIMainCityManager.Instance.RegisterGUIDebug();
            GUIDebugLine vLine = GUIMainCityManager.Instance.DebugLine;
            ulong ulGold, ulDiamond;
            int iFragment;
            lock (vServer.Lock)
            {
                ulGold = p.mb_ulGold;
                ulDiamond = p.mb_ulDiamond;
                iFragment = p.FindCard(102).mb_iFragment;
            }

            bool bLog = SkillEventManager.Instance.mb_bLogSkillEvent;
            Submit(vLine, "showfight");
            Assert.Equal(!bLog, SkillEventManager.Instance.mb_bLogSkillEvent);
            Submit(vLine, "showfight");

            Submit(vLine, "senior");
            Assert.True(BattleBoot.RunReal(() => { lock (vServer.Lock) return p.mb_ulDiamond == ulDiamond + 1000000 && p.FindCard(102).mb_iFragment == iFragment + 1000; }, 10), "senior");
            lock (vServer.Lock)
                Assert.Equal(ulGold + 1000000, p.mb_ulGold);

            Submit(vLine, "quit");
            Assert.Null(ControlCenter.Instance.mb_vPlayer);
            Assert.True(BattleBoot.RunReal(() => { lock (vServer.Lock) return vServer.Sessions(ServerSessionKind.Game).Count == 0; }, 10), "game session closed");
        }
        finally
        {
            NetworkManager.Instance.ExitGame();
            vServer.Stop();
        }
    }
}
