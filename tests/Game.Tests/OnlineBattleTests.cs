using System;
using System.Linq;
using System.Threading;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// An online battle against the server stand-in in this process: the game's own battle
/// session logs in, loads the arena, gets BEGIN_BATTLE and the key frames, and a card placed
/// through GUIBattleBottom comes back in a key frame and spawns its unit (KeyFrameEventManager →
/// CardFuncHelper); the ended battle is kept with its seed and key frames for replays.
/// </summary>
[Collection("GameRules")]
public class OnlineBattleTests
{
    [OwnProcessFact]
    public void KeyFramesFromTheServerSpawnAPlacedCard_AndTheBattleIsKept()
    {
        BattleBoot.Build();
        GameServerHost vServer = HostRun.StartServer();
        try
        {
            ServerBattle vBattle;
            lock (vServer.Lock)
                vBattle = vServer.Feature<BattleFeature>().Create(vServer.Players.FindByUID(10041), false, null, false, 0);
            BattleBoot.NewPlayer(10041, 7);

            // What MSG_S2C_TRANSFER2BATTLESERVER does in ToolKitNWGameServerSession.
            NetworkManager.Instance.ChangeToBattleSession();
            NetworkManager.Instance.mb_vBattleServerSession.mb_bRecovery = false;
            NetworkManager.Instance.mb_vBattleServerSession.ConnectToBattleServer("127.0.0.1", vServer.mb_vPorts.mb_iBattle);

            Assert.True(BattleBoot.RunReal(BattleBoot.InBattle, 30), "battle state");
            Assert.Equal(0, BattleManager.Instance.LogicSide);
            Assert.Equal(BattleFeature.KEY_FRAME_STEP, BattleManager.Instance.KeyFrameStep);
            // Key frame 0 raises the towers; the run then waits on the server's events.
            Assert.True(BattleBoot.RunReal(() => NPCManager.Instance.FindByCharType(10003, 0) != null && BattleManager.Instance.Frame > 2 * BattleFeature.KEY_FRAME_STEP, 15), "towers and key frames");

            Assert.True(BattleBoot.RunUntil(() => GUIBattleManager.Instance.BattleBottom.mb_vCardList[0].gameObject.activeSelf, 5f));
            Assert.True(BattleBoot.PlaceCard(101, new Vector3(0f, 0f, -5f)), "card 101 in hand");
            Assert.True(BattleBoot.RunReal(() => NPCManager.Instance.FindByCharType(101, 0) != null, 15), "unit of card 101");

            lock (vServer.Lock)
            {
                ST_KeyFrameAction_PB vAction = vBattle.mb_vKeyFrames.Find(e => e.ActionList.Count > 0).ActionList[0];
                Assert.Equal(10041, vAction.UID);
                Assert.Equal(101, vAction.CardType);
                Assert.Equal(vServer.Players.FindByUID(10041).FindCard(101).mb_iLevel, vAction.CardLevel);
                vServer.Feature<BattleFeature>().End(vBattle);
            }
            ServerBattleRecord vRecord = vServer.Feature<ReplayFeature>().Find(vBattle.mb_iID);
            Assert.NotNull(vRecord);
            Assert.Equal(vBattle.mb_iSeed, vRecord.mb_iSeed);
            Assert.Contains(vRecord.mb_vEvents, e => e.ActionList.Count == 1);
        }
        finally
        {
            NetworkManager.Instance.mb_vBattleServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
            NetworkManager.Instance.ChangeToGameSession();
            vServer.Stop();
        }
    }

    /// <summary>A lost battle connection as a player meets it (Host.exe, tester41 against the no-card opponent): the battle connection
    /// drops; the client's own dialog shows, its OK logs in to the game server again, which sends the player back
    /// to the battle; the battle is recovered from its past key frames and a card placed after it is played.</summary>
    [Fact]
    public void DroppedBattleConnection_TheDialogsOkRecoversTheBattle()
    {
        GameServerHost vServer = HostRun.StartServer();
        int iDropFrame = -1;
        Thread vDrop = new Thread(() =>
        {
            for (int i = 0; i < 900 && iDropFrame < 0; ++i)
            {
                lock (vServer.Lock)
                {
                    ServerBattle b = vServer.Feature<BattleFeature>().LiveBattle(10041);
                    if (b != null && b.mb_vKeyFrames.Count >= 5 && b.FindSide(10041).mb_vSession != null)
                    {
                        iDropFrame = b.mb_vKeyFrames.Count;
                        b.FindSide(10041).mb_vSession.Close();
                    }
                }
                Thread.Sleep(100);
            }
        }) { IsBackground = true };
        try
        {
            vDrop.Start();
            string sOut = HostRun.LoginAndRun(vServer, "tester41", "password41",
                "click GUIMainCenter|/btnBattle\nwait 25\nshow\nclick btnTipOK\nwait 15\nclick Card0\nclick Field 256 607\nwait 6\nshow\n");
            Assert.True(iDropFrame > 0, sOut);
            Assert.Contains("Disconnected from the server. Tap OK to reconnect.", sOut);
            lock (vServer.Lock)
            {
                ServerBattle b = vServer.Feature<BattleFeature>().LiveBattle(10041);
                Assert.True(b != null, sOut);
                Assert.Contains(b.mb_vKeyFrames.Skip(iDropFrame), e => e.ActionList.Exists(a => a.UID == 10041));
            }
        }
        finally
        {
            vServer.Stop();
        }
    }

    /// <summary>A replay: a battle played through the game's own sessions (tester41 matched by its request with
    /// the no-card opponent, card 101 placed) runs to where its key frames stop, its towers hit; its kept record, asked for by the
    /// client after logging in to the game server again, replayed from the battle log, runs to the same frame, with the
    /// same towers.</summary>
    [OwnProcessFact]
    public void ReplayOfAKeptBattle_GivesTheSameTowers()
    {
        BattleBoot.Build();
        Host.Device.Install();
        GameServerHost vServer = HostRun.StartServer();
        try
        {
            BattleBoot.LogIn(vServer, "tester41", "password41", 10041);
            ToolKitNWHelper.Instance.RequestBeginBattle(0);
            Assert.True(BattleBoot.RunReal(BattleBoot.HandDealt, 40), "battle");
            Assert.True(BattleBoot.PlaceCard(101, new Vector3(0f, 0f, -5f)), "card 101 in hand");
            Assert.True(BattleBoot.RunReal(() => BattleManager.Instance.Frame > 1500, 40), "key frames");

            // No more key frames: the client runs up to the last it has and waits there.
            NetworkManager.Instance.mb_vBattleServerSession.CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_NONE);
            BattleBoot.RunReal(() => false, 2);
            long lFrame = BattleManager.Instance.Frame;
            string sLive = BattleBoot.TowerState();
            ServerBattle vBattle;
            lock (vServer.Lock)
            {
                vBattle = vServer.Feature<BattleFeature>().LiveBattle(10041);
                Assert.Contains(vBattle.mb_vKeyFrames, e => e.ActionList.Exists(a => a.CardType == 101));
                vServer.Feature<BattleFeature>().End(vBattle);
            }

            // As the disconnect dialog's OK does: back to the game server, whose sync lists the record.
            NetworkManager.Instance.mb_vBattleServerSession.ConnectToGameServer();
            Assert.True(BattleBoot.RunReal(() => ControlCenter.Instance.mb_vPlayer.mb_vBattleRecordAsset.FindRecord(vBattle.mb_iID) != null, 15), "record listed");
            GUIMainCityManager.Instance.ShowActivityLog();
            BattleBoot.RunReal(() => false, 1);
            GUIMainCityManager.Instance.ActivityLog.GetComponentInChildren<GUIActivityLogItem>().OnClickReplay();
            Assert.True(BattleBoot.RunReal(() => BattleManager.Instance.Replay && BattleBoot.InBattle() && BattleManager.Instance.Frame < lFrame, 30), "replay");

            // One logic frame at most per player frame, to stop on the live run's frame.
            PlayerLoop.FrameTime = 0.01f;
            Assert.True(BattleBoot.RunUntil(() => BattleManager.Instance.Frame >= lFrame, 120f));
            Assert.Equal(lFrame, BattleManager.Instance.Frame);
            Assert.Equal(sLive, BattleBoot.TowerState());
        }
        finally
        {
            NetworkManager.Instance.ExitGame();
            vServer.Stop();
        }
    }

    /// <summary>Matchmaking with two players (Host.exe twice at once): tester41 asks for a battle and cancels it (back to the
    /// main city, no battle), then asks again while tester42 does: the server pairs the two, and each one's battle
    /// screen names the other; a chat word of one shows on the other's screen.</summary>
    [Fact]
    public void TwoPlayersMatchingTogetherMeet_ACancelledRequestDoesNot()
    {
        GameServerHost vServer = HostRun.StartServer();
        try
        {
            const string LOGIN = "type inputUsername {0}\ntype inputPassword {1}\nclick btnLogin\nwait 10\n";
            string[] v = HostRun.RunAll(vServer, 120000,
                string.Format(LOGIN, "tester41", "password41") +
                "click GUIMainCenter|/btnBattle\nwait 1\nshow\nclick btnCancel\nwait 2\nshow\nclick GUIMainCenter|/btnBattle\nwait 20\nshow\n" +
                "click Chat\nclick ChatPanel/word0\nwait 2\n",
                string.Format(LOGIN, "tester42", "password42") + "wait 4\nclick GUIMainCenter|/btnBattle\nwait 19\nshow\nwait 1\nshow\nwait 1\nshow\nwait 1\nshow\n");
            string[] vShows = v[0].Split(new[] { "> show" }, StringSplitOptions.None);
            Assert.True(vShows.Length == 4 && vShows[1].Contains("GUIMainMatch|"), v[0]);
            Assert.DoesNotContain("GUIMainMatch|", vShows[2].Split('>')[0]);
            Assert.Contains("GUIMainCenter|", vShows[2]);
            Assert.Contains("mb_vName  label \"Hana\"", vShows[3]);
            Assert.Contains("mb_vName  label \"Gita\"", v[1]);
            // tester41's chat word, relayed by the battle server, shows on tester42's screen.
            Assert.Contains("word  label \"Well played!\"", v[1]);
            lock (vServer.Lock)
            {
                ServerBattle b = vServer.Feature<BattleFeature>().LiveBattle(10041);
                Assert.True(b != null && b.FindSide(10042) != null && b.mb_vSides[0].Human && b.mb_vSides[1].Human, v[0]);
            }
        }
        finally
        {
            vServer.Stop();
        }
    }
}
