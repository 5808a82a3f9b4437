/*
 * Tracks a battle resource meter of whole units that refills by one unit per interval until it
 * reaches ProcessBarFull. Init seeds the meter and the refill clock, CostLeft and AddLeft change
 * it from game actions, and UpdateLogic is polled with the current time to add units and to report
 * the fractional progress toward the next one through PlusPercent.
 */
using UnityEngine;

/**
 * @class		BattleProcessBarHelper
 * @brief		the helper class for battle input process bar.
 */
public class BattleProcessBarHelper
{
    public static readonly int ProcessBarStart = 5;  // default value is 5.
    public static readonly int ProcessBarFull = 10;

    public static readonly int ProcessBarGridWidth = 49;

    int mb_iLeft;

    Fix64 mb_fLastPlusTime;
    Fix64 mb_fPlusPercent;

    public int LeftFood
    {
        get { return mb_iLeft; }
        set
        {
            // Values above ProcessBarFull are clamped to it, so AddLeft(5) at 8 gives 10. Lower
            // values are stored as given.
            if (value > ProcessBarFull)
            {
                mb_iLeft = ProcessBarFull;
            }
            else
            {
                mb_iLeft = value;
            }
        }
    }

    /// <summary>
    /// Inits this instance.Note:you need reset call it when battle init the first round.
    /// </summary>
    public void Init()
    {
        LeftFood = ProcessBarStart;
        // The refill clock starts here, so the first unit is added one full interval after Init.
        mb_fLastPlusTime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();

        PlusPercent = Fix64.Zero;
    }

    public void CostLeft(int iCost)
    {
        LeftFood -= iCost;
    }

    public void AddLeft(int iAdd)
    {
        LeftFood += iAdd;
    }

    public Fix64 PlusPercent
    {
        get { return mb_fPlusPercent; }
        set
        {
            mb_fPlusPercent = value;
        }
    }

    public bool UpdateLogic(Fix64 fCurrentTime)
    {
        if (LeftFood < ProcessBarFull)
        {
            // The comparison is strict. With an interval of 2 and the last unit added at 10, a
            // call at 12 only sets PlusPercent to 1, and a call at 12.1 adds the unit.
            if (fCurrentTime > mb_fLastPlusTime + BattleManager.Instance.BattleFoodAddInterval())
            {
                LeftFood += 1;
                // The refill clock restarts from the actual call time, not from the scheduled
                // time, so any lateness in polling shifts every later refill.
                mb_fLastPlusTime = fCurrentTime;
                PlusPercent = Fix64.Zero;

                return true;
            }
            else
            {
                // Progress is elapsed time over the interval. With last=10, interval=2 and
                // current=11, this gives 0.5.
                PlusPercent = (fCurrentTime - mb_fLastPlusTime) / BattleManager.Instance.BattleFoodAddInterval();
                return false;
            }
        }
        else
        {
            // While the meter is full, neither the clock nor PlusPercent changes. After a cost,
            // the next unit can therefore arrive at once if an interval has already passed.
            return false;
        }
    }
}
