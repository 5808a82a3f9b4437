/*
 * Lets the player choose a name. The input is stripped of NGUI markup and passed through the
 * illegal-string filter. Only a name left unchanged by that, non-empty and without '*' is sent as
 * a rename request. Result reads the server's reply code: on success it commits the name and hides
 * the dialog, and for each failure it flashes the matching tip.
 */
using UnityEngine;

public class GUIRenameDialog : GUIBase {
    public UIInput mb_vName;
    public UILabel mb_vTip;
    public TweenAlpha mb_vTween;

    public override void Show() {
        base.Show();
    }

    public void IlegalStrFilter() {
        string name = NGUIText.StripSymbols(mb_vName.value);
        GameControllerHelper.ProcessllegalStr(ref name);
        mb_vName.value = name;
    }

    public void OnClickConfirm() {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        string name = NGUIText.StripSymbols(mb_vName.value);
        GameControllerHelper.ProcessllegalStr(ref name);
        // If filtering changed anything, or the name holds an asterisk (typed or produced by the
        // filter), a warning is shown. The input is then replaced with the filtered text, so a
        // second confirm can succeed. For example, "[ff0000]Bob" strips to "Bob" and is rejected
        // once.
        if (name != mb_vName.value || name.Contains("*")) {
            GUICommonManager.Instance.SetWarningLine(GUIHelper.ILLEGAL_INPUT_TIP,GUIHelper.WaringType.WT_WARN);
            mb_vName.value = name;
            return;
        }
        
        string strName = name;
        // An empty name never reaches the server; the same too-short tip the server would trigger
        // is shown here instead.
        if (strName != string.Empty) {
            ToolKitNWHelper.Instance.RequestPlayerRename(strName);
        } else {
            mb_vTip.text = GUIHelper.NAME_TOO_SHORT;
            mb_vTween.ResetToBeginning();
            mb_vTween.PlayForward();
        }
    }

    public void Result(int iResult) {
        switch ((ResultDefine)iResult) {
            case ResultDefine.RE_SUCCESS:
                // On success the player moves past the naming state, and CharName is copied from
                // RealName rather than from the input field.
                ControlCenter.Instance.mb_vPlayer.PlayerState = GameControllerHelper.PlayerState.PS_AFTER_NAME;
                ControlCenter.Instance.mb_vPlayer.CharName = ControlCenter.Instance.mb_vPlayer.RealName;
                GUITopBottomManager.Instance.RefreshLevel();
                Hide();
                break;
            case ResultDefine.RE_NAME_ALREADY_USED:
                mb_vTip.text = GUIHelper.NAME_ALREADY_USED;
                mb_vTween.ResetToBeginning();
                mb_vTween.PlayForward();
                break;
            case ResultDefine.RE_NAME_TOO_SHORT:
                mb_vTip.text = GUIHelper.NAME_TOO_SHORT;
                mb_vTween.ResetToBeginning();
                mb_vTween.PlayForward();
                break;
            case ResultDefine.RE_NAME_TOO_LONG:
                mb_vTip.text = GUIHelper.NAME_TOO_LONG;
                mb_vTween.ResetToBeginning();
                mb_vTween.PlayForward();
                break;
            case ResultDefine.RE_NAME_INVALID:
            case ResultDefine.RE_NAME_ILLEGAL:
                mb_vTip.text = GUIHelper.NAME_INVLIAD;
                mb_vTween.ResetToBeginning();
                mb_vTween.PlayForward();
                break;
            // Codes not listed leave the dialog open and show no message.
            default:
                break;
        }
    }
}
