// The host: the short example that does what the Unity player does, and no more. It prepares a run folder,
// builds the boot scene, runs frames and reads taps from stdin.
//   Host.exe [--run <dir>] [--data <dir>] [--fresh] [--from ControlCenter | --scene robot] [--debug] [--verbose]
// stdin commands: click <path> [<x> <y>] | type <path> <text> | wait <seconds> | show | tree [<path>] | quit
//   a <path> that names several objects (pooled rows share a name, e.g. "GUIClanScrollingFB|/btnPlay") takes "#n": the n-th, from 1, in scene order (the list the host prints for such a path)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>The real stdout: the host's own output. Console.Out carries the game's plain logs (dropped unless --verbose).</summary>
        public static TextWriter mb_vOut;
        static readonly Queue<string> s_vLines = new Queue<string>();
        static bool s_bStdinEnded;

        public static int Main(string[] args)
        {
            string sRun = "run", sData = null, sFrom = null, sScene = null;
            bool bFresh = false, bVerbose = false, bDebug = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--run": sRun = args[++i]; break;
                    case "--data": sData = args[++i]; break;
                    case "--from": sFrom = args[++i]; break;
                    case "--scene": sScene = args[++i]; break;
                    case "--fresh": bFresh = true; break;
                    case "--verbose": bVerbose = true; break;
                    case "--debug": bDebug = true; break;
                    default:
                        Console.Error.WriteLine("usage: Host.exe [--run <dir>] [--data <dir>] [--fresh] [--from ControlCenter | --scene robot] [--debug] [--verbose]");
                        Console.Error.WriteLine("stdin: click <path>[#n] [<x> <y>] | type <path>[#n] <text> | wait <seconds> | show | tree [<path>] | quit (#n: the n-th of several matches, from 1)");
                        return 2;
                }
            }
            if (sFrom != null && sFrom != "ControlCenter") { Console.Error.WriteLine("--from: only ControlCenter"); return 2; }
            if (sScene != null && sScene != "robot") { Console.Error.WriteLine("--scene: only robot"); return 2; }

            mb_vOut = Console.Out;
            if (!bVerbose) Console.SetOut(TextWriter.Null);

            Device.Install();
            GooglePlayStore.Install();
            string sDataDir = RunFolder.FindDataDir(sData);
            RunFolder.Prepare(sDataDir, sRun, bFresh);
            mb_vOut.WriteLine("[host] data " + sDataDir + ", run folder " + RunFolder.mb_sRunDir);

            if (sScene == "robot")
            {
                RunFolder.FirstInstall();
                BootScene.BuildRobot();
            }
            else
            {
                BootScene.BuildGame(Path.Combine(sDataDir, "pools.txt"));
                // A development scene's start: the main city shows the debug command line (GUIDebugLine).
                if (bDebug) GUIMainCityManager.Instance.RegisterGUIDebug();
                if (sFrom == "ControlCenter") StartBehindLauncher();
                else BootScene.mb_vLauncher.SetActive(true);
            }

            LogStacks.Hook();
            Thread vReader = new Thread(ReadStdin) { IsBackground = true, Name = "stdin" };
            vReader.Start();
            RunLoop();
            if (PlayerLoop.QuitRequested) mb_vOut.WriteLine("[host] the game quit");
            PlayerLoop.Shutdown();
            mb_vOut.WriteLine("[host] end");
            mb_vOut.Flush();
            return 0;
        }

        /// <summary>Where Launcher leaves the game once its checks pass: its first install, its Awake and Launch
        /// settings steps, then ControlCenter active with the camera under it (Launcher itself stays inactive).</summary>
        static void StartBehindLauncher()
        {
            if (RunFolder.FirstInstall()) mb_vOut.WriteLine("[host] first install: copied the listed StreamingAssets files into persistent");
            GameSetting.Instance.InitDefault();
            ToolKitBaseDebugManager.Instance.Init();
            ToolKitBaseDebugManager.Instance.EnableLog = false;
            QualityController.AutoConfig();
            TalkingDataGA.OnStart(TalkingDataGA.APP_ID_CHINESE, "Default");
            BootScene.mb_vGameCamera.SetActive(true);
            BootScene.mb_vControlCenter.SetActive(true);
            BootScene.mb_vGameCamera.transform.parent = BootScene.mb_vControlCenter.transform;
        }

        static void ReadStdin()
        {
            string s;
            while ((s = Console.In.ReadLine()) != null)
                lock (s_vLines) s_vLines.Enqueue(s);
            lock (s_vLines) s_bStdinEnded = true;
        }

        /// <summary>Frames run continuously at real-time pace (game time follows the clock, so network replies
        /// arrive in time); a pending command runs between two frames.</summary>
        static void RunLoop()
        {
            // Taps wait for the start's first frame, in which the boot scene's Start methods run.
            int iStartFrame = Time.frameCount;
            while (!PlayerLoop.QuitRequested && Time.frameCount == iStartFrame) PacedFrame();
            while (!PlayerLoop.QuitRequested)
            {
                string sLine = null;
                bool bEnded;
                lock (s_vLines)
                {
                    if (s_vLines.Count > 0) sLine = s_vLines.Dequeue();
                    bEnded = s_bStdinEnded && s_vLines.Count == 0 && sLine == null;
                }
                if (sLine != null)
                {
                    if (!Commands.Run(sLine)) return;
                    continue;
                }
                if (bEnded) return;
                PacedFrame();
            }
        }

        static readonly Stopwatch s_vClock = Stopwatch.StartNew();
        static double s_dAnchorReal;
        static float s_fAnchorGame;

        /// <summary>Runs one frame if game time is behind real time since the anchor, else sleeps a moment. A frame that
        /// blocked for long (a TCP connect waits up to 2 s) moves the anchor instead of bursting to catch up.</summary>
        static void PacedFrame()
        {
            double dReal = s_vClock.Elapsed.TotalSeconds;
            double dAhead = (Time.time - s_fAnchorGame) - (dReal - s_dAnchorReal);
            if (dAhead > 0) { Thread.Sleep(Math.Max(1, Math.Min(10, (int)(dAhead * 1000)))); return; }
            if (dAhead < -0.25) { s_dAnchorReal = dReal; s_fAnchorGame = Time.time; }
            LogStacks.Hook();
            PlayerLoop.RunFrame();
        }

        /// <summary>Runs frames for the given seconds of game time, paced to real time.</summary>
        public static void Wait(float fSeconds)
        {
            float fEnd = Time.time + fSeconds;
            while (!PlayerLoop.QuitRequested && Time.time < fEnd) PacedFrame();
        }
    }
}
