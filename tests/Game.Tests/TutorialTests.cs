using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The new player's first tutorial battle, driven by its screens (BattleBoot's boot scene, ticked), won by taps,
/// advances the training progress; and the naming step's refusals against the server stand-in (a host run).
/// </summary>
[Collection("GameRules")]
public class TutorialTests
{
    /// <summary>In front of the player's left princess tower (see BattleTests).</summary>
    private static readonly Vector3 LEFT_LANE = new Vector3(4.2f, 0f, 6f);

    [OwnProcessFact]
    public void FirstTutorialBattle_ScreensLeadToTheDrags_AndAWinAdvancesTheProgress()
    {
        BattleBoot.Build();
        PlayerAsset vPlayer = BattleBoot.NewPlayer(1000, 0);
        TrainingManager.Instance.StartTrainingTutorial(0);
        Assert.Equal(BattleManager.BattlePlayType.BPT_TUTOR, BattleManager.Instance.PlayType);
        Assert.True(BattleBoot.RunUntil(BattleBoot.InBattle, 20f));
        // The welcome, then the attack-area tip: their tweens' onFinished move the tutorial to the first drag.
        Assert.True(BattleBoot.RunUntil(() => TutorialManager.Instance.mb_iStep > (int)TutorialManager.FirstTutorialStep.FTS_SHOW_DRAG_0, 30f));
        for (int i = 0; i < 40 && BattleManager.Instance.Stage != BattleManager.BattleStageType.BST_END; i++)
        {
            BattleBoot.RunUntil(() => false, 5f);
            BattleBoot.PlaceCard(GUIBattleManager.Instance.BattleBottom.mb_vCardList[0].CardType, LEFT_LANE);
        }
        // Two drags done, then the enemy's one round.
        Assert.True(TutorialManager.Instance.mb_iStep > (int)TutorialManager.FirstTutorialStep.FTS_ENEMY_ROUND);
        Assert.True(BattleBoot.RunUntil(() => BattleManager.Instance.Stage == BattleManager.BattleStageType.BST_END, 10f));
        Assert.Equal(BattleManager.BattleResultType.BRT_WIN, BattleManager.Instance.BattleResult);
        Assert.Equal(3, BattleManager.Instance.MineCrown);
        GUIBattleResult vResult = GUIBattleManager.Instance.BattleResult;
        Assert.True(BattleBoot.RunUntil(() => vResult.gameObject.activeInHierarchy, 10f));
        // A tutorial battle gives no reward: the group with the honor, gold and chest is hidden.
        Assert.False(vResult.mb_vHonor.gameObject.activeInHierarchy || vResult.mb_vGoldLabel.gameObject.activeInHierarchy);
        vResult.transform.Find("Btn").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(1, vPlayer.mb_vTrainingAsset.mb_iTrainingProgress);
    }

    /// <summary>A player at the naming step (newbie6: training 6, BEFORE_NAME) is asked for a name in the main city; an
    /// IllegalLang word is refused by the client, a taken and a short name by the server, then a good name is taken.</summary>
    [Fact]
    public void RenameDialog_RefusesIllegalTakenAndShortNames_ThenNamesThePlayer()
    {
        GameServerHost vServer = HostRun.StartServer();
        try
        {
            string sOut = HostRun.LoginAndRun(vServer, "newbie6", "newbie61", "show\n" +
                "type inputName admin7\nclick btnConfirm\nwait 1\nshow\n" +
                "type inputName Dewi\nclick btnConfirm\nwait 2\nshow\n" +
                "type inputName Ab\nclick btnConfirm\nwait 2\nshow\n" +
                "type inputName Hero_7\nclick btnConfirm\nwait 3\nshow\n");
            Assert.Contains("GUIRenameDialog|", sOut);
            Assert.Contains("charName  label \"Player\"", sOut);
            Assert.Contains("input \"*****7\"", sOut);
            Assert.Contains("tip  label \"Name already taken\"", sOut);
            Assert.Contains("tip  label \"Name too short, at least 3 characters\"", sOut);
            Assert.Contains("charName  label \"Hero_7\"", sOut);
            ServerPlayer p = vServer.Players.FindByName("newbie6");
            Assert.Equal("Hero_7", p.mb_sCharName);
            Assert.Equal((int)GameControllerHelper.PlayerState.PS_AFTER_NAME, p.mb_iPlayerState);
        }
        finally
        {
            vServer.Stop();
        }
    }
}
