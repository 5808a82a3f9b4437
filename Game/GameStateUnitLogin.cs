/*
 * Login game state. It shows the login UI and requests the server list on start, holds on every
 * tick without ever finishing itself, and hides the login UI on end, so another part of the
 * program has to change the state.
 */
using UnityEngine;

public class GameStateUnitLogin : StateUnitBase
{
    public override void Init()
    {
        mb_iStateType = GameControllerHelper.GAME_STATE_LOGIN_UINT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        base.StateStart(vStateController, fCurrentTime, fDeltaTime);

        GUILoginManager.Instance.Show();
        ToolKitNWHelper.Instance.LoadServerList();
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);

        GUILoginManager.Instance.Hide();
    }

}
