/*
 * Base for quick-chat buttons. Init stores the entry ID, and a click sends it through
 * RequestBattleChat and closes the chat panel.
 */
using UnityEngine;

//战斗聊天项
public class GUIBattleChatItem : GUIBase
{

    //聊天ID
    private int mb_iChatID;

    //显示
    public override void Show()
    {
        base.Show();
    }

    //初始化
    public virtual void Init(ConfigTalkList.DataEntry vEntry)
    {
        mb_iChatID = vEntry.mb_iID;
    }

    //点击回调
    public virtual void OnClickItem()
    {
        //调用网络层发消息
        ToolKitNWHelper.Instance.RequestBattleChat(mb_iChatID);
        GUIBattleManager.Instance.BattleBottom.HideChat();
    }
}
