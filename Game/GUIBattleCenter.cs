/*
 * Shows the timed banners in the middle of the battle screen: the 60- and 30-second warnings,
 * double food, battle ending, sudden death, extra time and a per-second countdown. Show hides
 * every label first. Each Show method then plays a named clip on the shared Animation component
 * through PlayAnim. It also starts coroutines that hide the label after a fixed wait, chaining
 * follow-up banners where needed. Clip speed and the countdown tick both follow BattleManager's
 * BattleScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



//战斗中间提示
public class GUIBattleCenter : GUIBase
{
     public UILabel mb_vLeftTime;

     public UILabel mb_vLeftTimeLabel;

     public UILabel mb_vDoubleFood;

     public UISprite mb_vDoubleFoodIcon;

     public UILabel mb_vBattleEndingTips;

     public UILabel mb_vDownCount;

     public UILabel mb_vSuddenDeathTips;

     public Animation mb_vAnimationComponent = null;

    public override void Show()
    {
        base.Show();

        mb_vLeftTime.gameObject.SetActive(false);
        mb_vLeftTimeLabel.gameObject.SetActive(false);

        mb_vDoubleFood.gameObject.SetActive(false);
        mb_vDoubleFoodIcon.gameObject.SetActive(false);

        mb_vBattleEndingTips.gameObject.SetActive(false);

        mb_vDownCount.gameObject.SetActive(false);

        mb_vSuddenDeathTips.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Timeline from this call: the 60 label, warning sound and BGMT_60s music data load at once.
    /// After 2 s the double-food banner plays and the time label hides. After 4 s the double-food
    /// label hides.
    /// </summary>
    public void Show60sTips()
    {
        mb_vLeftTime.color = new Color(1, 0.42f, 0);
        mb_vLeftTime.text = "60";
        mb_vLeftTimeLabel.text = LangLocalize.Get("秒倒计时");
        PlayAnim("GUIBattleCenterLeftTime");

        //播放60秒胜利
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_60S_LEFT);

        StartCoroutine(ShowDoubleFood());
        StartCoroutine(HideLeftTime());

        ToolKitBaseAudioManager.Instance.LoadLogicData(2, ToolKitBaseHelper.BGMType.BGMT_60s);
    }

    private  IEnumerator HideLeftTime()
    {
        yield return new WaitForSeconds(2f);
        mb_vLeftTime.gameObject.SetActive(false);
        mb_vLeftTimeLabel.gameObject.SetActive(false);
    }

    private  IEnumerator ShowDoubleFood()
    {
        yield return new WaitForSeconds(2f);
        PlayAnim("GUIBattleCenterDoubleFood");
        StartCoroutine(HideDoubleFood());

    }

    private  IEnumerator HideDoubleFood()
    {
        yield return new WaitForSeconds(2f);
        mb_vDoubleFood.gameObject.SetActive(false);
    }

    public void Show30sTips()
    {
        mb_vLeftTime.color = new Color(1, 1f, 0.75f);
        mb_vLeftTime.text = "30";
        mb_vLeftTimeLabel.text = LangLocalize.Get("秒倒计时");
        PlayAnim("GUIBattleCenterLeftTime");

        StartCoroutine(HideLeftTime());
    }

    //显示战斗即将结束
    public void ShowBattleEndingTips()
    {
        PlayAnim("GUIBattleCenterBattleEndingTips");
        StartCoroutine(HideBattleEndingTips());

        //播放战斗即将结束
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_BATTLE_ENDING);
    }

    private IEnumerator HideBattleEndingTips()
    {
        yield return new WaitForSeconds(2f);
        mb_vBattleEndingTips.gameObject.SetActive(false);
    }

   
    /// <summary>
    /// ShowDownCount and DownCount call each other. Each tick shows iCount, waits one second times
    /// BattleScale, then shows iCount - 1, until the count reaches 0 and the label is hidden. The
    /// early return ends the chain once the battle is in clean-up or has ended.
    /// </summary>
    public void ShowDownCount(int iCount)
    {
        //game over or clean up stage, count down hide
        if (BattleManager.Instance.Stage == BattleManager.BattleStageType.BST_CLEAN_UP ||
            BattleManager.Instance.Stage == BattleManager.BattleStageType.BST_END)
        {
            return;
        }
        mb_vDownCount.gameObject.SetActive(true);
        mb_vDownCount.text = iCount.ToString();
        StartCoroutine(DownCount(iCount));

        float fG = 0f, fB = 0f;

        // Green and blue shrink with the count, so the number reddens. At 10 the colour is (1, 1,
        // 0.90), at 5 it is (1, 0.5, 0.45), and at 1 it is (1, 0.1, 0.09).
        fG = (255f * (iCount / 10f)) / 255f;//(0小时变化0 1/10时间变化value。1/0变化1.0)
        fB = (230f * (iCount / 10f)) / 255f;//应该是255 但是不做改变

        mb_vDownCount.color = new Color(1, fG, fB);
        
        PlayAnim("GUIBattleCenterDownCount");
        ToolKitBaseAudioManager.Instance.Play(
            ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT,
            LangLocalize.Get("音效_通用_倒计时" + iCount + "_玩家t"));
    }

    private  IEnumerator DownCount(int iCount)
    {
        yield return new WaitForSeconds(1f * (float)BattleManager.Instance.BattleScale);
        iCount--;
        
        if (iCount > 0)
        {
            ShowDownCount(iCount);
        }
        else
        {
            mb_vDownCount.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Two seconds after the sudden-death clip starts, the extra-time +60 banner takes over the
    /// left-time label, and the sudden-death label hides at the same moment.
    /// </summary>
    public void ShowSuddenDeathTips()
    {
        PlayAnim("GUIBattleCenterSuddenDeathTips");
        StartCoroutine(ShowExtraTimeTips());
        StartCoroutine(HideSuddenDeathTips());

        //播放 对方不服气，要求回到主域
        ToolKitBaseAudioManager.Instance.LoadLogicData(2, ToolKitBaseHelper.BGMType.BGMT_ADD);

    }
    
    private  IEnumerator HideSuddenDeathTips()
    {
        yield return new WaitForSeconds(2f);
        mb_vSuddenDeathTips.gameObject.SetActive(false);
    }

    private  IEnumerator ShowExtraTimeTips()
    {
        yield return new WaitForSeconds(2f);
        mb_vLeftTime.text = "+60";
        mb_vLeftTimeLabel.text = LangLocalize.Get("秒额外加时");
        PlayAnim("GUIBattleCenterLeftTime");
        StartCoroutine(HideLeftTime());
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_ADD_TIME);

    }

    private void PlayAnim(string vName)
    {
        var vAnimationState = mb_vAnimationComponent[vName];
        // Speed is the inverse of BattleScale, so a scale of 2 plays the clip at half speed. vName
        // must name a clip on mb_vAnimationComponent, or the state lookup has nothing to set.
        vAnimationState.speed = 1f / (float)BattleManager.Instance.BattleScale;
        mb_vAnimationComponent.Play(vName);
    }


}
