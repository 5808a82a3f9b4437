/*
 * Drives one card slot in the battle hand. Init loads the icon and cost from the card-type config.
 * RefreshFill then moves the card between a ready stage and a filling stage as the current food
 * amount rises above or falls below its cost. While filling, a mask is shown and a fill tween runs
 * down to zero over the time the missing food should take to arrive. When the cost is reached, a
 * pop tween and a ready sound play. Clicks and drags go to the battle bottom panel by slot index,
 * and mb_bDragOut lets OnRelease tell whether the press already became a drag.
 */
using UnityEngine;


public class GUIBattleCard : GUIBase
{
    #region 组件
    public UISprite mb_vIcon = null;
    public UILabel mb_vCost = null;
    /// <summary>
    /// Slot index passed to the bottom panel's ClickCard and DragCard; nothing in this class
    /// assigns it.
    /// </summary>
    public int mb_iIndex;
    public TweenPosition mb_vPositionSelect = null;
    public GUITweenFillAmout mb_vFill = null;
    public UISprite mb_vMask = null;
    public TweenScale mb_vScaleSelect = null;
    public TweenPosition mb_vPositionBorn = null;
    public TweenScale mb_vScaleBorn = null;
    #endregion
    #region 变量
    //卡牌类型
    private int mb_iCardType = 0;
    //卡牌消耗
    private int mb_iCost = 0;
    //卡牌阶段
    public enum BattleCardStage
    {
        BCS_READYING,
        BCS_FILLING,
    }
    /// <summary>
    /// Inside RefreshFill the stage decides the move: only a READYING card can start filling, and
    /// only a FILLING card can return to ready.
    /// </summary>
    private BattleCardStage mb_eCardStage = BattleCardStage.BCS_READYING;
    //拖放标志
    private bool mb_bDragOut = false;
    #endregion
    public override void Show()
    {
        base.Show();
    }
    #region 接口
    /// <summary>
    /// 卡牌类型
    /// </summary>
    public int CardType
    {
        get { return mb_iCardType; }
        set { mb_iCardType = value; }
    }
    /// <summary>
    /// 卡牌阶段
    /// </summary>
    public BattleCardStage CardStage
    {
        get { return mb_eCardStage; }
        set { mb_eCardStage = value; }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int iCardType, int iLeft)
    {
        mb_iCardType = iCardType;
        ConfigCardType.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoCardType.GetEntryPtr(iCardType);
        mb_vIcon.spriteName = vEntry.mb_vIcon;
        mb_iCost = vEntry.mb_iCost;
        mb_vCost.text = mb_iCost.ToString();
        // The stage is forced to READYING before RefreshFill runs. A card costing more than iLeft
        // then enters filling, while an affordable card stays ready without replaying the ready
        // pop and sound.
        CardStage = BattleCardStage.BCS_READYING;
        mb_vMask.gameObject.SetActive(false);
        SetGray(false);
        //刷新次数
        RefreshFill(iLeft, false);
        //退出选择
        ResetSelect();
        //推放标志
        mb_bDragOut = false;
    }
    /// <summary>
    /// 卡牌释放
    /// </summary>
    public void OnRelease()
    {
        // A release that follows DragOut skips the click. Either way the flag and the panel's drag
        // state are cleared, so the next press starts fresh.
        if(!mb_bDragOut)
        {
            GUIBattleManager.Instance.BattleBottom.ClickCard(mb_iIndex);
            //播放点击声
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
        }
        //拖放发生了结束
        GUIBattleManager.Instance.BattleBottom.ResetDragOverFalg();
        //推放标志
        mb_bDragOut = false;
    }
    /// <summary>
    /// 拖放
    /// </summary>
    public void DragOut()
    {
        //推放标志
        mb_bDragOut = true;
        // The flag is set before the panel is told, so the release that ends this drag is not also
        // taken as a click.
        GUIBattleManager.Instance.BattleBottom.DragCard(mb_iIndex);

        //播放点击声
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CLICK2);
    }
    /// <summary>
    /// 拖放结束
    /// </summary>
    public void DragOver()
    {
        //推放标志
        mb_bDragOut = false;
    }
    /// <summary>
    /// 播放移动动画
    /// </summary>
    public void PlayAnimation()
    {
        // Duration is set on every call, so the slide always takes 0.25 s and restarts from the
        // tween's start position.
        mb_vPositionSelect.duration = 0.25f;
        mb_vPositionSelect.ResetToBeginning();
        mb_vPositionSelect.PlayForward();

        //播放蹦字声
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_FOOD_PLUS_ONE);
    }
    /// <summary>
    /// 退出选择
    /// </summary>
    public void ResetSelect()
    {
        ResetPosition();
        ResetScale();
    }
    /// <summary>
    /// 初始化位置
    /// </summary>
    private void ResetPosition()
    {
        mb_vPositionSelect.enabled = false;
        // Disables the tween and snaps the card to its from position, so a half-played slide stops
        // where it began.
        Vector3 vFrom = mb_vPositionSelect.from;
        mb_vPositionSelect.transform.localPosition = vFrom;
    }
    /// <summary>
    /// 初始化尺寸
    /// </summary>
    private void ResetScale()
    {
        mb_vScaleSelect.enabled = false;
        Vector3 vNormal = new Vector3(1f, 1f, 1f); ;
        mb_vPositionSelect.transform.localScale = vNormal; 
    }
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="iLeft"></param>
    /// <param name="bForce"></param>
    public void RefreshFill(int iLeft, bool bForce)
    {
        // Example with cost 4: a READYING card given iLeft 2 starts filling from 1 - 2/4 = 0.5,
        // and a later call with iLeft 4 returns it to ready. A FILLING card still short of its
        // cost keeps its running fill, unless bForce restarts it with the new amount.
        if (mb_eCardStage == BattleCardStage.BCS_FILLING)
        {
            if (iLeft >= mb_iCost)
            {
                ResetToReady();
            }
            else if(bForce)
            {
                ResetToFilling(iLeft);
            }
        }
        else  if (mb_eCardStage == BattleCardStage.BCS_READYING)
        {
            if (iLeft < mb_iCost)
            {
                ResetToFilling(iLeft);
            }
        }
    }
    /// <summary>
    /// 播放诞生动画
    /// </summary>
    public void PlayBorn(float fDelay)
    {
        mb_vPositionBorn.delay = fDelay;
        mb_vPositionBorn.ResetToBeginning();
        mb_vPositionBorn.PlayForward();

        mb_vScaleBorn.delay = fDelay;
        mb_vScaleBorn.ResetToBeginning();
        mb_vScaleBorn.PlayForward();
    }
    #endregion
    #region 内部逻辑
    /// <summary>
    /// 重置未准备状态
    /// </summary>
    /// <param name="iLeft"></param>
    private void ResetToFilling(int iLeft)
    {
        mb_vMask.gameObject.SetActive(true);
        // The fill starts at the fraction of the cost still missing and runs to 0, so the mask
        // shrinks as food arrives.
        mb_vFill.from = 1 - (float)(iLeft) / (float)mb_iCost;
        mb_vFill.to = 0;
        Fix64 fPlus = GUIBattleManager.Instance.BattleBottom.mb_vProcessBar.PlusPercent;
        Fix64 fInterval = BattleManager.Instance.BattleFoodAddInterval();
        //滚动时间等于当前剩余食物到消耗基数所差食物量乘以食物产出基数减去已经流逝一部分食物产出基数
        mb_vFill.duration = (float)((Fix64)(mb_iCost - iLeft) * fInterval - fPlus * fInterval);
        mb_vFill.ResetToBeginning();
        mb_vFill.PlayForward();
        mb_eCardStage = BattleCardStage.BCS_FILLING;
        SetGray(true);
    }
    /// <summary>
    /// 重置准备状态
    /// </summary>
    private void ResetToReady()
    {
        mb_vMask.gameObject.SetActive(false);
        SetGray(false);
        mb_eCardStage = BattleCardStage.BCS_READYING;
        // Replaying the select-scale tween from its start is the ready pop.
        mb_vScaleSelect.ResetToBeginning();
        mb_vScaleSelect.PlayForward();

        //播放进度条填满一格声
        ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CARD_READY);
    }
    /// <summary>
    /// 设置灰色
    /// </summary>
    /// <param name="bGray"></param>
    private void SetGray(bool bGray)
    {
        GUIHelper.SetGameObjectGray(gameObject, bGray);
        mb_vMask.color = new Color(1f, 1f, 1f, 0.5f);
    }
    #endregion
}
