/*
 * Face button in the quick-chat list. Init keeps the entry's face and audio names, and a click
 * shows that face in the player's own bubble before the base class sends the chat ID.
 */
using UnityEngine;

public class GUIBattleChatFaceItem : GUIBattleChatItem
{
    //名字
    private string mb_vFaceName;
    private string mb_vAudioName;
    //初始化
    public override void Init(ConfigTalkList.DataEntry vEntry)
    {
        mb_vFaceName = vEntry.mb_vFaceResName;
        mb_vAudioName = vEntry.mb_vAudioResName;
        base.Init(vEntry);
    }

    //点击回调
    public override void OnClickItem()
    {
        //播放点击声
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        GUIBattleManager.Instance.BattleChat.SetFace(mb_vFaceName, mb_vAudioName, true);
        //调用网络层发消息
        base.OnClickItem();
    }

}
