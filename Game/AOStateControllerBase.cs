/*
 * State controller base that keeps one hit point trigger flag per index below
 * MAX_SKILL_HITPOINT_COUNT; flags are set and read by index and all reset to false in
 * InitStateController after the base setup.
 */
using UnityEngine;

public class AOStateControllerBase : StateControllerBase
{
    protected bool[] mb_abHitPointTriggerList = new bool[GameControllerHelper.MAX_SKILL_HITPOINT_COUNT];

    public override void InitStateController()
    {
        base.InitStateController();

        ClearHitPointTriggerList();
    }

    public override void ReUse()
    {
        base.ReUse();
    }

    /// <summary>
    /// There is no range check, so an index outside the array throws.
    /// </summary>
    public void SetHitPointTrigger(int iIndex)
    {
        mb_abHitPointTriggerList[iIndex] = true;
    }

    public bool GetHitPointTrigger(int iIndex)
    {
        return mb_abHitPointTriggerList[iIndex];
    }

    public void ClearHitPointTriggerList()
    {
        for (int i = 0; i < GameControllerHelper.MAX_SKILL_HITPOINT_COUNT; ++i)
        {
            mb_abHitPointTriggerList[i] = false;
        }
    }

}
