using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The two starts, each run as the host program runs them (Host.exe in a child process under Mono, so the game's
/// static singletons start clean): the real start up to CheckSign and its refusal, and the start behind Launcher's
/// checks up to the Login state. Each run gets a copy of data/ whose gamesetting.ini points at ports of this test.
/// </summary>
public class StartTests
{
    /// <summary>The real start: network check, first-install copy from StreamingAssets, the versionfile from the update server,
    /// then CheckSign refuses the unsigned GameLogicData.db3 and Launcher quits.</summary>
    [Fact]
    public void RealStartCopiesUpdatesAndStopsAtTheSignCheck()
    {
        // A minimal update server: serves data/update and records the paths asked for.
        int iHttp = HostRun.FreePort();
        string sRoot = HostRun.MakeWorld(iHttp, HostRun.FreePort());
        List<string> vAsked = new List<string>();
        HttpListener vHttp = new HttpListener();
        vHttp.Prefixes.Add("http://127.0.0.1:" + iHttp + "/");
        vHttp.Start();
        Thread vServe = new Thread(() =>
        {
            try
            {
                while (vHttp.IsListening)
                {
                    HttpListenerContext c = vHttp.GetContext();
                    lock (vAsked) vAsked.Add(c.Request.Url.AbsolutePath);
                    string sFile = Path.Combine(sRoot, "data", "update") + c.Request.Url.AbsolutePath.Replace('/', Path.DirectorySeparatorChar);
                    byte[] v = File.Exists(sFile) ? File.ReadAllBytes(sFile) : new byte[0];
                    c.Response.StatusCode = File.Exists(sFile) ? 200 : 404;
                    c.Response.OutputStream.Write(v, 0, v.Length);
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true };
        vServe.Start();
        try
        {
            string sOut = HostRun.RunHost(sRoot, "--fresh", "wait 60\n", 90000);
            string sPersistent = Path.Combine(sRoot, "run", "persistent");
            foreach (string sLine in File.ReadAllLines(Path.Combine(sRoot, "data", "android_filelist.txt")))
            {
                if (sLine.Trim().Length == 0) continue;
                string sFile = sLine.Split(',')[0].Trim();
                Assert.True(File.Exists(Path.Combine(sPersistent, sFile)), sFile + " not copied into persistent\n" + sOut);
            }
            Assert.Equal(File.ReadAllBytes(Path.Combine(sRoot, "run", "StreamingAssets", "GameLogicData.db3")), File.ReadAllBytes(Path.Combine(sPersistent, "GameLogicData.db3")));
            lock (vAsked) Assert.Contains("/android/versionfile", vAsked);
            Assert.Contains("verify db3 sign error", sOut);
            Assert.Contains("[host] the game quit", sOut);
            Assert.False(File.Exists(Path.Combine(sPersistent, "GameLogicData.sign")));
        }
        finally
        {
            vHttp.Stop();
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }
    }

    /// <summary>The updater's version rule: fields compare as numbers, so a server at 1.0.0.10 is a hot update for
    /// 1.0.0.9 and one at 1.10.0.0 a new download for 1.9.0.0.</summary>
    [Fact]
    public void VersionFieldsCompareAsNumbers()
    {
        GameVersion vLocal = new GameVersion(), vServer = new GameVersion();
        vLocal.Init("1.0.0.9");
        vServer.Init("1.0.0.10");
        Assert.Equal(GameVersion.CompareRet.HotUpdate, vLocal.Compare(vServer));
        vLocal.Init("1.9.0.0");
        vServer.Init("1.10.0.0");
        Assert.Equal(GameVersion.CompareRet.ReDownload, vLocal.Compare(vServer));
    }

    /// <summary>The start behind Launcher's checks: ControlCenter.OnStart runs its whole init order on the shipped data,
    /// the state machine enters Login, GUILogin is allocated under Anchor_Center with the version label, and the auth
    /// connection is made to AUTH_SERVER:AUTH_PORT.</summary>
    [Fact]
    public void ControlCenterStartReachesLogin()
    {
        TcpListener vAuth = new TcpListener(IPAddress.Loopback, 0);
        vAuth.Start();
        int iAuth = ((IPEndPoint)vAuth.LocalEndpoint).Port;
        string sRoot = HostRun.MakeWorld(HostRun.FreePort(), iAuth);
        IAsyncResult vAccept = vAuth.BeginAcceptTcpClient(null, null);
        try
        {
            string sOut = HostRun.RunHost(sRoot, "--from ControlCenter --fresh", "wait 1\nshow\nquit\n", 90000);
            Assert.True(vAccept.IsCompleted || vAccept.AsyncWaitHandle.WaitOne(2000), "no auth connection\n" + sOut);
            Assert.Contains("[host] first install", sOut);
            Assert.Contains("ControlCenter/UI Root/Anchor_Center/GUILogin|", sOut);
            Assert.Contains("label \"v1.0.0.1\"", sOut);
            Assert.DoesNotContain("[Exception]", sOut);
            Assert.True(File.Exists(Path.Combine(sRoot, "run", "persistent", "GameLogicData.db3")));
        }
        finally
        {
            vAuth.Stop();
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }
    }
}
