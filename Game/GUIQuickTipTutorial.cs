/*
 * After 4.5 seconds, reveals a tip, shows the panel and asks the battle GUI to show its fight
 * display. A click plays a sound, hides the panel and advances the tutorial.
 */
using UnityEngine;
using System.Collections;

public class GUIQuickTipTutorial : GUIBase {
    public GameObject mb_vTip;

    public override void Show() {
        base.Show();
    }

    public void Play() {
        mb_vTip.SetActive(false);
        // Unity can't start a coroutine on an inactive GameObject. In that case Play only hides
        // the tip.
        if (gameObject.activeSelf) {
            StartCoroutine(StartDelay());
        }
    }

    IEnumerator StartDelay() {
        yield return new WaitForSeconds(4.5f);
        mb_vTip.SetActive(true);
        Show();

        GUIBattleManager.Instance.ShowFight();
    }

    public void OnClick() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        Hide();

        TutorialManager.Instance.UpdateTutorial();
    }
}
