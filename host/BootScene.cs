// The boot scene, built by hand as the editor would have saved it: the objects the game's code finds by name or
// type (gaps/data.md §4.6) with their Inspector references, and the prefab-pool lists read from data/pools.txt.
// Whatever must outlive a level load hangs under ControlCenter or ToolKitBaseDebugManager, the two objects
// WorldManager.ChangeScene keeps with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class BootScene
    {
        public static readonly string[] mb_vAnchorNames =
        {
            "Anchor_TopLeft", "Anchor_Top", "Anchor_TopRight", "Anchor_Right", "Anchor_BottomRight", "Anchor_Bottom",
            "Anchor_BottomLeft", "Anchor_Left", "Anchor_Center", "Anchor_FullScreen", "Anchor_Tutorial", "Anchor_Notification",
        };

        public static GameObject mb_vControlCenter;
        public static GameObject mb_vLauncher;
        public static GameObject mb_vGameCamera;
        public static GameObject mb_vUIRoot;

        static GameObject Make(string sName, Transform vParent, bool bActive, params Type[] vTypes)
        {
            GameObject go = new GameObject(sName);
            if (vParent != null) go.transform.SetParent(vParent, false);
            go.SetActive(bActive);
            foreach (Type t in vTypes) go.AddComponent(t);
            return go;
        }

        /// <summary>The game's boot scene. Launcher is left inactive; the caller activates it (the real start) or
        /// starts ControlCenter itself (the start behind Launcher's checks).</summary>
        public static void BuildGame(string sPoolsFile)
        {
            PlayerLoop.AutoFill = false;
            // Built inactive and activated once wired, so each Awake sees its Inspector references.
            GameObject vDebug = Make("ToolKitBaseDebugManager", null, false, typeof(ToolKitBaseDebugManager));
            Make("ToolKitBaseTimeManager", vDebug.transform, true, typeof(ToolKitBaseTimeManager));

            mb_vGameCamera = Make("GameCamera", null, false, typeof(Camera), typeof(ShadingCamera), typeof(Animation));
            mb_vGameCamera.tag = "MainCamera";
            mb_vGameCamera.GetComponent<ShadingCamera>().mb_vAnimation = mb_vGameCamera.GetComponent<Animation>();

            mb_vControlCenter = Make("ControlCenter", null, false, typeof(ControlCenter), typeof(GameStateController));
            Transform cc = mb_vControlCenter.transform;
            GameObject vPools = Make("ToolKitBasePrefabPoolManager", cc, true, typeof(ToolKitBasePrefabPoolManager));
            LoadPools(vPools.GetComponent<ToolKitBasePrefabPoolManager>(), sPoolsFile);
            GameObject vGUIManager = Make("GUIManager", cc, true, typeof(GUIManager));
            mb_vUIRoot = Make("UI Root", cc, true, typeof(UIRoot), typeof(GUIAutoScale));
            Make("Camera", mb_vUIRoot.transform, true, typeof(Camera));
            foreach (string sAnchor in mb_vAnchorNames) Make(sAnchor, mb_vUIRoot.transform, true, typeof(UIAnchor));
            // The frame-rate HUD, a scene component no code creates (ToolKitHUDFPS): its label in the top-left corner.
            GameObject vFPS = Make("HUDFPS", mb_vUIRoot.transform.Find("Anchor_TopLeft"), true, typeof(UILabel), typeof(ToolKitHUDFPS));
            vFPS.GetComponent<ToolKitHUDFPS>().mb_vFPSLabel = vFPS.GetComponent<UILabel>();
            // Where GUIManager hangs the in-scene GUI (HP bars, clock, food cost, pre-born marks).
            vGUIManager.GetComponent<GUIManager>().mb_vSceneGUINode = Make("SceneGUINode", mb_vUIRoot.transform, true);
            Make("ShadingSceneManager", cc, true, typeof(ShadingSceneManager)).GetComponent<ShadingSceneManager>().mb_vMainCamera = mb_vGameCamera.GetComponent<ShadingCamera>();
            Make("ShadingGFXManager", cc, true, typeof(ShadingGfxManager));
            Make("AudioNode", cc, true);
            Make("PoolNode", cc, true);
            // WorldManager's roots (it finds them by name, else makes them at the scene root, where the first level
            // load would destroy them and AddLogicObjectToWorld would find no parent for the battle's units).
            Transform vSceneRoot = Make("SceneRoot", cc, true).transform;
            foreach (string sNode in new[] { "GameNPCRoot", "SpellRoot", "BulletRoot", "TriggerRoot" }) Make(sNode, vSceneRoot, true);
            Make("GfxNode", cc, true);
            Make("GUIPoolNode", cc, true);
            Make("ToolKitSceneLoader", cc, true, typeof(ToolKitSceneLoader));

            ControlCenter vCenter = mb_vControlCenter.GetComponent<ControlCenter>();
            vCenter.mb_vGameStateController = mb_vControlCenter.GetComponent<GameStateController>();
            vCenter.mb_vCamera = mb_vGameCamera.GetComponent<ShadingCamera>();

            // Launch-only objects: under Launcher, so they go when ControlCenter.OnStart deactivates it (the launch
            // screen's OnGUI stops drawing once the game's UI is up).
            mb_vLauncher = Make("Launcher", null, false, typeof(Launcher));
            Launcher vLauncher = mb_vLauncher.GetComponent<Launcher>();
            vLauncher.mb_vControlCenter = mb_vControlCenter;
            vLauncher.mb_vGameCamera = mb_vGameCamera;
            vCenter.mb_vLauncher = mb_vLauncher;
            Make("Updater", mb_vLauncher.transform, true, typeof(Updater));
            Make("Downloader", mb_vLauncher.transform, true, typeof(Downloader));
            Make("LaunchScreen", mb_vLauncher.transform, true, typeof(LaunchScreen));

            vDebug.SetActive(true);
            mb_vGameCamera.SetActive(true);
            PlayerLoop.AutoFill = true;
            PlayerLoop.LevelBuilder = BuildLevel;
        }

        /// <summary>A loaded level: the stand-in's placeholders (Map, Map/Animation, Pathing), the ground that taps on the
        /// battlefield hit (GameControllerHelper.FindHitPoint casts on layer "Ground": a flat box whose top is y = 0) and the
        /// tagged areas of the path graph that WorldManager.RefreshPathing applies (GraphUpdateScene children of Pathing).
        /// The arena is the game's own (WorldManager: centre 7.05/9.45 m, 10 x 17 m): blue's half below the river
        /// (z 8.95-9.95), red's above; left and right as each side sees them, the bridges named as blue sees them.</summary>
        public static void BuildLevel(string sLevel)
        {
            PlayerLoop.BuildDefaultLevel(sLevel);
            if (GameObject.Find("Ground") == null)
            {
                GameObject vGround = Make("Ground", null, true, typeof(BoxCollider));
                vGround.layer = LayerMask.NameToLayer("Ground");
                BoxCollider vBox = vGround.GetComponent<BoxCollider>();
                vBox.center = new Vector3(7.05f, -0.05f, 9.45f);
                vBox.size = new Vector3(200f, 0.1f, 200f);
            }
            GameObject vPathing = GameObject.Find("Pathing");
            if (vPathing == null || vPathing.GetComponentsInChildren<Pathfinding.GraphUpdateScene>(true).Length > 0) return;
            Area(vPathing, "BlueLeft", GameControllerHelper.BLUE_LEFT_WALKABLE_MASK, 2.05f, 7.05f, 0.95f, 8.95f);
            Area(vPathing, "BlueRight", GameControllerHelper.BLUE_RIGHT_WALKABLE_MASK, 7.05f, 12.05f, 0.95f, 8.95f);
            Area(vPathing, "RedRight", GameControllerHelper.RED_RIGHT_WALKABLE_MASK, 2.05f, 7.05f, 9.95f, 17.95f);
            Area(vPathing, "RedLeft", GameControllerHelper.RED_LEFT_WALKABLE_MASK, 7.05f, 12.05f, 9.95f, 17.95f);
            Area(vPathing, "River", 1 << 13, -40f, 50f, 8.95f, 9.95f); // wide: no way round its ends
            Area(vPathing, "BridgeLeft", GameControllerHelper.BRIDGE_LEFT_WALKABLE_MASK, 3.65f, 4.65f, 8.95f, 9.95f);
            Area(vPathing, "BridgeRight", GameControllerHelper.BRIDGE_RIGHT_WALKABLE_MASK, 9.3f, 10.3f, 8.95f, 9.95f);
        }

        /// <summary>A GraphUpdateScene tagging the rectangle with the tag of the one-bit mask (a later area wins).</summary>
        static void Area(GameObject vPathing, string sName, int iMask, float fMinX, float fMaxX, float fMinZ, float fMaxZ)
        {
            Pathfinding.GraphUpdateScene vArea = Make(sName, vPathing.transform, true, typeof(Pathfinding.GraphUpdateScene)).GetComponent<Pathfinding.GraphUpdateScene>();
            vArea.points = new[] { new Vector3(fMinX, 0f, fMinZ), new Vector3(fMaxX, 0f, fMinZ), new Vector3(fMaxX, 0f, fMaxZ), new Vector3(fMinX, 0f, fMaxZ) };
            vArea.modifyTag = true;
            int iTag = 0;
            while ((1 << iTag) != iMask) iTag++;
            vArea.setTag = iTag;
        }

        /// <summary>The robot's boot scene: `UI Root (2D)` holding RobotMainUI (its inputs, toggles and labels are blank
        /// children, as an editor-wired prefab holds them), RobotCenter, and the debug and time managers it uses.</summary>
        public static void BuildRobot()
        {
            PlayerLoop.AutoFill = false;
            GameObject vDebug = Make("ToolKitBaseDebugManager", null, false, typeof(ToolKitBaseDebugManager));
            Make("ToolKitBaseTimeManager", vDebug.transform, true, typeof(ToolKitBaseTimeManager));
            mb_vUIRoot = Make("UI Root (2D)", null, false, typeof(UIRoot));
            Make("Camera", mb_vUIRoot.transform, true, typeof(Camera));
            // The control panel's view (data/views/Robot/RobotMainUI.txt): its inputs, labels and Run/Show/mode buttons.
            GameObject vPanel = UnityEngine.Object.Instantiate(Resources.Load("Robot/RobotMainUI")) as GameObject;
            vPanel.name = "RobotMainUI";
            vPanel.transform.SetParent(mb_vUIRoot.transform, false);
            GameObject vCenter = Make("RobotCenter", null, false, typeof(RobotCenter));
            PlayerLoop.AutoFill = true;
            vDebug.SetActive(true);
            mb_vUIRoot.SetActive(true);
            vCenter.SetActive(true);
        }

        /// <summary>data/pools.txt: one pool per line, "#" starts a comment:
        /// PT_&lt;kind&gt; resName resPath [loadImmediate preCount maxCount loopReuse lifeTime] (the PrefabPoolConfig fields in order;
        /// 0/1 for the flags, omitted numbers are 0). The kind picks the Inspector list (PT_GUI → mb_vGUIPrefabPoolConfigList, ...).</summary>
        public static void LoadPools(ToolKitBasePrefabPoolManager vManager, string sFile)
        {
            if (!File.Exists(sFile)) { Debug.LogWarning("no pool list " + sFile); return; }
            int iLine = 0;
            foreach (string sRaw in File.ReadAllLines(sFile))
            {
                iLine++;
                string s = sRaw;
                int iHash = s.IndexOf('#');
                if (iHash >= 0) s = s.Substring(0, iHash);
                string[] v = s.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length == 0) continue;
                if (v.Length < 3) throw new InvalidDataException(sFile + ":" + iLine + ": expected PT_<kind> resName resPath ...");
                ToolKitBasePrefabPoolManager.PrefabType eType = (ToolKitBasePrefabPoolManager.PrefabType)Enum.Parse(typeof(ToolKitBasePrefabPoolManager.PrefabType), v[0]);
                ToolKitBasePrefabPoolManager.PrefabPoolConfig c = new ToolKitBasePrefabPoolManager.PrefabPoolConfig
                {
                    mb_vResName = v[1],
                    mb_vResPathName = v[2],
                    mb_bLoadImmediate = v.Length > 3 && v[3] == "1",
                    mb_iPreInstanceCount = v.Length > 4 ? int.Parse(v[4], CultureInfo.InvariantCulture) : 0,
                    mb_iMaxCanInstanceCount = v.Length > 5 ? int.Parse(v[5], CultureInfo.InvariantCulture) : 0,
                    mb_bLoopReuse = v.Length > 6 && v[6] == "1",
                    mb_fInstanceLifeTime = v.Length > 7 ? float.Parse(v[7], CultureInfo.InvariantCulture) : 0f,
                };
                List<ToolKitBasePrefabPoolManager.PrefabPoolConfig> vList = vManager.FindPoolConfig(eType);
                if (vList == null) throw new InvalidDataException(sFile + ":" + iLine + ": no pool list for " + v[0]);
                vList.Add(c);
            }
        }
    }
}
