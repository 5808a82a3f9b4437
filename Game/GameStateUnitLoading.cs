/*
 * Loading game state. On start it shows the loading UI, hides the other GUI managers and plays the
 * scene's loading audio. It holds until the scene loader is idle, the player has synced and the
 * audio's returned length has elapsed since start, then sets main city as the next state. On end
 * it destroys the loading UI and refreshes the scene loader.
 */
using UnityEngine;


public class GameStateUnitLoading : StateUnitBase
{
    /// <summary>
    /// Length returned by the audio Play call, compared against system time elapsed since the state
    /// started.
    /// </summary>
    float mb_fLoadingMusicLength = 0.0f;

    float mb_fSystemStateStartTime = 0.0f;

    public override void Init()
    {
        mb_iStateType = GameControllerHelper.GAME_STATE_LOADING_UINT_TYPEID;
    }

    public override void StateStart(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime)
    {
        base.StateStart(vStateController, fCurrentTime, fDeltaTime);

        GUILoadingManager.Instance.Show();
        GUIBattleManager.Instance.Hide();
        GUITournamentManager.Instance.Hide();
        GUIMainCityManager.Instance.Hide();
        GUICardManager.Instance.Hide();
        GUIShopManager.Instance.Hide();
        GUIExistingGameManager.Instance.Hide();
        GUITopBottomManager.Instance.Hide();
        GUIMainMatchManager.Instance.Hide();
        GUIProfileManager.Instance.Hide();
        GUIRankingManager.Instance.Hide();
        GUITutorialManager.Instance.Hide();
        GUICommonManager.Instance.Hide();
        GUIClanManager.Instance.Hide();

        ConfigSceneList.DataEntry vEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(WorldManager.Instance.CurrentSceneResID);
        // Audio plays only when the scene's mb_vLoading is not the literal "xx"; otherwise the
        // length field keeps its current value.
        if (vEntry.mb_vLoading != "xx")
        {
            mb_fLoadingMusicLength =  ToolKitBaseAudioManager.Instance.Play(ToolKitBaseAudioManager.AudioChannelType.ACT_DEFAULT, vEntry.mb_vLoading, 1.0f, 1);
        }
        mb_fSystemStateStartTime = ToolKitBaseTimeManager.Instance.GetSystemTime();
    }

    public override StateProcessResult StateProcess(StateControllerBase vStateController, Fix64 fCurrentTime, Fix64 fDeltaTime, Fix64 fStateProcessTime)
    {
        base.StateProcess(vStateController, fCurrentTime, fDeltaTime, fStateProcessTime);

        // Example: started at system time 10 with a length of 4.5, the state holds at 13 and can
        // finish from 14.5, provided loading and sync are also done.
        if (ToolKitSceneLoader.Instance.IsLoading ||
            !ControlCenter.Instance.mb_vPlayer.SyncAll || 
            ToolKitBaseTimeManager.Instance.GetSystemTime() - mb_fSystemStateStartTime < mb_fLoadingMusicLength)
        {
            return StateProcessResult.PROCESS_HOLD;
        }

        vStateController.SetNextState(GameControllerHelper.GAME_STATE_MAINCITY_UINT_TYPEID);
        return StateProcessResult.PROCESS_FINISH;
    }

    public override void StateEnd(StateControllerBase vStateController, Fix64 fCurrenTime, Fix64 fDeltaTime)
    {
        base.StateEnd(vStateController, fCurrenTime, fDeltaTime);
        
        GUILoadingManager.Instance.Destroy();
        ToolKitSceneLoader.Instance.Refesh();
    }
}
