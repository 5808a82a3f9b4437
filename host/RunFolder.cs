// The run folder: what the Unity player finds on a device. StreamingAssets is made from data/ at every start
// (GameLogicData.db3 from GameLogicData.sql, gamesetting.enc from gamesetting.ini by the game's own Encryptor,
// SinLut.txt, android_filelist.txt); persistent starts empty and is filled by the game (Launcher's first install).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Host
{
    public static class RunFolder
    {
        public static string mb_sDataDir;
        public static string mb_sRunDir;
        public static string mb_sStreamingDir;
        public static string mb_sPersistentDir;

        /// <summary>data/ given, or the first folder holding data/GameLogicData.sql walking up from the exe's folder
        /// (then from the current folder).</summary>
        public static string FindDataDir(string sGiven)
        {
            if (!string.IsNullOrEmpty(sGiven)) return Path.GetFullPath(sGiven);
            foreach (string sStart in new[] { AppDomain.CurrentDomain.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo d = new DirectoryInfo(sStart); d != null; d = d.Parent)
                {
                    string sData = Path.Combine(d.FullName, "data");
                    if (File.Exists(Path.Combine(sData, "GameLogicData.sql"))) return sData;
                }
            }
            throw new DirectoryNotFoundException("no data/GameLogicData.sql above " + AppDomain.CurrentDomain.BaseDirectory + " (use --data <dir>)");
        }

        /// <summary>Makes the folders, points the Application paths, PlayerPrefs and the views at them and writes StreamingAssets.
        /// Must run before anything touches ToolKitBaseDBManager, ToolkitBaseMathFix64Manager or UserInfo (they keep the path they first see).</summary>
        public static void Prepare(string sDataDir, string sRunDir, bool bFresh)
        {
            mb_sDataDir = sDataDir;
            mb_sRunDir = Path.GetFullPath(sRunDir);
            mb_sStreamingDir = Path.Combine(mb_sRunDir, "StreamingAssets");
            mb_sPersistentDir = Path.Combine(mb_sRunDir, "persistent");
            string sDataPath = Path.Combine(mb_sRunDir, "Data");

            if (bFresh && Directory.Exists(mb_sPersistentDir)) Directory.Delete(mb_sPersistentDir, true);
            Directory.CreateDirectory(mb_sStreamingDir);
            Directory.CreateDirectory(mb_sPersistentDir);
            Directory.CreateDirectory(sDataPath);

            Application.persistentDataPath = mb_sPersistentDir;
            // A URL, as on Android ("jar:file://..."): Launcher reads StreamingAssets with WWW.
            Application.streamingAssetsPath = "file://" + mb_sStreamingDir;
            Application.dataPath = sDataPath;
            Application.temporaryCachePath = Path.Combine(mb_sRunDir, "Temp");
            PlayerPrefs.FilePath = Path.Combine(mb_sRunDir, "playerprefs.txt");
            Resources.ViewRoot = Path.Combine(sDataDir, "views");

            BuildDb(Path.Combine(sDataDir, "GameLogicData.sql"), Path.Combine(mb_sStreamingDir, "GameLogicData.db3"));
            // The game's own Encryptor (AES, key in the code) makes gamesetting.enc, so GameSetting reads it back.
            byte[] vIni = File.ReadAllBytes(Path.Combine(sDataDir, "gamesetting.ini"));
            File.WriteAllBytes(Path.Combine(mb_sStreamingDir, "gamesetting.enc"), Encryptor.EncodeBytes(vIni));
            File.Copy(Path.Combine(sDataDir, "SinLut.txt"), Path.Combine(mb_sStreamingDir, "SinLut.txt"), true);
            File.Copy(Path.Combine(sDataDir, "android_filelist.txt"), Path.Combine(mb_sStreamingDir, "android_filelist.txt"), true);
        }

        /// <summary>A plain SQLite 3 file from the SQL script (no signature is made: there is no key).</summary>
        public static void BuildDb(string sSqlFile, string sDbFile)
        {
            if (File.Exists(sDbFile)) File.Delete(sDbFile);
            string sSql = File.ReadAllText(sSqlFile, Encoding.UTF8);
            using (SqliteConnection vConn = new SqliteConnection("Data Source=" + sDbFile + ";Version=3"))
            {
                vConn.Open();
                // The script holds its own BEGIN/COMMIT.
                using (SqliteCommand vCmd = new SqliteCommand(sSql, vConn)) vCmd.ExecuteNonQuery();
                vConn.Close();
            }
        }

        /// <summary>Launcher's first install behind its checks: if persistent/gamesetting.enc is missing or the bundled one is newer
        /// (the game's own GameSetting.IsNewGameSetting), copy every file the bundled list names (parsed by the game's ListFile)
        /// into persistent and delete the hot-fix leftovers, as Launcher.FirstInstall does. True if it copied.</summary>
        public static bool FirstInstall()
        {
            string p = Application.persistentDataPath, sa = mb_sStreamingDir;
            if (File.Exists(Path.Combine(p, "gamesetting.enc")))
            {
                byte[] vBundled = File.ReadAllBytes(Path.Combine(sa, "gamesetting.enc"));
                if (!GameSetting.Instance.IsNewGameSetting(vBundled)) return false;
            }
            List<string> vFiles = ParseListFile(File.ReadAllText(Path.Combine(sa, "android_filelist.txt")));
            if (vFiles.Count == 0) throw new InvalidDataException("empty android_filelist.txt");
            foreach (string sFile in vFiles)
            {
                string sDest = p + "/" + sFile;
                Directory.CreateDirectory(Path.GetDirectoryName(sDest));
                File.WriteAllBytes(sDest, File.ReadAllBytes(sa + "/" + sFile));
            }
            if (Directory.Exists(p + "/HotFix")) Directory.Delete(p + "/HotFix", true);
            if (Directory.Exists(p + "/Lua/")) Directory.Delete(p + "/Lua/", true);
            foreach (string s in new[] { "HotFixList", "luafixsetting.txt", "GameLogicDataUpdate.db3", "GameLogicDataUpdate.sign" })
                if (File.Exists(Path.Combine(p, s))) File.Delete(Path.Combine(p, s));
            return true;
        }

        /// <summary>The file list parsed by the game's own ListFile (an internal class of Game.dll, so reached by reflection).</summary>
        static List<string> ParseListFile(string sContent)
        {
            Type t = typeof(GameSetting).Assembly.GetType("ListFile", true);
            object vList = Activator.CreateInstance(t, true);
            t.GetMethod("FillFromString", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(vList, new object[] { sContent });
            return (List<string>)t.GetProperty("FileList", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(vList, null);
        }
    }
}
