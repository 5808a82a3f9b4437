/*
 * Marks the enemy king and its left and right units for the player, then plays a tip that fades
 * and scales in. Init finds each of the three units on the enemy side and projects its world
 * position to the screen. It places one marker over each unit and switches on the battle card-area
 * graphics. OnTipAlphaFinish switches those graphics off and advances the tutorial. The Hide*
 * methods switch off single markers.
 */
using UnityEngine;

using ConfigNpcEntry = ConfigNpcList.DataEntry;

public class GUIAttackAreaTutorial : GUIBase {
    public UISprite mb_vKing;
    public UISprite mb_vQueueLeft;
    public UISprite mb_vQueueRight;
    public TweenAlpha mb_vTipAlpha;
    public TweenScale mb_vTipScale;

    public override void Show() {
        base.Show();
    }

    public override void Hide() {
        StopAllCoroutines();
        base.Hide();
    }

    public void Play() {
        Show();
        Init();
    }

    public void Init() {
        // Each unit is dereferenced below without a null check, so all three must exist on the
        // enemy side when Init runs.
        ActiveObjectBase kKing = NPCManager.Instance.FindByCharType((int)ConfigNpcEntry.CharType.CHAR_KING, BattleManager.Instance.EnemyLogicSide);
        ActiveObjectBase kLeft = NPCManager.Instance.FindByCharType((int)ConfigNpcEntry.CharType.CHAR_LEFT, BattleManager.Instance.EnemyLogicSide);
        ActiveObjectBase kRight = NPCManager.Instance.FindByCharType((int)ConfigNpcEntry.CharType.CHAR_RIGHT, BattleManager.Instance.EnemyLogicSide);

        Vector3 kPos = new Vector3();
        // Init King position.
        ShadingHelper.TransWorldPosToScreenPos(kKing.Position.ToVector3(), out kPos);
        // Dividing by the GUI scale turns the projected screen position into the units of the
        // marker's local position.
        kPos /= GUIManager.Instance.Scale;
        mb_vKing.gameObject.SetActive(true);
        mb_vKing.transform.localPosition = kPos;
        // Init left position.
        ShadingHelper.TransWorldPosToScreenPos(kLeft.Position.ToVector3(), out kPos);
        kPos /= GUIManager.Instance.Scale;
        mb_vQueueLeft.gameObject.SetActive(true);
        // The left marker sits 6 units right of and 22 units below its unit. The right marker
        // below mirrors this with -6 on x.
        mb_vQueueLeft.transform.localPosition = kPos + new Vector3(6, -22, 0);
        // Init right position.
        ShadingHelper.TransWorldPosToScreenPos(kRight.Position.ToVector3(), out kPos);
        kPos /= GUIManager.Instance.Scale;
        mb_vQueueRight.gameObject.SetActive(true);
        mb_vQueueRight.transform.localPosition = kPos + new Vector3(-6, -22, 0);

        // This is switched on for as long as the tip plays; OnTipAlphaFinish passes false to
        // switch it back off.
        BattleManager.Instance.RefreshBattleCardAreaGfx(true);

        // Init Tween.
        mb_vTipAlpha.ResetToBeginning();
        mb_vTipAlpha.PlayForward();
        mb_vTipScale.ResetToBeginning();
        mb_vTipScale.PlayForward();
    }

    public void OnTipAlphaFinish() {
        BattleManager.Instance.RefreshBattleCardAreaGfx(false);

        TutorialManager.Instance.UpdateTutorial();
    }

    public void HideQueueLeft() {
        mb_vQueueLeft.gameObject.SetActive(false);
    }

    public void HideQueueRight() {
        mb_vQueueRight.gameObject.SetActive(false);
    }

    public void HideKing() {
        mb_vKing.gameObject.SetActive(false);
    }
}
