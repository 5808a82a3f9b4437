/*
 * Shows the first recharge offer with one button whose label, handler and look follow the player's
 * progress in that activity. Refresh finds the activity config by a fixed ID, keeps its database
 * ID, finds the player's record for it and switches on the first finish state. State 0 sends the
 * player to buy diamonds, 1 claims the reward through GetReward, and 2 shows the reward as claimed
 * and disables the button.
 */
using UnityEngine;



public class GUIFirstRecharge : GUIBase
{
    public GameObject mb_vMutliBtn;
    
    // 字段声明
    int mb_iFirstRechargeDBID;

    #region 父类方法
    
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
        Refresh();
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        // Hide plays the close click itself, so GotoShop, which calls Hide, plays both click
        // sounds.
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK1);
        base.Hide();
    }

    #endregion

    #region 公有方法

    public void GotoShop()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        GUICommonManager.Instance.OnClickBuyDiamond();
        Hide();
    }


    public void GetReward()
    {
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        ToolKitNWHelper.Instance.RequestActivityGetReward(mb_iFirstRechargeDBID, 0);
    }

    public void Refresh()
    {
        // The button parts are found by child path under mb_vMutliBtn, so renaming bg, label or
        // shadow in the prefab breaks these lookups.
        UISprite vSprite = mb_vMutliBtn.transform.Find("bg").GetComponent<UISprite>();
        UILabel vLabel= mb_vMutliBtn.transform.Find("bg/label").GetComponent<UILabel>();
        UILabel vNumber = mb_vMutliBtn.transform.Find("bg/label/shadow").GetComponent<UILabel>();
        
        UIButton vUIBtn = mb_vMutliBtn.transform.Find("bg").GetComponent<UIButton>();
        EventDelegate ed;
        Protocol.ST_ActivityConfigInfo_PB vFirstADERow =  ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.GetActivityConfigInfo(10002);
        if(vFirstADERow == null)
        {
            return;
        }
        mb_iFirstRechargeDBID = vFirstADERow.ActivityDBID;
        foreach (Protocol.ST_ActivityRecordEntry_PB vMyRecordEntry in ControlCenter.Instance.mb_vPlayer.mb_vActivityAsset.mb_vActivityRecordEntry)
        {
            if (vMyRecordEntry.ActivityDBID == mb_iFirstRechargeDBID)
            {
                // Handlers are cleared before one is added, and for state 2 none is added.
                vUIBtn.onClick.Clear();
                switch (vMyRecordEntry.FinishState[0].Z)
                {
                    case 0:
                        vLabel.text = LangLocalize.Get("前往充值");
                        vNumber.text = LangLocalize.Get("前往充值");
                        ed = new EventDelegate(this, "GotoShop");
                        vUIBtn.onClick.Add(ed);
                        break;
                    case 1:
                        vLabel.text = LangLocalize.Get("领取奖励");
                        vNumber.text = LangLocalize.Get("领取奖励");
                        ed = new EventDelegate(this, "GetReward");
                        vUIBtn.onClick.Add(ed);
                        break;
                    case 2:
                        vLabel.text = LangLocalize.Get("已领取");
                        vNumber.text = LangLocalize.Get("已领取");
                        vUIBtn.enabled = false;
                        vSprite.color = Color.gray;
                        // Colors are given as 0-255 channel values cast to float before dividing,
                        // so 124/255 is about 0.486.
                        vLabel.color = new Color((float)124/255,(float)113/255,(float)50/255);
                        vNumber.color = new Color((float)49/255,(float)29/255,(float)10/255);
                        break;
                }
                    
            }
        }
    }
    #endregion
}
