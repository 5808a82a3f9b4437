using System;
using System.Diagnostics;
using System.Threading;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// An online battle (J13/J14) against the server stand-in in this process: the game's own battle
/// session logs in, loads the arena, gets BEGIN_BATTLE and the key frames, and a card placed
/// through GUIBattleBottom comes back in a key frame and spawns its unit (KeyFrameEventManager →
/// CardFuncHelper); the ended battle is kept with its seed and key frames for replays (J18).
/// </summary>
[Collection("GameRules")]
public class OnlineBattleTests
{
    /// <summary>Runs frames until the condition holds or the wall-clock time runs out (the server's
    /// key frames come by the wall clock).</summary>
    private static bool RunReal(Func<bool> vDone, double dSeconds)
    {
        Stopwatch vClock = Stopwatch.StartNew();
        while (vClock.Elapsed.TotalSeconds < dSeconds)
        {
            if (vDone())
                return true;
            PlayerLoop.RunFrame();
            Thread.Sleep(5);
        }
        return vDone();
    }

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

            Assert.True(RunReal(BattleBoot.InBattle, 30), "battle state");
            Assert.Equal(0, BattleManager.Instance.LogicSide);
            Assert.Equal(BattleFeature.KEY_FRAME_STEP, BattleManager.Instance.KeyFrameStep);
            // Key frame 0 raises the towers; the run then waits on the server's events.
            Assert.True(RunReal(() => NPCManager.Instance.FindByCharType(10003, 0) != null && BattleManager.Instance.Frame > 2 * BattleFeature.KEY_FRAME_STEP, 15), "towers and key frames");

            Assert.True(BattleBoot.RunUntil(() => GUIBattleManager.Instance.BattleBottom.mb_vCardList[0].gameObject.activeSelf, 5f));
            Assert.True(BattleBoot.PlaceCard(101, new Vector3(0f, 0f, -5f)), "card 101 in hand");
            Assert.True(RunReal(() => NPCManager.Instance.FindByCharType(101, 0) != null, 15), "unit of card 101");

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
}
