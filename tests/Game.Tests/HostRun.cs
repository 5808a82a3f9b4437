using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// The host runs are real-time child processes: run the test classes one after another so their timing holds.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as a player does: Host.exe in a child process under Mono (so the game's static singletons start
/// clean) on a scratch copy of data/ whose gamesetting.ini points at this test's ports, with taps on its stdin; and
/// the server stand-in in this process on free ports.
/// </summary>
public static class HostRun
{
    /// <summary>The repository's data/: walking up from the test's folder, else from this source file's folder.</summary>
    public static string RepoData([CallerFilePath] string sSource = "")
    {
        foreach (string sStart in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(sSource) })
            for (DirectoryInfo d = new DirectoryInfo(sStart); d != null; d = d.Parent)
            {
                string s = Path.Combine(d.FullName, "data");
                if (File.Exists(Path.Combine(s, "GameLogicData.sql"))) return s;
            }
        throw new DirectoryNotFoundException("data/GameLogicData.sql");
    }

    public static void CopyDir(string sFrom, string sTo)
    {
        Directory.CreateDirectory(sTo);
        foreach (string f in Directory.GetFiles(sFrom)) File.Copy(f, Path.Combine(sTo, Path.GetFileName(f)), true);
        foreach (string d in Directory.GetDirectories(sFrom)) CopyDir(d, Path.Combine(sTo, Path.GetFileName(d)));
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int i = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return i;
    }

    /// <summary>A scratch folder holding data/ (settings pointed at the given ports) and the run folder.</summary>
    public static string MakeWorld(int iHttpPort, int iAuthPort)
    {
        string sRoot = Path.Combine(Path.GetTempPath(), "hostrun-" + Guid.NewGuid().ToString("N"));
        CopyDir(RepoData(), Path.Combine(sRoot, "data"));
        string sIni = Path.Combine(sRoot, "data", "gamesetting.ini");
        List<string> vLines = new List<string>();
        foreach (string s in File.ReadAllLines(sIni))
        {
            if (s.StartsWith("UPDATE_URL=")) vLines.Add("UPDATE_URL=127.0.0.1:" + iHttpPort);
            else if (s.StartsWith("AUTH_PORT=")) vLines.Add("AUTH_PORT=" + iAuthPort);
            else if (s.StartsWith("IND_PAY_SERVER=")) vLines.Add("IND_PAY_SERVER=127.0.0.1:" + iHttpPort);
            else if (s.StartsWith("EXCEPTION_REPORT=")) vLines.Add("EXCEPTION_REPORT=");
            else vLines.Add(s);
        }
        File.WriteAllLines(sIni, vLines.ToArray());
        return sRoot;
    }

    /// <summary>The server stand-in on free ports, with the listed accounts.</summary>
    public static GameServerHost StartServer()
    {
        GameServerHost vHost = new GameServerHost();
        vHost.mb_bVerbose = false;
        string sData = RepoData();
        vHost.mb_sAccountsFile = Path.Combine(Path.GetDirectoryName(sData), "stubs", "GameServer", "accounts.txt");
        vHost.mb_sUpdateDir = Path.Combine(sData, "update");
        vHost.Start(GameServerPorts.Free());
        return vHost;
    }

    /// <summary>Runs Host.exe with the given stdin lines; returns stdout + stderr.</summary>
    public static string RunHost(string sRoot, string sArgs, string sStdin, int iTimeoutMs)
    {
        string sExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe");
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + sExe + "\" --data \"" + Path.Combine(sRoot, "data") + "\" --run \"" + Path.Combine(sRoot, "run") + "\" " + sArgs)
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8, WorkingDirectory = sRoot,
        };
        StringBuilder vOut = new StringBuilder();
        using (Process p = Process.Start(psi))
        {
            p.OutputDataReceived += (o, e) => { if (e.Data != null) lock (vOut) vOut.AppendLine(e.Data); };
            p.ErrorDataReceived += (o, e) => { if (e.Data != null) lock (vOut) vOut.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            // The host takes the taps once the start's first frame (which opens the first screen) has run.
            p.StandardInput.Write(sStdin);
            p.StandardInput.Close();
            if (!p.WaitForExit(iTimeoutMs)) { p.Kill(); lock (vOut) vOut.AppendLine("[test] host killed after timeout"); }
            p.WaitForExit();
        }
        lock (vOut) return vOut.ToString();
    }

    /// <summary>Logs a player in from the login screen behind the sign check against the server, then runs the
    /// given taps; returns the host's output.</summary>
    public static string LoginAndRun(GameServerHost vServer, string sUser, string sPassword, string sTaps)
    {
        string sRoot = MakeWorld(vServer.mb_vPorts.mb_iHttp, vServer.mb_vPorts.mb_iAuth);
        try
        {
            return RunHost(sRoot, "--from ControlCenter --fresh",
                "type inputUsername " + sUser + "\ntype inputPassword " + sPassword + "\nclick btnLogin\nwait 10\n" + sTaps + "quit\n", 120000);
        }
        finally
        {
            try { Directory.Delete(sRoot, true); } catch (Exception) { }
        }
    }

    /// <summary>Runs one host per script at the same time, each in a world of its own; returns their outputs.</summary>
    public static string[] RunAll(GameServerHost vServer, int iTimeoutMs, params string[] vScripts)
    {
        Task<string>[] vRuns = new Task<string>[vScripts.Length];
        for (int i = 0; i < vScripts.Length; i++)
        {
            string sScript = vScripts[i];
            vRuns[i] = Task.Run(() =>
            {
                string sRoot = MakeWorld(vServer.mb_vPorts.mb_iHttp, vServer.mb_vPorts.mb_iAuth);
                try { return RunHost(sRoot, "--from ControlCenter --fresh", sScript + "quit\n", iTimeoutMs); }
                finally { try { Directory.Delete(sRoot, true); } catch (Exception) { } }
            });
        }
        string[] vOut = new string[vRuns.Length];
        for (int i = 0; i < vRuns.Length; i++)
            vOut[i] = vRuns[i].Result;
        return vOut;
    }
}
