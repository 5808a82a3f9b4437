/*
 * Per-side score banner. Init sets the position, side label, background tint and crown sprites for
 * the player's or the opponent's side and stores the score. Show then plays the panel animation
 * and pops in that many score markers, so Init has to run before Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIBattleScore : GUIBase
{
    public Animation mb_vAnimationComponent;

    public UILabel mb_vName;
    public UISprite mb_vBg;

    public List<UISprite> mb_vCrownList;
    public List<TweenScale> mb_vScoreList;

    private int mb_iScore;

    public override void Show ()
    {
        base.Show();

        for (int i = 0; i < mb_vScoreList.Count; i++)
        {
            mb_vScoreList[i].gameObject.SetActive(false);
        }

        mb_vAnimationComponent.Play("GUIBattleScore");

        // All markers are hidden first, then only the first mb_iScore are shown and popped, so the
        // score must not exceed the marker list length.
        for (int i = 0; i < mb_iScore; i++)
        {
            mb_vScoreList[i].gameObject.SetActive(true);
            mb_vScoreList[i].ResetToBeginning();
            mb_vScoreList[i].PlayForward();
        }
	}

    public void Init(int iScore, bool bMine)
    {
        mb_iScore = iScore;

        if (bMine)
        {
            transform.localPosition = new UnityEngine.Vector3(0, -20, 0);
            string sName = BattleManager.Instance.FindBattlePlayer(BattleManager.Instance.LogicBlueSide()).PlayerName;
            mb_vName.text = GUIHelper.YOU_SPEC_STRING;
            mb_vBg.color = new Color(0, 0.5f, 1f, 0.3f);
        }
        else
        {
            transform.localPosition = new UnityEngine.Vector3(0, 260, 0);
            string sName = BattleManager.Instance.FindEnemyPlayer().PlayerName;
            mb_vName.text = GUIHelper.OPPONENT_STRING;
            mb_vBg.color = new Color(1f, 0, 0, 0.3f);
        }

        for(int i = 0; i < mb_vCrownList.Count; i++)
        {
            // Every crown icon gets one sprite name for the player's side and another for the
            // opponent's.
            mb_vCrownList[i].spriteName = bMine ? "UI_图标_塔楼_蓝" : "UI_图标_塔楼_红";
        }
    }

    public void OnAnimationFinish()
    {
        Hide();
    }
}
