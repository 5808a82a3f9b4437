/*
 * Battle game state. On start it shows the tutorial or opening UI for a new battle, or goes
 * straight to the fight UI when an offline battle is being recovered. Each tick it runs
 * BattleManager logic and holds, so leaving this state has to be triggered elsewhere.
 */
using UnityEngine;

public class GameStateUnitBattle : StateUnitBase
{
    public override void Init()
    {
        mb_iStateType = GameControllerHelper.GAME_STATE_BATTLE_UINT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        base.StateStart(vStateController, fCurrentTime, fDeltaTime);
        if (!BattleManager.Instance.NeedReoverBattleOffline)
        {
            if (BattleManager.Instance.Tutorial)
                GUIBattleManager.Instance.ShowTutorial();
            else
                GUIBattleManager.Instance.ShowOpening();
        }
        else
        {
             GUIBattleManager.Instance.ShowFight();
        }
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        BattleManager.Instance.UpdateLogic();

        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);
    }

}
