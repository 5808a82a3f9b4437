/*
 * Plays the opening welcome sequence. Play shows the panel with the tutor and content hidden and
 * every tween disabled. After 4.5 seconds, DelayPlay activates them, sets the localized welcome
 * text and restarts all ten tweens at once. OnTutorTweenFinish hides the panel and advances the
 * tutorial. Hide stops a delay still pending, so a hidden panel does not come back.
 */
using UnityEngine;
using System.Collections;

public class GUIFirstTutorial : GUIBase {
    public GameObject mb_vTutor;
    public GameObject mb_vContent;
    public TweenRotation mb_vTutorTween;
    public TweenPosition mb_vTutorTweenPosition;
    public TweenRotation mb_vTutorTweenBack;
    public TweenPosition mb_vTutorTweenBackPosition;
    public TweenAlpha mb_vBg;
    public TweenScale mb_vContentScale;
    public TweenScale mb_vContent1Tween;
    public TweenAlpha mb_vContent1Alpha;
    public TweenScale mb_vContent2Tween;
    public TweenAlpha mb_vContent2Alpha;
    public UILabel mb_vWelcomeContent;

    public override void Show() {
        base.Show();
    }

    public void Play() {
        Show();

        mb_vTutor.SetActive(false);
        mb_vContent.SetActive(true);
        mb_vContent.SetActive(false);
        // Disabled NGUI tweens don't advance, so nothing animates during the delay. PlayForward
        // enables each tween again later.
        mb_vTutorTween.enabled = false;
        mb_vTutorTweenPosition.enabled = false;
        mb_vBg.enabled = false;
        mb_vContent1Tween.enabled = false;
        mb_vContent1Alpha.enabled = false;
        mb_vContent2Tween.enabled = false;
        mb_vContent2Alpha.enabled = false;
        mb_vTutorTweenBack.enabled = false;
        mb_vTutorTweenBackPosition.enabled = false;
        mb_vContentScale.enabled = false;

        // Stopping first means repeated Play calls don't stack delays; only the latest 4.5-second
        // countdown runs.
        StopAllCoroutines();
        StartCoroutine(DelayPlay());
    }

    public override void Hide() {
        StopAllCoroutines();
        base.Hide();
    }

    /// <summary>
    /// after a delay time, show the tutorial.
    /// </summary>
    private IEnumerator DelayPlay() {
        yield return new WaitForSeconds(4.5f);
        Init();
        Show();

        // Init Tween.
        mb_vTutorTween.ResetToBeginning();
        mb_vTutorTween.PlayForward();
        mb_vTutorTweenPosition.ResetToBeginning();
        mb_vTutorTweenPosition.PlayForward();
        mb_vBg.ResetToBeginning();
        mb_vBg.PlayForward();
        mb_vContent1Tween.ResetToBeginning();
        mb_vContent1Tween.PlayForward();
        mb_vContent1Alpha.ResetToBeginning();
        mb_vContent1Alpha.PlayForward();
        mb_vContent2Tween.ResetToBeginning();
        mb_vContent2Tween.PlayForward();
        mb_vContent2Alpha.ResetToBeginning();
        mb_vContent2Alpha.PlayForward();

        mb_vTutorTweenBack.ResetToBeginning();
        mb_vTutorTweenBack.PlayForward();
        mb_vTutorTweenBackPosition.ResetToBeginning();
        mb_vTutorTweenBackPosition.PlayForward();
        mb_vContentScale.ResetToBeginning();
        mb_vContentScale.PlayForward();
    }

    public void Init() {
        mb_vTutor.SetActive(true);
        mb_vContent.SetActive(true);

        mb_vWelcomeContent.text = LangLocalize.Get("欢迎来到全民三国大战!");
    }

    public void OnTutorTweenFinish() {
        Hide();

        TutorialManager.Instance.UpdateTutorial();
    }
}
