/*
 * Main city game state. On start it shows the main city and top bar UI, hides the card, shop and
 * existing game UI, and runs the tournament, clan-after-friendly-battle and existing game refresh
 * checks. Each tick it passes the current time to MainCityManager and holds, so it never ends on
 * its own.
 */
using UnityEngine;

public class GameStateUnitMainCity : StateUnitBase
{
    public override void Init()
    {
        mb_iStateType = GameControllerHelper.GAME_STATE_MAINCITY_UINT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        base.StateStart(vStateController, fCurrentTime, fDeltaTime);
        
        GUIMainCityManager.Instance.Show();
        GUITopBottomManager.Instance.Show();
        GUICardManager.Instance.Hide();
        GUIShopManager.Instance.Hide();
        GUIExistingGameManager.Instance.Hide();

        GUIRefreshManager.Instance.CheckTournament();
        GUIRefreshManager.Instance.CheckClanShowAfterFriendlyBattle();
        GUIRefreshManager.Instance.CheckExistingGame();
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        MainCityManager.Instance.UpdateLogic(fCurrentTime);

        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);


    }
}
