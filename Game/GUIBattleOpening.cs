/*
 * Plays the battle intro. Show fills in the arena and player names, restarts all ten intro tweens
 * together, plays the scene's loading sound and schedules three timed steps. Counting from Show,
 * the flag sound fires at 2 s and the battle-begin sound at 3.5 s. At 4.5 s the panel hides and
 * hands over to the replay or the fight screen, depending on BattleManager.Replay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIBattleOpening : GUIBase
{
    #region 组件
    //战场名字
    public UILabel mb_vBattlefieldName = null;
    //大师时间战场级数
    public UILabel mb_vBattlefieldRank = null;
    //我的名字
    public UILabel mb_vMyName = null;
    //对手名字
    public UILabel mb_vOpponentName = null;
    
    //遮罩
    public TweenAlpha mb_vMaskTweenAlpha = null;
    //卡牌战场变大
    public TweenScale mb_vBattlefieldChildTweenScale = null;
    //卡牌战场淡入
    public TweenAlpha mb_vBattlefieldTweenAlpha = null;
    //我的名字水平移动
    public TweenPosition mb_vMyNameHorizontalTweenPosition = null;
    //我的名字垂直移动
    public TweenPosition mb_vMyNameVerticalTweenPosition = null;
    //对手名字水平移动
    public TweenPosition mb_vOpponentNameHorizontalTweenPosition = null;
    //对手名字垂直移动
    public TweenPosition mb_vOpponentNameVerticalTweenPosition = null;
    //战斗淡入
    public TweenAlpha mb_vFightTweenAlpha = null;
    //战斗变大
    public TweenScale mb_vFightChildTweenScale = null;
    //战斗淡入变小
    public TweenAlpha mb_vFightChildTweenAlpha = null;
    #endregion


    public override void Show()
    {
        // Init runs before base.Show, so labels and tween start states are set before the panel
        // becomes visible.
        Init();
        base.Show();

        ConfigSceneList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(WorldManager.Instance.CurrentSceneResID);
        // The loading sound is skipped when the scene entry's mb_vLoading is "xx".
        if (vEntry.mb_vLoading != "xx")
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, vEntry.mb_vLoading);
        }

        StartCoroutine(StartDelay());

        StartCoroutine(PlayBattleBeginAudio());

        StartCoroutine(PlayFlagInAudio());
    }

    public void Init()
    {
        mb_vBattlefieldName.text = GameControllerHelper.GetArenaNickName(BattleManager.Instance.ArenaLevel);
        mb_vBattlefieldRank.text = GameControllerHelper.GetArenaName(BattleManager.Instance.ArenaLevel);
        // My name comes from the blue logic side's player, and the opponent's from
        // FindEnemyPlayer.
        mb_vMyName.text = BattleManager.Instance.FindBattlePlayer(BattleManager.Instance.LogicBlueSide()).PlayerName;
        mb_vOpponentName.text = BattleManager.Instance.FindEnemyPlayer().PlayerName;

        // Every tween is reset before any plays, so a repeated Show restarts the whole intro from
        // its first frame.
        mb_vMaskTweenAlpha.ResetToBeginning();
        mb_vBattlefieldChildTweenScale.ResetToBeginning();
        mb_vBattlefieldTweenAlpha.ResetToBeginning();
        mb_vMyNameHorizontalTweenPosition.ResetToBeginning();
        mb_vMyNameVerticalTweenPosition.ResetToBeginning();
        mb_vOpponentNameHorizontalTweenPosition.ResetToBeginning();
        mb_vOpponentNameVerticalTweenPosition.ResetToBeginning();
        mb_vFightTweenAlpha.ResetToBeginning();
        mb_vFightChildTweenScale.ResetToBeginning();
        mb_vFightChildTweenAlpha.ResetToBeginning();

        mb_vMaskTweenAlpha.PlayForward();
        mb_vBattlefieldChildTweenScale.PlayForward();
        mb_vBattlefieldTweenAlpha.PlayForward();
        mb_vMyNameHorizontalTweenPosition.PlayForward();
        mb_vMyNameVerticalTweenPosition.PlayForward();
        mb_vOpponentNameHorizontalTweenPosition.PlayForward();
        mb_vOpponentNameVerticalTweenPosition.PlayForward();
        mb_vFightTweenAlpha.PlayForward();
        mb_vFightChildTweenScale.PlayForward();
        mb_vFightChildTweenAlpha.PlayForward();
        
    }

    private IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(4.5f);
        Hide();
        // A replay hands over to the replay screen instead of the live fight screen.
        if (BattleManager.Instance.Replay)
        {
            GUIBattleManager.Instance.ShowReplay();
        }
        else
        {
            GUIBattleManager.Instance.ShowFight();
        }
    }

    //播放开始战斗的声音
    private IEnumerator PlayBattleBeginAudio()
    {
        yield return new WaitForSeconds(3.5f);
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_BEGIN);
    }
    
    //播放国旗飞出的声音
    private IEnumerator PlayFlagInAudio()
    {
        yield return new WaitForSeconds(2f);
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
    }
}
