/*
 * Sends a clan-wide message from a title and a content field. Both are symbol-stripped, run
 * through the illegal-word pass and written back. Sending is refused with a warning if either is
 * blank after trimming. On success the request carries the filtered but untrimmed text, the panel
 * hides and a success line shows the time-span tip.
 */
using System;
using Protocol;
using UnityEngine;

public class GUIClanNotify : GUIBase
{
    public UIInput mb_vTitle;
    public UIInput mb_vContent;

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    public void Refresh()
    {
    }

    #region

    public void OnSendBtnClick()
    {
        string sTitleStr = NGUIText.StripSymbols(mb_vTitle.value);
        GameControllerHelper.ProcessllegalStr(ref sTitleStr);
        mb_vTitle.value = sTitleStr;

        string sContentStr = NGUIText.StripSymbols(mb_vContent.value);
        GameControllerHelper.ProcessllegalStr(ref sContentStr);
        mb_vContent.value = sContentStr;

        // Trim is used only for this blank check: a title of spaces alone is refused, while spaces
        // around real text are kept in what is sent.
        if (string.IsNullOrEmpty(sTitleStr.Trim()) ||
            string.IsNullOrEmpty(sContentStr.Trim()))
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ERROR, 1.0f);
            GUICommonManager.Instance.SetWarningLine(GUIHelper.MESSAGE_SHOULD_NOT_EMPTY_TIP, GUIHelper.WaringType.WT_WARN);
            return;
        }

        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2, 1.0f);
        ToolKitNWHelper.Instance.RequestSendClanMessage(sTitleStr, sContentStr);
        Hide();
        GUICommonManager.Instance.SetWarningLine(GUIHelper.Clan_Notify_Message_TimeSpan, GUIHelper.WaringType.WT_SUCCESS);
    }

    public void OnCloseBtnClick()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1, 1.0f);
        Hide();
    }

    #endregion
}
