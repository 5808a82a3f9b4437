/*
 * Scene-level singleton that boots every game subsystem in a fixed order at Start and then drives
 * them each frame. Per frame it runs a time-throttled group of UI, audio and recharge updates,
 * followed by unthrottled network, clock and game-state updates. It also provides the battle
 * camera and map alignment and a shutdown path that returns the game to the clear state. Other
 * code reaches it through Instance, which finds the scene component lazily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ControlCenter : MonoBehaviour
{
    #region Singleton
    [HideInInspector]
    public static bool mb_bIsIOSReviewVersion = false;

    private static ControlCenter instance;
    public static ControlCenter Instance
    {
        get
        {
            if (instance == null)
            {
                // The lookup runs only while the cached reference is null, so the scene search
                // happens once unless the component is destroyed.
                instance = UnityEngine.Object.FindObjectOfType<ControlCenter>();
            }
            return instance;
        }
    }
    #endregion

    [HideInInspector] public static LangLocalize.E_LOCALLANG mb_sLocalLang = LangLocalize.E_LOCALLANG.Bahasa;

    public GameStateController mb_vGameStateController;

    public ShadingCamera mb_vCamera;

    public PlayerAsset mb_vPlayer;

    public GameServerConfigAsset mb_vGameServerConfig;

    public SingleDataAsset mb_vSingleDataAsset;

    public GameObject mb_vLauncher;

    private float mb_fLastUpdateTime;

    [HideInInspector]
    public AndrSDK mb_AndrSDK;

    void Start()
    {
        OnStart();
    }

    void Update()
    {
        OnUpdate();

        DispatchKeyDown();
    }

    void DispatchKeyDown()
    {

        if (Input.GetKey(KeyCode.Escape))
        {
        }
    }

    System.Collections.IEnumerator AndrSDKExitSDKCD()
    {
        yield return null;
    }

    void FixedUpdate()
    {
    }

    [HideInInspector]
    public bool mb_bSyncALL = true;

    /// <summary>
    /// Initialization order matters. Math, database, config and cache come before gameplay
    /// managers, GUI comes after them, and the state controller starts last so any state it enters
    /// sees ready subsystems.
    /// </summary>
    public void OnStart()
    {
        ToolkitBaseMathFix64Manager.Instance.Init();

        ToolKitBaseDBManager.Instance.Init();

        ConfigHelper.InitCache();

        ToolKitBaseEventLogManager.Instance.Init();

        ToolKitBaseCacheManager.Instance.Init();

        ToolKitBasePrefabPoolManager.Instance.Init();

        ToolKitBaseAudioManager.Instance.Init();

        StateUnitFactory.Instance.Init();
        WorldManager.Instance.Init();

        SkillManager.Instance.Init();
        BuffManager.Instance.Init();
        LogicEventManager.Instance.Init();
        SkillEventManager.Instance.Init();

        ShadingSceneManager.Instance.Init();
        ShadingGfxManager.Instance.Init();

        NetworkManager.Instance.Init();
        ToolKitNWHelper.Instance.Init();
        KeyFrameEventManager.Instance.Init();

        TrainingManager.Instance.Init();
        TutorialManager.Instance.Init();

        SpawnManager.Instance.Init();

        AIControllerFactory.Instance.Init();
        ActiveObjectFilterManager.Instance.Init();
        NPCManager.Instance.Init();
        PreNPCManager.Instance.Init();

        SpellManager.Instance.Init();
        BulletManager.Instance.Init();
        TriggerManager.Instance.Init();

        RechargeManager.Instance.Init();

        //GUI
        GUIFactory.Instance.Init();
        GUIManager.Instance.Init();

        mb_vGameStateController.InitStateController();
        // The game starts in the clear state, timestamped with the process clock that
        // UpdateController later receives.
        mb_vGameStateController.FixCurrentState(GameState.GAME_STATE_CLEAR, ToolKitBaseTimeManager.Instance.GetProcessTimeFix64());

        var vCameraObj = GameObject.Find("GameCamera");
        if (null == vCameraObj)
        {
            ToolKitBaseDebugManager.LogError("Can't Find Game Camera");
            // When no object named "GameCamera" exists, setup stops here. The launcher object
            // stays active and the SDK setup coroutine is never started.
            return;
        }

        mb_vLauncher.SetActive(false);

        StartCoroutine(CallSDKInitOnNextFrame(vCameraObj));
    }

    System.Collections.IEnumerator CallSDKInitOnNextFrame(GameObject vCameraObj)
    {
        // Yielding once delays SDK setup by one frame, after every other Start has run.
        yield return 0;

        SDKInit(vCameraObj);
    }

    void SDKInit(GameObject vCameraObj)
    {
    }

    public void OnUpdate()
    {
        var fCurrentTime = ToolKitBaseTimeManager.Instance.GetSystemTime();
        // The throttle gap scales with Time.timeScale. If the interval were 0.1 at timeScale 0.5,
        // the gap would be 0.05 s. At timeScale 0 the gap is zero, so the group runs whenever the
        // system time advances.
        var fUpdateDeltaDuration = (float)GameControllerHelper.MAX_APP_UPDATE_INTERVAL * Time.timeScale;
        if (fCurrentTime > (mb_fLastUpdateTime + fUpdateDeltaDuration))
        {
            // The stamp is the current time, not the previous stamp plus the gap, so missed slots
            // are not made up.
            mb_fLastUpdateTime = fCurrentTime;

            ToolKitBaseDebugManager.Instance.OnUpdate();
            ToolKitBaseAudioManager.Instance.Update(fCurrentTime);
            GUIManager.Instance.UpdateShow(fCurrentTime);
            GUIRefreshManager.Instance.UpdateLogic();
            RechargeManager.Instance.UpdateLogic(fCurrentTime);
            GUICommonManager.Instance.UpdateLogic();
        }

        // Network and game-state logic run every frame, outside the throttle.
        NetworkManager.Instance.Update();

        // The time manager is advanced before the process time is read, so the state controller
        // gets this frame's time.
        ToolKitBaseTimeManager.Instance.UpdateLogic();
        Fix64 fnowtime = ToolKitBaseTimeManager.Instance.GetProcessTimeFix64();
        mb_vGameStateController.UpdateController(fnowtime);
    }

    /**
	 * @func		RenewBattleLogicInfo
	 * @brief		Align battle settings
     * @param[in]	bool bRecovery:是否是battle断线恢复。true、恢复；false、新的battle
	 */
    public void RenewBattleLogicInfo(bool bRecovery)
    {
        // Centers the camera on the world center, then resets the camera and the map with the same
        // side flag so view and map orientation agree.
        Vector3 vCenter = WorldManager.Instance.mb_vCenter.ConvertToVec3();

        mb_vCamera.SetCenter(vCenter);

        mb_vCamera.ResetCamera(BattleManager.Instance.LogicBlueSide()); // blue side follow true, red side follow false
        WorldManager.Instance.ResetMap(BattleManager.Instance.LogicBlueSide()); //blue side follow true, red side follow false 
    }

    public void OnApplicationPause(Boolean isPause)
    {
        // Ends the analytics session when the app is paused and starts a new one on resume.
        if (isPause)
        {
            TalkingDataGA.OnEnd();
        }
        else
        {
            TalkingDataGA.OnStart(TalkingDataGA.APP_ID_CHINESE, "Default");
        }
    }

    public void OnApplicationQuit()
    {
        TalkingDataGA.OnEnd();
    }

    public void ExitGame()
    {
        // Teardown runs from network to world to battle to GUI to audio, so the connection is
        // closed before the world and battle state it feeds are reset.
        NetworkManager.Instance.ExitGame();
        WorldManager.Instance.ResetWorld();
        BattleManager.Instance.Reuse();
        GUIManager.Instance.Exit();
        ToolKitBaseAudioManager.Instance.Exit();

        // -1 marks that no scene resource is loaded.
        WorldManager.Instance.CurrentSceneResID = -1;

        mb_vPlayer = null;

        // Forcing the clear state puts the game back where OnStart left it.
        mb_vGameStateController.FixCurrentState(GameState.GAME_STATE_CLEAR, ToolKitBaseTimeManager.Instance.GetProcessTimeFix64());
    }
}
