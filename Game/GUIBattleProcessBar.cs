/*
 * Shows the food bar. A helper owns the food amount and its fractional progress, and this
 * component turns them into slider values, a count label, a cost preview and effects. UpdateLogic
 * advances the helper; when the helper returns true, it pulses the count and plays a sound.
 * UpdateShow refreshes the sliders, runs a full-bar tween while the bar is full and plays a
 * one-shot label when the value changes there. PlayLabelOver must be called when the label tween
 * ends, or the label never plays again.
 */
using UnityEngine;

//战斗粮草进度条
public class GUIBattleProcessBar : GUIBase
{
    #region 组件

    //进度
    public UISlider mb_vProcess = null;

    //进度增量
    public UISlider mb_vProcessIncrease = null;
    //剩余
    public UILabel mb_vLeft = null;

    //剩余缩放
    public TweenScale mb_vLeftTween = null;

    //要消耗的食物
    public UISprite mb_vCostFoodSprite = null;

    //动画缩放
    public TweenScale mb_vAnimTweenScale = null;

    public TweenPosition mb_vAnimTweenPosition = null;

    //显示label
    public TweenAlpha mb_vLabelTweenAlpha = null;
    //是否正在显示动画
    bool mb_bIsPlayingAnim = false;

    //是否正在显示label
    bool mb_bIsPlayingLabel = false;
    #endregion

    private BattleProcessBarHelper mb_vProcessBarHelper = new BattleProcessBarHelper();
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 当前食物量
    /// </summary>
    public int LeftFood
    {
        get { return mb_vProcessBarHelper.LeftFood; }
        set { mb_vProcessBarHelper.LeftFood = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        mb_vProcessBarHelper.Init();
    }

    //消费食物
    public void CostLeft(int iCost)
    {
        // Nothing here clamps the amount; the helper's LeftFood setter receives the raw result.
        LeftFood -= iCost;
    }

    //增加食物
    public void AddLeft(int iAdd)
    {
        LeftFood += iAdd;
    }

    //进度百分比
    public Fix64 PlusPercent
    {
        get { return mb_vProcessBarHelper.PlusPercent; }
        set { mb_vProcessBarHelper.PlusPercent = value;}
    }
    //显示消耗
    public void ShowCardCost(int iCost)
    {
        // The preview is cost times the grid width, so a cost of 3 covers three grid cells. A cost
        // of 0 hides it, and costs above 10 only log and leave the preview as it was.
        if (iCost == 0)
        {
            mb_vCostFoodSprite.gameObject.SetActive(false);
        }
        else if (iCost <= 10)
        {
            mb_vCostFoodSprite.width = iCost * BattleProcessBarHelper.ProcessBarGridWidth;
            mb_vCostFoodSprite.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("Error: 传入卡牌消耗粮草大于10");
        }
    }

    public override void UpdateLogic(Fix64 fCurrentTime)
    {
        bool bEnter = mb_vProcessBarHelper.UpdateLogic(fCurrentTime);
        if (bEnter)
        {
            mb_vLeftTween.ResetToBeginning();
            mb_vLeftTween.PlayForward();
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_FOOD_PLUS_ONE);
        }
    }
    public override void UpdateShow(float fCurrentTime)
    {
        // The old value is kept so a change can be detected while the bar is full.
        float fValue = mb_vProcess.value;

        mb_vLeft.text = LeftFood.ToString();
        mb_vProcess.value = LeftFood / (float)BattleProcessBarHelper.ProcessBarFull;
        if (mb_vProcess.value >= 1)
        {
            if (!mb_bIsPlayingAnim)
            {
                mb_vAnimTweenScale.gameObject.SetActive(true);
                mb_vAnimTweenScale.PlayForward();
                mb_vAnimTweenPosition.PlayForward();
                mb_bIsPlayingAnim = true;
            }

            // The label plays only when the value changed this frame while full and no label is
            // already running.
            if (mb_vProcess.value != fValue)
            {
                if (!mb_bIsPlayingLabel)
                {
                    PlayLabel();
                }
            }
        }
        else
        {
            // Dropping below full resets both tweens, so the next time the bar fills they replay
            // from the start.
            mb_bIsPlayingAnim = false;
            mb_vAnimTweenScale.gameObject.SetActive(false);
            mb_vAnimTweenScale.ResetToBeginning();
            mb_vAnimTweenPosition.ResetToBeginning();
        }

        // The increase slider runs ahead by a tenth of PlusPercent. For example, with a full bar
        // of 10, LeftFood 4 and PlusPercent 0.5 it shows 0.4 + 0.05 = 0.45.
        mb_vProcessIncrease.value = (float)((Fix64)LeftFood / (Fix64)BattleProcessBarHelper.ProcessBarFull + mb_vProcessBarHelper.PlusPercent * (Fix64)0.1f);
        
    }

    void PlayLabel()
    {
        // The flag blocks UpdateShow from restarting the label until PlayLabelOver clears it.
        mb_bIsPlayingLabel = true;
        mb_vLabelTweenAlpha.gameObject.SetActive(mb_bIsPlayingLabel);
        mb_vLabelTweenAlpha.ResetToBeginning();
        mb_vLabelTweenAlpha.PlayForward();
    }
    /// <summary>
    /// 播完label回调
    /// </summary>
    public void PlayLabelOver()
    {
        mb_bIsPlayingLabel = false;
        mb_vLabelTweenAlpha.gameObject.SetActive(mb_bIsPlayingLabel);
    }
}
