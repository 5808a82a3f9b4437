/*
 * Tracks one recharge attempt as a state machine with a timeout. BeginRecharge enters PRE, creates
 * a new transaction ID from the current clock ticks and allows 10 time units. BeginRecharging
 * moves to RECHARGING and allows 60. UpdateLogic switches to TIMEOUT once the time passed in
 * exceeds the last state-change time plus that limit, and entering TIMEOUT clears the ID.
 * CanRecharge compares a given ID with the stored one.
 */
using System;


public class RechargeManager
{
    /// <summary>
    /// 充值中转单号
    /// </summary>
    public ulong     mb_ulTransactionID          = 0;
    /// <summary>
    /// 当前充值状态
    /// </summary>
    public GameControllerHelper.RechargeState    mb_eState = global::GameControllerHelper.RechargeState.RECHARGE_STATE_NONE;
    /// <summary>
    /// 上次设置状态时间
    /// </summary>
    public float     mb_fLastSetStateTime        = 0;
    /// <summary>
    /// 状态超时
    /// </summary>
    public int       mb_iTimeOut = 0;

    private static RechargeManager instance = new RechargeManager();

    public static RechargeManager Instance
    {
        get 
        { 
            return instance; 
        }
    }

    /// <summary>
    /// 重置充值管理器
    /// </summary>
    public void     Init() 
    {
        mb_ulTransactionID          = 0;
        mb_eState = global::GameControllerHelper.RechargeState.RECHARGE_STATE_NONE;
        mb_fLastSetStateTime        = 0;
        mb_iTimeOut                 = 0;
    }

    /// <summary>
    /// 是否可以充值
    /// </summary>
    public bool     CanRecharge(ulong ulTransactionID) 
    { 
        return ulTransactionID == mb_ulTransactionID;
    }

    public void BeginRecharge()
    {
        _setCurrentState(global::GameControllerHelper.RechargeState.RECHARGE_STATE_PRE);
    }

    public void BeginRecharging()
    {
        _setCurrentState(global::GameControllerHelper.RechargeState.RECHARGE_STATE_RECHARGING);
    }

    public void FinishRecharge()
    {
        _setCurrentState(global::GameControllerHelper.RechargeState.RECHARGE_STATE_FINISH);
    }

    public bool IsRecharge()
    {
        return mb_eState == global::GameControllerHelper.RechargeState.RECHARGE_STATE_PRE || mb_eState == global::GameControllerHelper.RechargeState.RECHARGE_STATE_RECHARGING;
    }

    public bool IsTimeOut()
    {
        return mb_eState == global::GameControllerHelper.RechargeState.RECHARGE_STATE_TIMEOUT;
    }

    /// <summary>
    /// 设置当前状态
    /// </summary>
    private void _setCurrentState(GameControllerHelper.RechargeState eState)
    {
        // The timestamp comes from GetSystemTime, so UpdateLogic must be given times from the same
        // clock.
        mb_fLastSetStateTime = ToolKitBaseTimeManager.Instance.GetSystemTime();
        mb_eState = eState;
        switch(mb_eState)
        {
            case global::GameControllerHelper.RechargeState.RECHARGE_STATE_PRE:
                {
                    // Every entry into PRE creates a new ID, so calling BeginRecharge again
                    // replaces the ID and restarts the 10-unit window.
                    mb_ulTransactionID = (ulong)DateTime.Now.Ticks;
                    mb_iTimeOut = 10;
                }break;
            case global::GameControllerHelper.RechargeState.RECHARGE_STATE_RECHARGING:
                {
                    mb_iTimeOut = 60;
                }break;
            // FINISH matches no case, so it keeps the transaction ID and the last timeout.
            // UpdateLogic ignores FINISH, so that state never times out.
            case global::GameControllerHelper.RechargeState.RECHARGE_STATE_NONE:
            case global::GameControllerHelper.RechargeState.RECHARGE_STATE_TIMEOUT:
                {
                    mb_ulTransactionID = 0;
                    mb_iTimeOut = 0;
                    mb_fLastSetStateTime = 0;
                }break;
        }
    }

    public void UpdateLogic(float fCurrentTime)
    {
        switch (mb_eState)
        {
            case global::GameControllerHelper.RechargeState.RECHARGE_STATE_PRE:
            case global::GameControllerHelper.RechargeState.RECHARGE_STATE_RECHARGING:
                {
                    // Strictly greater than: with the state set at 100 in PRE and a limit of 10, a
                    // time of 110 still waits and 110.5 times out.
                    if(fCurrentTime > mb_fLastSetStateTime + mb_iTimeOut)
                    {
                        _setCurrentState(global::GameControllerHelper.RechargeState.RECHARGE_STATE_TIMEOUT);
                    }
                }break;
        }
    }
}
