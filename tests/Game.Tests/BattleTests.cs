using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The least of the boot scene that ControlCenter.OnStart needs (gaps/data.md §4.6, §6), built as the
/// host builds it: a run folder with GameLogicData.db3 made from data/GameLogicData.sql and SinLut.txt,
/// the views of data/views, the pool lists of data/pools.txt, the scene objects the code finds by name,
/// then ControlCenter activated so its Start runs OnStart. Built once per process: a test that builds it is an
/// [OwnProcessFact], so that it starts from a clean game whatever ran before it.
/// </summary>
public static class BattleBoot
{
    public static readonly List<string> Errors = new List<string>();
    private static bool s_bBuilt;

    /// <summary>The repository's data folder, found upwards from the working or the assembly's folder.</summary>
    public static string DataDir
    {
        get
        {
            foreach (string sStart in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(typeof(BattleBoot).Assembly.Location) })
            {
                for (DirectoryInfo d = new DirectoryInfo(sStart); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "data", "GameLogicData.sql")))
                    {
                        return Path.Combine(d.FullName, "data");
                    }
                }
            }
            throw new DirectoryNotFoundException("data/GameLogicData.sql");
        }
    }

    public static void Build()
    {
        if (s_bBuilt)
        {
            return;
        }
        s_bBuilt = true;
        string sData = DataDir;
        string sRun = Path.Combine(Path.GetTempPath(), "battle-run-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        Directory.CreateDirectory(sRun);
        AppDomain.CurrentDomain.ProcessExit += (o, e) => { try { Directory.Delete(sRun, true); } catch (Exception) { } };
        Application.persistentDataPath = sRun;
        Application.streamingAssetsPath = sRun;
        File.Copy(Path.Combine(sData, "SinLut.txt"), Path.Combine(sRun, "SinLut.txt"), true);
        string sDb = Path.Combine(sRun, "GameLogicData.db3");
        if (File.Exists(sDb))
        {
            File.Delete(sDb);
        }
        using (SqliteConnection vConn = new SqliteConnection("Data Source=" + sDb + ";Version=3"))
        {
            vConn.Open();
            using (SqliteCommand vCmd = new SqliteCommand(File.ReadAllText(Path.Combine(sData, "GameLogicData.sql")), vConn))
            {
                vCmd.ExecuteNonQuery();
            }
        }
        Resources.ViewRoot = Path.Combine(sData, "views");
        Resources.ReportMissing = false;
        Application.RegisterLogCallback((sMsg, sStack, eType) =>
        {
            if (eType == LogType.Error || eType == LogType.Exception)
            {
                Errors.Add(sMsg);
            }
        });

        // Everything but the debug manager hangs under ControlCenter: a level load keeps only what
        // WorldManager.ChangeScene marks DontDestroyOnLoad (ControlCenter, ToolKitBaseDebugManager),
        // and GUIBattleTopRight looks for "/ControlCenter/UI Root/Camera".
        PlayerLoop.AutoFill = false;
        new GameObject("ToolKitBaseDebugManager").AddComponent<ToolKitBaseDebugManager>();
        GameObject vControl = new GameObject("ControlCenter");
        vControl.SetActive(false);
        Transform vRoot = vControl.transform;
        GameObject vCamera = Child(vRoot, "GameCamera");
        vCamera.tag = "MainCamera";
        vCamera.AddComponent<Camera>();
        // The battle level as the host loads it: the ground that taps hit and the tagged areas of the path graph.
        PlayerLoop.LevelBuilder = Host.BootScene.BuildLevel;
        ShadingCamera vShadingCamera = vCamera.AddComponent<ShadingCamera>();

        ToolKitBasePrefabPoolManager vPoolManager = Child(vRoot, "ToolKitBasePrefabPoolManager").AddComponent<ToolKitBasePrefabPoolManager>();
        ReadPools(Path.Combine(sData, "pools.txt"), vPoolManager);

        GUIManager vGUIManager = Child(vRoot, "GUIManager").AddComponent<GUIManager>();
        GameObject vUIRoot = Child(vRoot, "UI Root");
        vGUIManager.mb_vSceneGUINode = Child(vUIRoot.transform, "SceneGUINode");
        vUIRoot.AddComponent<UIRoot>();
        vUIRoot.AddComponent<GUIAutoScale>();
        Child(vUIRoot.transform, "Camera").AddComponent<Camera>();
        foreach (string sAnchor in new[] { "TopLeft", "Top", "TopRight", "Right", "BottomRight", "Bottom", "BottomLeft", "Left", "Center", "FullScreen", "Tutorial", "Notification" })
        {
            Child(vUIRoot.transform, "Anchor_" + sAnchor).AddComponent<UIAnchor>();
        }
        Child(vRoot, "ShadingSceneManager").AddComponent<ShadingSceneManager>();
        Child(vRoot, "ShadingGFXManager").AddComponent<ShadingGfxManager>();
        Child(vRoot, "AudioNode");
        Child(vRoot, "PoolNode");
        // WorldManager's roots: created at the scene root they would not outlive the battle level's load.
        foreach (string sNode in new[] { "SceneRoot", "GfxNode", "GameNPCRoot", "SpellRoot", "BulletRoot", "TriggerRoot" })
        {
            Child(vRoot, sNode);
        }
        Child(vRoot, "GUIPoolNode");
        Child(vRoot, "ToolKitSceneLoader").AddComponent<ToolKitSceneLoader>();
        Child(vRoot, "ToolKitBaseTimeManager").AddComponent<ToolKitBaseTimeManager>();

        ControlCenter vControlCenter = vControl.AddComponent<ControlCenter>();
        vControlCenter.mb_vGameStateController = vControl.AddComponent<GameStateController>();
        vControlCenter.mb_vCamera = vShadingCamera;
        vControlCenter.mb_vLauncher = new GameObject("Launcher");
        typeof(ControlCenter).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, vControlCenter);
        PlayerLoop.AutoFill = true;

        // Launcher's own steps that ControlCenter relies on, then the activation that runs OnStart.
        GameSetting.Instance.InitDefault();
        ToolKitBaseDebugManager.Instance.Init();
        // After the debug manager's own log callback: errors are kept for the tests.
        Application.RegisterLogCallback((sMsg, sStack, eType) =>
        {
            if (eType == LogType.Error || eType == LogType.Exception)
            {
                Errors.Add(sMsg + "\n" + sStack);
            }
        });
        vControl.SetActive(true);
        PlayerLoop.RunFrame();
    }

    private static GameObject Child(Transform vParent, string sName)
    {
        GameObject vObject = new GameObject(sName);
        vObject.transform.parent = vParent;
        return vObject;
    }

    /// <summary>
    /// data/pools.txt: one pool a line, "PT_<kind> resName resPath [loadImmediate preCount maxCount loopReuse lifeTime]";
    /// # starts a comment.
    /// </summary>
    private static void ReadPools(string sFile, ToolKitBasePrefabPoolManager vManager)
    {
        if (!File.Exists(sFile))
        {
            return;
        }
        HashSet<string> vSeen = new HashSet<string>();
        foreach (string sRawLine in File.ReadAllLines(sFile))
        {
            string sLine = sRawLine.Trim();
            if (sLine.Length == 0 || sLine.StartsWith("#"))
            {
                continue;
            }
            string[] vParts = sLine.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (vParts.Length < 3 || !vSeen.Add(vParts[0] + " " + vParts[1]))
            {
                continue;
            }
            ToolKitBasePrefabPoolManager.PrefabPoolConfig vConfig = new ToolKitBasePrefabPoolManager.PrefabPoolConfig();
            vConfig.mb_vResName = vParts[1];
            vConfig.mb_vResPathName = vParts[2];
            vConfig.mb_bLoadImmediate = vParts.Length > 3 && vParts[3] == "1";
            vConfig.mb_iPreInstanceCount = vParts.Length > 4 ? int.Parse(vParts[4]) : 0;
            vConfig.mb_iMaxCanInstanceCount = vParts.Length > 5 ? int.Parse(vParts[5]) : 0;
            vConfig.mb_bLoopReuse = vParts.Length > 6 && vParts[6] == "1";
            vConfig.mb_fInstanceLifeTime = vParts.Length > 7 ? float.Parse(vParts[7], System.Globalization.CultureInfo.InvariantCulture) : 0f;
            ToolKitBasePrefabPoolManager.PrefabType eType = (ToolKitBasePrefabPoolManager.PrefabType)Enum.Parse(typeof(ToolKitBasePrefabPoolManager.PrefabType), vParts[0]);
            typeof(ToolKitBasePrefabPoolManager).GetField(ListFieldName(eType)).GetValue(vManager)
                .GetType().GetMethod("Add").Invoke(typeof(ToolKitBasePrefabPoolManager).GetField(ListFieldName(eType)).GetValue(vManager), new object[] { vConfig });
        }
    }

    private static string ListFieldName(ToolKitBasePrefabPoolManager.PrefabType eType)
    {
        switch (eType)
        {
            case ToolKitBasePrefabPoolManager.PrefabType.PT_LOGIC: return "mb_vLogicPrefabPoolConfigList";
            case ToolKitBasePrefabPoolManager.PrefabType.PT_GFX: return "mb_vGfxPrefabPoolConfigList";
            case ToolKitBasePrefabPoolManager.PrefabType.PT_MODEL: return "mb_vModelPrefabPoolConfigList";
            case ToolKitBasePrefabPoolManager.PrefabType.PT_MATERIAL: return "mb_vMaterialPrefabPoolConfigList";
            case ToolKitBasePrefabPoolManager.PrefabType.PT_GUI: return "mb_vGUIPrefabPoolConfigList";
            case ToolKitBasePrefabPoolManager.PrefabType.PT_AUDIO: return "mb_vAudioPrefabPoolConfigList";
            case ToolKitBasePrefabPoolManager.PrefabType.PT_TEXTURE: return "mb_vTexturePrefabPoolConfigList";
            default: return "mb_vAnimationPrefabPoolConfigList";
        }
    }

    /// <summary>A logged-in player as the game server's login and sync leave it: level 1, deck 0 of cards 101-108.</summary>
    public static PlayerAsset NewPlayer(uint uiUID, int iProgress)
    {
        PlayerAsset vPlayer = new PlayerAsset();
        vPlayer.Init(uiUID);
        vPlayer.CharName = "Tester";
        vPlayer.SyncAll = true;
        List<int> vDeck = new List<int>();
        for (int iCard = 101; iCard <= 108; iCard++)
        {
            ST_CardAssetEntry_PB vCard = new ST_CardAssetEntry_PB();
            vCard.CardType = iCard;
            vCard.CardLevel = 1;
            vCard.CardState = 1;
            vPlayer.mb_vCardAsset.mb_vCard[iCard] = vCard;
            vDeck.Add(iCard);
        }
        vPlayer.mb_vCardAsset.mb_vBattleDeck[0] = vDeck;
        vPlayer.mb_vTrainingAsset.mb_iTrainingProgress = iProgress;
        ControlCenter.Instance.mb_vPlayer = vPlayer;
        // Past the auth server: the game session is the current one, as after a login.
        NetworkManager.Instance.ChangeToGameSession();
        return vPlayer;
    }

    /// <summary>Runs frames until the condition holds or the game time runs out; true if it held.</summary>
    public static bool RunUntil(Func<bool> vDone, float fSeconds)
    {
        float fEnd = Time.time + fSeconds;
        while (Time.time < fEnd)
        {
            if (vDone())
            {
                return true;
            }
            PlayerLoop.RunFrame();
        }
        return vDone();
    }

    /// <summary>Runs frames a few milliseconds of real time apart, so that replies over the network come in, until the
    /// condition holds or the wall-clock time runs out.</summary>
    public static bool RunReal(Func<bool> vDone, double dSeconds)
    {
        System.Diagnostics.Stopwatch vClock = System.Diagnostics.Stopwatch.StartNew();
        while (vClock.Elapsed.TotalSeconds < dSeconds)
        {
            if (vDone())
                return true;
            PlayerLoop.RunFrame();
            System.Threading.Thread.Sleep(5);
        }
        return vDone();
    }

    /// <summary>Logs a listed player in through the game's own auth and game sessions, as the login screen does;
    /// returns once the game server has taken them and the sync is in.</summary>
    public static void LogIn(GameServerHost vServer, string sUser, string sPassword, uint uiUID)
    {
        NetworkManager.Instance.ExitGame();
        GUILoginManager.Instance.Login.mb_bIsDefaultPassword = false;
        ToolKitNWAuthServerSession vAuth = NetworkManager.Instance.mb_vAuthServerSession;
        vAuth.mb_vAuthServerIP = "127.0.0.1";
        vAuth.mb_iAuthServerPort = vServer.mb_vPorts.mb_iAuth;
        vAuth.mb_vUserName = sUser;
        vAuth.mb_vUserPassword = sPassword;
        vAuth.SetSendMessageType(AuthMessageType.MSG_C2A_GETUID);
        vAuth.ConnectToServer();
        Assert.True(RunReal(() => NetworkManager.Instance.mb_vGameServerSession.mb_uiUserID == uiUID, 15), "game log in");
        RunReal(() => false, 2);
    }

    public static bool InBattle()
    {
        return ControlCenter.Instance.mb_vGameStateController.mb_eCurrentStateType == GameControllerHelper.GAME_STATE_BATTLE_UINT_TYPEID;
    }

    /// <summary>
    /// Plays the hand's card of that type at a world point by taps, as the host's `click` does: the card (select),
    /// then the battlefield with the touch at the point's screen position (GUIBattleBottom.Press, TryActionCard).
    /// </summary>
    public static bool PlaceCard(int iCardType, Vector3 vPoint)
    {
        GUIBattleBottom vBottom = GUIBattleManager.Instance.BattleBottom;
        for (int i = 0; i < vBottom.mb_vCardList.Count; i++)
        {
            if (vBottom.mb_vCardList[i].CardType == iCardType && vBottom.mb_vCardList[i].gameObject.activeSelf)
            {
                vBottom.mb_vCardList[i].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                Input.mousePosition = Camera.main.WorldToScreenPoint(vPoint);
                vBottom.transform.Find("Field").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return true;
            }
        }
        return false;
    }

    /// <summary>True once the battle started by the last call runs and its hand is dealt (after the opening).</summary>
    public static bool HandDealt()
    {
        return InBattle() && BattleManager.Instance.Frame >= 300 && GUIBattleManager.Instance.BattleBottom.mb_vCardList[0].CardType != 0;
    }

    /// <summary>HP of every tower (CharType 10001-10005) by side and type, in a fixed order.</summary>
    public static string TowerState()
    {
        List<string> vParts = new List<string>();
        for (int iSide = 0; iSide < 2; iSide++)
        {
            for (int iType = 10001; iType <= 10005; iType++)
            {
                ActiveObjectNPC vTower = NPCManager.Instance.FindByCharType(iType, iSide);
                vParts.Add(iSide + ":" + iType + "=" + (vTower == null ? "down" : vTower.HP.ToString()));
            }
        }
        return string.Join(" ", vParts.ToArray());
    }
}

/// <summary>
/// A training battle and the simulation's determinism, run by ticking the game's own loop
/// from the boot scene of BattleBoot.
/// </summary>
[Collection("GameRules")]
public class BattleTests
{
    /// <summary>In front of the player's left princess tower (the game's arena: centre 7.05/9.45 m, blue below the river).</summary>
    private static readonly Vector3 LEFT_LANE = new Vector3(4.2f, 0f, 6f);

    [OwnProcessFact]
    public void TrainingBattle_PlacedCardSpawnsAUnitAndTheBattleEnds()
    {
        BattleBoot.Build();
        BattleBoot.NewPlayer(1000, 7);
        TrainingManager.Instance.StartTrainingFight();
        Assert.True(BattleBoot.RunUntil(BattleBoot.InBattle, 20f));
        Assert.True(BattleBoot.RunUntil(BattleBoot.HandDealt, 10f));
        Assert.True(BattleBoot.PlaceCard(101, LEFT_LANE));
        Assert.True(BattleBoot.RunUntil(() => NPCManager.Instance.FindByCharType(101, 0) != null, 5f));
        Assert.True(BattleBoot.RunUntil(() => BattleManager.Instance.Stage == BattleManager.BattleStageType.BST_END, 300f));
        Assert.True(GUIBattleManager.Instance.BattleResult.gameObject.activeInHierarchy);
    }

    [OwnProcessFact]
    public void SameSeedAndActions_GiveTheSameTowers()
    {
        BattleBoot.Build();
        string[] vRuns = new string[2];
        for (int iRun = 0; iRun < 2; iRun++)
        {
            BattleBoot.NewPlayer(1000, 7);
            ToolKitBaseHelper.CurrentSeed = 12345;
            TrainingManager.Instance.StartTrainingFight();
            Assert.True(BattleBoot.RunUntil(BattleBoot.InBattle, 20f));
            // The training opponent picks points with a time-seeded LocalRandom: keep it out.
            TrainingManager.Instance.PauseGenerate(true);
            Assert.True(BattleBoot.RunUntil(BattleBoot.HandDealt, 10f));
            BattleBoot.RunUntil(() => BattleManager.Instance.Frame >= 400, 10f);
            Assert.True(BattleBoot.PlaceCard(101, LEFT_LANE));
            BattleBoot.RunUntil(() => BattleManager.Instance.Frame >= 3000, 120f);
            vRuns[iRun] = BattleBoot.TowerState() + " " + BattleManager.Instance.MineCrown + ":" + BattleManager.Instance.EnemyCrown;
        }
        Assert.Equal(vRuns[0], vRuns[1]);
        // The placed swordsman reached the enemy's left princess tower (red's right as red sees it) and hit it.
        Assert.DoesNotContain("1:10005=1400", vRuns[0]);
    }
}
