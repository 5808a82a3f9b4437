/*
 * Runs the startup update check. It fetches a version string from the update server and compares
 * it with the local game version. When a hot update is due, it downloads each listed file as a
 * .tmp copy, checks its MD5 and copies it into its final folder under persistentDataPath.
 * GameUpdate drives this as one coroutine and sets IsDone at its end, and callers then read
 * NeedReDownload. The fields pass results between the nested coroutines, and failed requests are
 * retried in loops that show a dialog.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Updater : MonoBehaviour
{
    /// <summary>
    /// 临时文件的扩展名
    /// </summary>
    private const string mb_vTmpExtension = ".tmp";
    /// <summary>
    /// assetbundle的扩展名
    /// </summary>
    private const string mb_vAssetBundleExtension = ".unity3d";
    /// <summary>
    /// URL部分的分隔符
    /// </summary>
    private const string mb_vURLSeparator = "/";
    /// <summary>
    /// 更新器单件
    /// </summary>
    static private Updater instance = null;
    /// <summary>
    /// Looks up the scene component on first use and caches it; it returns null when no Updater
    /// exists in the loaded scenes.
    /// </summary>
    static public Updater Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType<Updater>() ;
            }

            return instance;
        }
    }
    /// <summary>
    /// 指示检查版本喜下载是否完成
    /// </summary>
    bool mb_bIsDone = false;
    /// <summary>
    /// Becomes true at the end of GameUpdate on every path, whether or not an update was applied.
    /// </summary>
    public bool IsDone
    {
        get
        {
            return mb_bIsDone;
        }
    }

    /// <summary>
    /// 指示检查版本是否要求强制下载完整包
    /// </summary>
    bool mb_bNeedReDownload = false;
    /// <summary>
    /// Set only when the version comparison returns ReDownload, in which case no hot update runs.
    /// </summary>
    public bool NeedReDownload
    {
        get
        {
            return mb_bNeedReDownload;
        }
    }

    /// <summary>
    /// 指示检查版本是否需要下载更新包
    /// </summary>
    bool mb_bNeedUpdate = false;

    /// <summary>
    /// 是否已经从文件中写入了本地的版本信息
    /// </summary>
    bool mb_bCommit = false;
    public bool BeCommit
    {
        set
        {
            mb_bCommit = value;
        }
    }

    /// <summary>
    /// MD5文件校验结果
    /// </summary>
    bool mb_bCheckMD5Ret = true;

    /// <summary>
    /// 指示文件是否下载
    /// </summary>
    bool mb_bDownloadFile = true;

    /// <summary>
    /// 指示检查版本是否通过
    /// </summary>
    bool mb_bCheckVersionPass = false;

    /// <summary>
    /// 远程版本
    /// </summary>
    string mb_vRemoteVersion = null;

    /// <summary>
    /// 更新服务器地址的前缀
    /// </summary>
    string mb_vUpdateServerUrlPrefix = null;

    /// <summary>
    /// 热补丁路径
    /// </summary>
    static string mb_vHotfixPath;

    /// <summary>
    /// 是否在下载版本文件
    /// </summary>
    bool mb_bDownloadingVersion = false;

    /// <summary>
    /// 文件更新列表
    /// </summary>
    List<string> mb_vDownloadFileList = new List<string>();

    /// <summary>
    /// 是否重新获取版本文件
    /// </summary>
    bool mb_bCheckRemoteVersionAgain = true;
    public bool CheckRemoteVersionAgain
    {
        set
        {
            mb_bCheckRemoteVersionAgain = value;
        }
    }

    /// <summary>
    /// Makes the first failed version check show the network dialog even while another fetch could
    /// still be requested.
    /// </summary>
    bool mb_bNetDialogShowed = false;

    /// <summary>
    /// 游戏更新的主体流程
    /// </summary>
    /// <returns></returns>
    public IEnumerator GameUpdate()
    {
        float fStartUpdate = ToolKitBaseTimeManager.Instance.GetProcessTimeFloat();
        ProgressController.Instance.CheckUpdate();

        // 生成更新服务器的地址
        mb_vUpdateServerUrlPrefix = "http://" + GameSetting.Instance.UpdateServerIP + "/android";
        
        // 生成远程版本信息的地址
        string vVersionURL = mb_vUpdateServerUrlPrefix + "/versionfile?random=" + ToolKitBaseTimeManager.Instance.GetCurrentSec();

        // 检查远程版本信息
        yield return StartCoroutine(CheckRemoteVersion(vVersionURL));
		
        // 检测版本信息, 根据检查结果进行相应的处理
        while( true ) 
        {
            // CheckRemoteVersion clears mb_bCheckRemoteVersionAgain each time it fetches, so after
            // a failure the later calls here return at once. The loop keeps waiting until
            // CheckRemoteVersionAgain is set to true from outside, which allows one more fetch.
            if( mb_bCheckVersionPass )
            {
                LaunchScreen.Instance.ShowDialog = false;
                break;
            }
            else
            {
                // The dialog shows on the first failure, and again whenever no fetch is running
                // and no new fetch has been requested.
                if( ( !mb_bDownloadingVersion && !mb_bCheckVersionPass && !mb_bCheckRemoteVersionAgain ) || !mb_bNetDialogShowed )
                {
                    mb_bNetDialogShowed = true;
                    LaunchScreen.Instance.SetDialog("Internet terganggu, silakan periksa koneksi internet Anda!");
                }
            }

            // 更新版本信息
            yield return StartCoroutine(CheckRemoteVersion(vVersionURL));
        }

        // Only a HotUpdate comparison result sets this; any other result goes straight to IsDone.
        if( mb_bNeedUpdate)
        {
            // 开始更新
            yield return StartCoroutine(StartUpdate());

            // md5文件校验失败的话，删除下载的文件
            if (!mb_bCheckMD5Ret )
            {
                // 无法更新的话，进入登陆界面
                CleanUpdateFiles();
            }
			// 下载文件出错的话，删除下载的文件
			else if( !mb_bDownloadFile )
			{
                // 无法更新的话，进入登陆界面
                CleanUpdateFiles();
			}
			else
			{
				// 更新tmp文件重命名
				yield return StartCoroutine( RenameUpdateFiles() );
                
                // 更新GameSetting文件的版本
                ToolKitBaseDebugManager.Log("rewrite gamesetting file version to:"+mb_vRemoteVersion);
                GameSetting.Instance.InitDefault();

                // 清除之前更新缓存里面下载的文件
                CleanUpdateFiles();
                ProgressController.Instance.FinishUpdate();
                // Reports the time since fStartUpdate as the update duration.
                yield return StartCoroutine(ToolKitBaseDebugManager.Instance.ReportUpdateSuccess(ToolKitBaseTimeManager.Instance.GetProcessTimeFloat() - fStartUpdate));
            }
        }

        mb_bIsDone = true;
    }

    /// <summary>
    /// Deletes every .tmp path recorded by GetUpdateFileByBytes, both on failure and after the
    /// rename step has copied the files out; the list itself is not cleared.
    /// </summary>
    private void CleanUpdateFiles()
    {
        for( int i = 0, iCount = mb_vDownloadFileList.Count; i < iCount; i++)
        {
            File.Delete(mb_vDownloadFileList[i]);
        }
    }

    /// <summary>
    /// Copies each downloaded .tmp file to a target chosen from a marker in its name, checked in
    /// this order. GUI_, GFX_, AUDIO_, MODEL_ and TEX_ go to matching folders under HotFix, .lua
    /// files go to the Lua folder, and anything else goes to the root of persistentDataPath.
    /// </summary>
    private IEnumerator RenameUpdateFiles()
    {
        mb_vHotfixPath = Application.persistentDataPath + "/HotFix";

        int index = 0;
        int max = mb_vDownloadFileList.Count;
		while (index < max) 
		{
            // Reports progress for this file and yields one frame before copying.
            ProgressController.Instance.DecompressFile(index);
            yield return null;

            // Dropping the extension removes ".tmp", so "GUI_main.unity3d.tmp" becomes
            // "GUI_main.unity3d"; only the file name is kept, not any subfolder from the list.
            string fileName = Path.GetFileNameWithoutExtension(mb_vDownloadFileList[index]);
            string targetPath;
            if( fileName.Contains("GUI_") )
            {
                targetPath = GetHotfixTargetPath(fileName,"/GUI/", "GUI_");
            }
            else if( fileName.Contains("GFX_") )
            {
                targetPath = GetHotfixTargetPath(fileName,"/Gfx/", "GFX_");
            }
            else if( fileName.Contains("AUDIO_") )
            {
                targetPath = GetHotfixTargetPath(fileName,"/Audio/", "AUDIO_");
            }
            else if (fileName.Contains("MODEL_"))
            {
                targetPath = GetHotfixTargetPath(fileName, "/Model/", "MODEL_");
            }
            else if (fileName.Contains("TEX_"))
            {
                targetPath = GetHotfixTargetPath(fileName, "/Texture/", "TEX_");
            }
            else if (fileName.Contains(".lua"))
            {
                if (!System.IO.Directory.Exists(Application.persistentDataPath + "/Lua/"))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/Lua/");
                }
                // For "foo.lua.tmp" the name here is "foo.lua", and the target becomes Lua/foo
                // with no extension.
                targetPath = Application.persistentDataPath + "/Lua/" + Path.GetFileNameWithoutExtension(fileName);
            }
            else
            {
                string originalName = fileName.Replace(mb_vTmpExtension, string.Empty);
                targetPath = Path.Combine(Application.persistentDataPath, originalName);
            }

            // Removes any existing file at the target before the new one is copied there.
            File.Delete(targetPath);

            Compressor.JustCopyFile(mb_vDownloadFileList[index], targetPath);
            ToolKitBaseDebugManager.Log("decompress filePath:" + mb_vDownloadFileList[index] + " to formalPath:" + targetPath);

            index++;
        }
    }

    /// <summary>
    /// Removes as many leading characters as the prefix has, drops the remaining extension and
    /// appends .unity3d, creating the folder if needed. For "GUI_main.unity3d" with "/GUI/" and
    /// "GUI_" the result is HotFix/GUI/main.unity3d.
    /// </summary>
    private string GetHotfixTargetPath(string vFileName, string vDir, string vPrefix)
    {
        string vNewDir = mb_vHotfixPath + vDir;
        string fileDir = vNewDir + Path.GetFileNameWithoutExtension(vFileName.Substring(vPrefix.Length)) + mb_vAssetBundleExtension;

        if ( !Directory.Exists(vNewDir) )
        {
            Directory.CreateDirectory(vNewDir);
        }

        return fileDir;
    }

    /// <summary>
    /// If fetching or parsing the list fails, the whole list is requested again from its first
    /// file, until that succeeds.
    /// </summary>
    private IEnumerator StartUpdate()
    {
        // 更新列表的URL
        string updateListURL = mb_vUpdateServerUrlPrefix + "/" + mb_vRemoteVersion + "/updatelist" +"?random=" + ToolKitBaseTimeManager.Instance.GetCurrentSec();

        yield return StartCoroutine(GetUpdateList(updateListURL));

        while( !mb_bDownloadFile )
        {
            // Reset before the retry, so only a new failure keeps the loop going.
            mb_bDownloadFile = true;
            LaunchScreen.Instance.SetDialog("Download gagal, sedang mencoba download ulang…");
            yield return StartCoroutine(GetUpdateList(updateListURL));

            yield return null;
        }
    }

    /// <summary>
    /// Parses the list into names, MD5 hashes and sizes read at the same index, then downloads each
    /// file in order. A file that fails to download or fails its hash check is fetched again, with
    /// a dialog, before the next index. A failed or empty list sets mb_bDownloadFile to false for
    /// StartUpdate to retry.
    /// </summary>
    private IEnumerator GetUpdateList(string updateListURL)
    {
        WWW updatelistDownloader = new WWW(updateListURL);
        yield return StartCoroutine(Downloader.Instance.WaitForLoadingComplete(updatelistDownloader, 15));
        if (false == updatelistDownloader.isDone || false == string.IsNullOrEmpty(updatelistDownloader.error))
        {
            mb_bDownloadFile = false;
            ToolKitBaseDebugManager.LogError("get version file [" + updateListURL + "] error: " + updatelistDownloader.error);
            yield break;
        }

        ListFile updatelistFile = new ListFile();
        updatelistFile.FillFromString(updatelistDownloader.text);

        List<string> fileList = updatelistFile.FileList;
        List<string> md5List = updatelistFile.MD5List;

        if (fileList.Count == 0)
        {
            mb_bDownloadFile = false;
            ToolKitBaseDebugManager.LogError("parse file [" + updateListURL + "] fail");
            yield break;
        }

        // 设置总下载大小
        ProgressController.Instance.SizeList = updatelistFile.SizeList;

        int index = 0;
        int max = fileList.Count;
        while (index < max)
        {
            // 通知进度条开始下载
            ProgressController.Instance.StartDownloadFile(index);

            yield return StartCoroutine(this.GetUpdateFileByBytes(fileList[index], md5List[index]));

            // mb_bCheckMD5Ret changes only when a later download succeeds, so a hash mismatch
            // keeps this loop retrying until the bytes match.
            while (!mb_bDownloadFile || !mb_bCheckMD5Ret)
            {
                mb_bDownloadFile = true;
                LaunchScreen.Instance.SetDialog("Download gagal, sedang mencoba download ulang…");

                yield return StartCoroutine(this.GetUpdateFileByBytes(fileList[index], md5List[index]));

                LaunchScreen.Instance.ShowDialog = false;

                yield return null;
            }

            index++;
        }
    }

    /// <summary>
    /// Downloads one listed file from server/version/file into persistentDataPath/file.tmp. A
    /// download error sets mb_bDownloadFile to false, and a hash mismatch sets mb_bCheckMD5Ret to
    /// false and writes nothing. Only files that pass are written and recorded.
    /// </summary>
    private IEnumerator GetUpdateFileByBytes(string file, string md5)
    {
        string localFile = Application.persistentDataPath + Path.DirectorySeparatorChar + file + mb_vTmpExtension;
        // A listed name such as "../x" would resolve outside persistentDataPath; such an entry is
        // skipped without changing either flag.
        if (!IsInsideFolder(localFile, Application.persistentDataPath))
        {
            ToolKitBaseDebugManager.LogError("file: " + file + " is outside the data folder, skipped");
            yield break;
        }

        // 下载最新包
        string url = mb_vUpdateServerUrlPrefix + "/" + mb_vRemoteVersion + "/" + WWW.EscapeURL(file) + "?random=" + ToolKitBaseTimeManager.Instance.GetCurrentSec();
        WWW updateDownloader = new WWW(url);
        yield return StartCoroutine(Downloader.Instance.WaitForLoadingComplete(updateDownloader, 20));
        if (false == updateDownloader.isDone || false == string.IsNullOrEmpty(updateDownloader.error))
        {
            mb_bDownloadFile = false;
            ToolKitBaseDebugManager.LogError("get update file [" + url + "] error: " + updateDownloader.error);
            yield break;
        }
        
        ToolKitBaseDebugManager.Log("download file [" + url + "] success");

        // 检查MD5值
        string localMD5 = MD5Creator.GetLowerMD5HashFromBytes(updateDownloader.bytes);
        // The hash from the update list must compare equal to the hash computed from the
        // downloaded bytes.
        mb_bCheckMD5Ret = (md5.CompareTo(localMD5) == 0);
        if (false == mb_bCheckMD5Ret)
        {
            ToolKitBaseDebugManager.LogError("file: " + file + " md5 check failed!");
            yield break;
        }

        // Takes everything before the last separator, so a listed name with subfolders gets those
        // folders created.
        string localDir = localFile.Substring(0, localFile.LastIndexOf(Path.DirectorySeparatorChar));
        

        // An older .tmp is deleted only when the folder already exists, since a newly created
        // folder cannot hold one.
        if (!Directory.Exists(localDir))
        {
            Directory.CreateDirectory(localDir);
        }
        else if( File.Exists(localFile) )
        {
            File.Delete(localFile);
        }
        
        File.WriteAllBytes(localFile, updateDownloader.bytes);

        mb_vDownloadFileList.Add(localFile);
    }

    /// <summary>
    /// Resolves both paths to absolute form and gives the base exactly one trailing separator, so
    /// with base "/data/app" the path "/data/app2/x" fails while "/data/app/x" passes.
    /// </summary>
    private static bool IsInsideFolder(string vPath, string vBase)
    {
        string fullBase = Path.GetFullPath(vBase).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(vPath);
        return fullPath.StartsWith(fullBase, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// 判定版本信息
    /// </summary>
    /// <param name="versionURL">Version URL.</param>
    private IEnumerator CheckRemoteVersion(string versionURL)
    {
        // Each fetch clears this flag, so the coroutine does nothing until CheckRemoteVersionAgain
        // is set to true again.
        if (false == mb_bCheckRemoteVersionAgain)
        {
            yield break;
        }

        // True while the request is pending; every exit path below clears it.
        mb_bDownloadingVersion = true;

        mb_bCheckRemoteVersionAgain = false;

        WWW versionDownloader = new WWW(versionURL);
        yield return StartCoroutine(Downloader.Instance.WaitForLoadingComplete(versionDownloader, 10));
        if (false == versionDownloader.isDone || false == string.IsNullOrEmpty(versionDownloader.error))
        {
            ToolKitBaseDebugManager.LogError("get version file [" + versionURL + "] error: " + versionDownloader.error);
            mb_bCheckVersionPass = false;
            mb_bDownloadingVersion = false;
            yield break;
        }
        mb_vRemoteVersion = versionDownloader.text;

        // Line breaks are stripped so a trailing newline does not reach the version parser.
        mb_vRemoteVersion = mb_vRemoteVersion.Replace("\r", string.Empty).Replace("\n", string.Empty);

        GameVersion localVersion = GameSetting.Instance.GameVersionObj;
        if (null == localVersion)
        {
            ToolKitBaseDebugManager.LogError("version file is null!");
            mb_bCheckVersionPass = false;
            mb_bDownloadingVersion = false;
            yield break;
        }

        // In the iOS review build the check passes without comparing, so neither update flag is
        // set.
        if (!ControlCenter.mb_bIsIOSReviewVersion)
        {
            //如果是白名单用户,使用白名单版本信息
            if (UserInfo.Instance.WhiteUser)
            {
                // The text holds two entries separated by '|': the first for normal users and the
                // second for whitelisted ones, as UserInfo.WhiteUser reports.
                mb_vRemoteVersion = mb_vRemoteVersion.Split('|')[1];
            }
            else
            {
                mb_vRemoteVersion = mb_vRemoteVersion.Split('|')[0];
            }

            GameVersion remoteVersion = new GameVersion();
            // A string that GameVersion.Init rejects leaves the check failed, so GameUpdate waits
            // for another fetch.
            if (false == remoteVersion.Init(mb_vRemoteVersion))
            {
                ToolKitBaseDebugManager.LogError("remoteVersion init fail");
                mb_bCheckVersionPass = false;
            }
            else
            {
                GameVersion.CompareRet ret = localVersion.Compare(remoteVersion);
                ToolKitBaseDebugManager.Log("local version:" + localVersion.VersionString + ", server version:" + mb_vRemoteVersion + ", version compare ret:" + ret);

                // Any successful comparison passes; the result only chooses between hot update,
                // full redownload and no update.
                mb_bCheckVersionPass = true;
                if (GameVersion.CompareRet.ReDownload == ret)
                {
                    mb_bNeedUpdate = false;
                    mb_bNeedReDownload = true;
                }
                else if (GameVersion.CompareRet.HotUpdate == ret)
                {
                    mb_bNeedUpdate = true;
                }
                else
                {
                    mb_bNeedUpdate = false;
                }
            }
        }
        else
        {
            mb_bCheckVersionPass = true;
        }

        mb_bDownloadingVersion = false;
    }
}
