/*
 * Shows a message box in one of three layouts and runs the caller's OK or refuse callbacks when
 * the matching button is pressed. ShowDialog sets the texts, chooses which button groups are
 * visible, clears both callback lists and then shows the box. Callers must add their delegates
 * after calling ShowDialog, or the clear wipes them. While callbacks run, the static current
 * points at the dialog that raised them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIDialog : GUIAudioBase {
    public UILabel mb_vBody;
    public UILabel mb_vConfirmLabel;
    public UILabel mb_vCancelLabel;
    public GameObject mb_vConfermCancelGO;
    public GameObject mb_vConfermOkGO;
    public GameObject mb_vTipGO;
    public GameObject mb_vCloseGO;

    /// <summary>
    /// This is non-null only while a button's callbacks run. A button pressed during that time
    /// hides its dialog but runs none of its own callbacks.
    /// </summary>
    public static GUIDialog current;
    public List<EventDelegate> onClickOK = new List<EventDelegate>();
    public List<EventDelegate> onClickRefuse = new List<EventDelegate>();
    public GUIDialog() {
    }

    public void OnClick() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }

    public void OnClickBtnOK() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        // The dialog is hidden before its callbacks run, and current is cleared again once they
        // return.
        Hide();
        if (current == null) {
            current = this;
            EventDelegate.Execute(onClickOK);
            current = null;
        }
    }

    public void OnClickBtnCancel() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        Hide();
        if(current == null) {
            current = this;
            EventDelegate.Execute(onClickRefuse);
            current = null;
        }
    }

    /// <summary>
    /// sLeftTxt labels the cancel button and sRightTxt labels the confirm button. The close button
    /// is hidden unless the type asks for it.
    /// </summary>
    public void ShowDialog(string vBody, GUIHelper.GameDialogType eType, string sLeftTxt = "取消", string sRightTxt = "确定") {
        mb_vBody.text = vBody;
        mb_vCancelLabel.text = sLeftTxt;
        mb_vConfirmLabel.text = sRightTxt;
        mb_vCloseGO.SetActive(false);
        switch (eType) {
            case GUIHelper.GameDialogType.GDT_TIP:
                mb_vConfermCancelGO.SetActive(false);
                mb_vConfermOkGO.SetActive(false);
                mb_vTipGO.SetActive(true);
                break;
            case GUIHelper.GameDialogType.GDT_CONFIRM:
                mb_vConfermCancelGO.SetActive(true);
                mb_vConfermOkGO.SetActive(true);
                mb_vTipGO.SetActive(false);
                break;
            case GUIHelper.GameDialogType.GDT_BATTLE_ENERGY_LESS:
                mb_vConfermCancelGO.SetActive(true);
                mb_vConfermOkGO.SetActive(true);
                mb_vTipGO.SetActive(false);
                mb_vCloseGO.SetActive(true);
                break;
            // An unknown type returns after the texts are already changed, but before the
            // callbacks are cleared or the dialog is shown.
            default: 
                return;
        }

        // 清除回调
        onClickOK.Clear();
        onClickRefuse.Clear();

        Show();
    }
}
