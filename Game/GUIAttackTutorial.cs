/*
 * Points at a battle card with a hand that slides from the card's slot straight up, after an
 * optional delay. Play shows the panel but hides the pointer, then DelayPlay waits, turns the
 * pointer back on and gives the card's position to Init. Init starts the tween and the animation
 * and posts a localized chat line. Hide stops a delay still pending, so a hidden panel never
 * brings its pointer back.
 */
using UnityEngine;
using System.Collections;

public class GUIAttackTutorial : GUIBase {
    public TweenPosition mb_vCardPositionTween;
    public GameObject mb_vPosition;
    public Animation mb_vAnimationComponent;

    public override void Show() {
        base.Show();
    }

    public override void Hide() {
        StopAllCoroutines();
        base.Hide();
    }

    public void Play(int iIndex, float fDelay = 0f) {
        Show();
        // The pointer stays hidden for the whole delay; DelayPlay turns it back on.
        mb_vPosition.SetActive(false);
        StartCoroutine(DelayPlay(iIndex, fDelay));
    }

    IEnumerator DelayPlay(int iIndex, float fDelay) {
        yield return new WaitForSeconds(fDelay);
        mb_vPosition.SetActive(true);
        Vector3 vFrom = GUIBattleManager.Instance.BattleBottom.FindCardPosition(iIndex);
        // Only the height changes: x is kept from the card and y is fixed at 640. For example, a
        // card at (-120, -300) slides to (-120, 640).
        Vector3 vTo = new Vector3(vFrom.x, 640, 0.0f);
        Init(vFrom, vTo);
    }

    public void Init(Vector3 vFrom, Vector3 vTo) {
        mb_vCardPositionTween.from = vFrom;
        mb_vCardPositionTween.to = vTo;
        // Init Tween.
        mb_vCardPositionTween.ResetToBeginning();
        mb_vCardPositionTween.PlayForward();

        mb_vAnimationComponent.Play("GUIAttackTutorial");

        GUIBattleManager.Instance.BattleChat.SetWord(LangLocalize.Get("开始进攻吧"), false);
    }

    public void PlayAudio() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_TUTORIAL_HAND);
    }
}
