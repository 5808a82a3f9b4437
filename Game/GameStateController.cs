/*
 * Top level game state controller that registers the login, loading, wait battle, battle and main
 * city state units and sets the default state type to 1.
 */
using UnityEngine;


public class GameStateController : StateControllerBase
{
    public override void InitStateController()
    {
        base.InitStateController();

        mb_eDefaultStateType = 1;
        _addStateToMap(GameControllerHelper.GAME_STATE_LOGIN_UINT_TYPEID);
        _addStateToMap(GameControllerHelper.GAME_STATE_LOADING_UINT_TYPEID);
        _addStateToMap(GameControllerHelper.GAME_STATE_WAITBATTLE_UINT_TYPEID);
        _addStateToMap(GameControllerHelper.GAME_STATE_BATTLE_UINT_TYPEID);
        _addStateToMap(GameControllerHelper.GAME_STATE_MAINCITY_UINT_TYPEID);
    }

}
