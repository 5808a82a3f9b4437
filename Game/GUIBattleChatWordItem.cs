/*
 * Text button in the quick-chat list. A click puts the label's text in the player's own bubble,
 * where SetWord localizes it, before the base sends the chat ID.
 */
using UnityEngine;

public class GUIBattleChatWordItem : GUIBattleChatItem
{
    //显示文字
    public UILabel mb_vWord = null;
    
    public override void Init(ConfigTalkList.DataEntry vEntry)
    {
        mb_vWord.text = vEntry.mb_vWord;
        base.Init(vEntry);
    }

    //点击回调
    public override void OnClickItem()
    {
        //播放点击声
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);

        GUIBattleManager.Instance.BattleChat.SetWord(mb_vWord.text, true);
        //调用网络
        base.OnClickItem();
    }

}
