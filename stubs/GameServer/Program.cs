// Stand-in for the game's servers, not the servers themselves: the program's start. Listens on
// 127.0.0.1 only. Options: --http N --auth N --game N --battle N (ports), --update DIR (the
// folder holding android/versionfile; default data/update of the repository),
// --accounts FILE (default accounts.txt beside the program), --quiet, --trace (log every message).
using System;
using System.IO;
using System.Threading;

public static class GameServerProgram
{
    public static int Main(string[] vArgs)
    {
        GameServerHost vHost = CreateDefault(AppDomain.CurrentDomain.BaseDirectory);
        GameServerPorts vPorts = new GameServerPorts();
        for (int i = 0; i < vArgs.Length; ++i)
        {
            string sArg = vArgs[i];
            string sValue = i + 1 < vArgs.Length ? vArgs[i + 1] : null;
            switch (sArg)
            {
                case "--http": vPorts.mb_iHttp = int.Parse(sValue); ++i; break;
                case "--auth": vPorts.mb_iAuth = int.Parse(sValue); ++i; break;
                case "--game": vPorts.mb_iGame = int.Parse(sValue); ++i; break;
                case "--battle": vPorts.mb_iBattle = int.Parse(sValue); ++i; break;
                case "--update": vHost.mb_sUpdateDir = Path.GetFullPath(sValue); ++i; break;
                case "--accounts": vHost.mb_sAccountsFile = Path.GetFullPath(sValue); ++i; break;
                case "--quiet": vHost.mb_bVerbose = false; break;
                case "--trace": vHost.mb_bTrace = true; break;
                default:
                    Console.Error.WriteLine("usage: GameServer.exe [--http N] [--auth N] [--game N] [--battle N] [--update DIR] [--accounts FILE] [--quiet] [--trace]");
                    return 2;
            }
        }
        vHost.Start(vPorts);
        Console.WriteLine("[server] update folder " + (vHost.mb_sUpdateDir ?? "(none)") + ", reports at " + vHost.Http.mb_sReportPath + "; Ctrl-C stops");
        ManualResetEvent vStop = new ManualResetEvent(false);
        Console.CancelKeyPress += (o, e) => { e.Cancel = true; vStop.Set(); };
        vStop.WaitOne();
        vHost.Stop();
        return 0;
    }

    /// <summary>
    /// A host set up as the program starts it: accounts.txt from sProgramDir (if there), the
    /// update folder data/update and the report path of data/gamesetting.ini's EXCEPTION_REPORT,
    /// from the repository found by walking up from the working folder or else from sProgramDir.
    /// </summary>
    public static GameServerHost CreateDefault(string sProgramDir)
    {
        GameServerHost vHost = new GameServerHost();
        string sAccounts = Path.Combine(sProgramDir, "accounts.txt");
        if (File.Exists(sAccounts))
            vHost.mb_sAccountsFile = sAccounts;
        string sRoot = GameServerHost.FindRepoRoot(Directory.GetCurrentDirectory()) ?? GameServerHost.FindRepoRoot(sProgramDir);
        if (sRoot != null)
        {
            vHost.mb_sUpdateDir = Path.Combine(sRoot, "data", "update");
            vHost.mb_sReportPath = ReportPath(Path.Combine(sRoot, "data", "gamesetting.ini"));
        }
        return vHost;
    }

    /// <summary>
    /// The path part of EXCEPTION_REPORT in a gamesetting.ini, or "/report".
    /// </summary>
    public static string ReportPath(string sIni)
    {
        if (File.Exists(sIni))
        {
            foreach (string sLine in File.ReadAllLines(sIni))
            {
                string t = sLine.Trim();
                if (!t.StartsWith("EXCEPTION_REPORT", StringComparison.Ordinal) || t.IndexOf('=') < 0)
                    continue;
                string sUrl = t.Substring(t.IndexOf('=') + 1).Trim();
                Uri vUri;
                if (Uri.TryCreate(sUrl.Contains("://") ? sUrl : "http://" + sUrl, UriKind.Absolute, out vUri) && vUri.AbsolutePath.Length > 1)
                    return vUri.AbsolutePath;
            }
        }
        return "/report";
    }
}
