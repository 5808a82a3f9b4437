/*
 * Dialog for sending a request to join a clan with a message. Show(int, processDelegate) opens it,
 * stores the clan id and optional callback, and fills the name and flag from the clan detail info
 * held in the player's clan asset; OnSendBtnClick cleans the typed text, sends the join request,
 * hides, and then runs the callback.
 */
using UnityEngine;

public class GUIClanApply : GUIBase
{
    [SerializeField]
    public UILabel mb_vTitleLbl;
    [SerializeField]
    public UILabel mb_vTitleShadowLbl;
    
    [SerializeField]
    public UILabel mb_vClanNameLbl;
    [SerializeField]
    public UISprite mb_vIconSpr;
    [SerializeField]
    public UIInput mb_vInput;
    [SerializeField]
    public UILabel mb_vHintLbl;

    private int mb_iClanID;
    /// <summary>
    /// Optional callback from Show, run after a join request is sent; null means none.
    /// </summary>
    private processDelegate mb_vCallback;

    public delegate void processDelegate();

    public void Show(int iClanID, processDelegate func = null)
    {
        Show();
        mb_iClanID = iClanID;
        mb_vCallback = func;
        Refresh();
    }

    public void Refresh()
    {
        // With no common info loaded, the name and flag keep their previous values. The clan shown
        // comes from the player's clan detail info, not from mb_iClanID.
        if (ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanDetailInfo.CommonInfo == null)
        {
            return;
        }
        
        mb_vClanNameLbl.text = ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanDetailInfo.CommonInfo.Name;
        mb_vIconSpr.spriteName = GUIClanManager.Instance.GetFlagIcon(ControlCenter.Instance.mb_vPlayer.mb_vClanAsset.mb_vClanDetailInfo.CommonInfo.Tag);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnCancelBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        Hide();
    }

    public void OnSendBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        // Symbols are stripped and the text is passed by ref for replacement before sending;
        // writing it back puts the text actually sent into the input.
        string message = NGUIText.StripSymbols(mb_vInput.value);
        GameControllerHelper.ProcessllegalStr(ref message);
        mb_vInput.value = message;

        ToolKitNWHelper.Instance.RequestJoinClan(mb_iClanID, message);
        Hide();
        if (mb_vCallback != null)
        {
            mb_vCallback();
        }
    }
}
