/// <summary>
/// 新手训练对话框
/// </summary>
public class GUITrainingDialog : GUIBase
{
    public override void Show()
    {
        base.Show();
    }

    //! 点击确定
    public void OnClickConfirm()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                              GameControllerHelper.AUDIO_CLICK2);
        // Starts the training battle without hiding this dialog; only Cancel hides it.
        TrainingManager.Instance.StartTrainingFight();
    }

    //! 点击取消
    public void OnClickCancel()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
                                              GameControllerHelper.AUDIO_CLICK1);
        // Cancel only hides the dialog and changes no training state.
        Hide();
    }
}
