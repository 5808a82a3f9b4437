/*
 * Waits between a scene change and the start of battle. On start it hides the lobby UI, shows
 * loading, may play the scene change sound and clears the background music source. Each tick it
 * holds until the scene loader is idle and the battle stage is BST_READY. It then switches the
 * stage to BST_NORMAL and sets battle as the next state: at once for replay, training or tutorial,
 * and otherwise only once BeginBattleTime is reached. On end it destroys the loading UI, renews
 * battle logic with the recovery flag and refreshes the scene loader.
 */
using UnityEngine;

public class GameStateUnitWaitBattle : StateUnitBase
{
    float mb_fLoadingMusicLength = 0.0f;

    float mb_fSystemStateStartTime = 0.0f;

    public override void Init()
    {
        mb_iStateType = GameControllerHelper.GAME_STATE_WAITBATTLE_UINT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {

        base.StateStart(vStateController, fCurrentTime, fDeltaTime);


        GUIMainCityManager.Instance.Hide();
        GUITopBottomManager.Instance.Hide();
        GUIMainMatchManager.Instance.Hide();
        GUITournamentManager.Instance.Hide();
        GUIExistingGameManager.Instance.Hide();
        GUICommonManager.Instance.Hide();
        GUIBattleManager.Instance.Hide();
        GUIClanManager.Instance.Hide();
        GUILoadingManager.Instance.Show();

        ConfigSceneList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(WorldManager.Instance.CurrentSceneResID);
        // The check uses the scene entry's mb_vLoading, but the sound played is
        // AUDIO_CHANGE_SCENE.
        if (vEntry.mb_vLoading != "xx")
        {
            ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, GameControllerHelper.AUDIO_CHANGE_SCENE, 1.0f, 1);
            mb_fLoadingMusicLength = 0f;
        }
        mb_fSystemStateStartTime = ToolKitBaseTimeManager.Instance.GetSystemTime();

        ToolKitBaseAudioManager.Instance.CleanBGMSource();

    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        if (!ToolKitSceneLoader.Instance.IsLoading && BattleManager.BattleStageType.BST_READY == BattleManager.Instance.Stage)
        {
            if (BattleManager.Instance.Replay || BattleManager.Instance.Training || BattleManager.Instance.Tutorial)
            {
                BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_NORMAL;
                vStateController.SetNextState(GameControllerHelper.GAME_STATE_BATTLE_UINT_TYPEID);
                return StateProcessResult.PROCESS_FINISH;
            }
            else
            {
                // Example: with BeginBattleTime 5000, a current ms of 4990 holds and 5003 starts
                // the battle.
                float t = ToolKitBaseTimeManager.Instance.GetCurrentMs();
                if (t >= BattleManager.Instance.BeginBattleTime)
                {
                    BattleManager.Instance.Stage = BattleManager.BattleStageType.BST_NORMAL;
                    vStateController.SetNextState(GameControllerHelper.GAME_STATE_BATTLE_UINT_TYPEID);
                    return StateProcessResult.PROCESS_FINISH;
                }
            }
        }
        return StateProcessResult.PROCESS_HOLD;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        // Here the cleanup runs before base.StateEnd rather than after it.
        GUILoadingManager.Instance.Destroy();
        ControlCenter.Instance.RenewBattleLogicInfo(WorldManager.Instance.mb_bRecovery);
        ToolKitSceneLoader.Instance.Refesh();
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);
    }
}
