/*
 * Boots the game: Awake hides the control center, Start launches the Launch coroutine, and Update
 * polls the flags that coroutine sets. Launch waits for a network, detects a first install and
 * copies packaged files if so, runs the updater, then verifies data signatures. Failures only flip
 * flags; Update quits on a failed install or signature check, and once the launch and the updater
 * both report done it activates the control center and parents the camera under it.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Launcher : MonoBehaviour
{
	public	GameObject	mb_vControlCenter;
	public	GameObject	mb_vGameCamera;
	/// <summary>
	/// Set by CheckSign, so Update ignores mb_bVerifySignSuccess until a check has actually run.
	/// </summary>
	private	bool	mb_bAlreadyVerifySign	=	false;
	#region MonoBehaviour Functions

	// Use this for initialization
	void Awake () {
		GameSetting.Instance.InitDefault();
		ToolKitBaseDebugManager.Instance.Init();
		ToolKitBaseDebugManager.Instance.EnableLog = false;
		
		//Make sure Control Center exist
		if(null==mb_vControlCenter)
		{
			ToolKitBaseDebugManager.LogError("Couldn't find ControlCenter! Launcher failed!");
			Application.Quit();
		}

		if(null==mb_vGameCamera)
		{
			ToolKitBaseDebugManager.LogError("Couldn't find GameCamera! Launcher failed!");
			Application.Quit();
		}

		//Make sure control center shutdown
		mb_vControlCenter.SetActive(false);
		mb_vGameCamera.SetActive(true);
	}

	/// <summary>
	/// Starts true and is reassigned by CheckFirstInstall; until then Update treats the run as a
	/// first install.
	/// </summary>
	bool mb_bIsFirstInstall = true;
	/// <summary>
	/// Starts true; FirstInstall and WriteFileToPersistentDataPath clear it on any failure, which
	/// makes Update quit.
	/// </summary>
	bool mb_bFirstInstallSuccess = true;

	/// <summary>
	/// Only ever cleared, by CheckSign; once a check fails it stays false.
	/// </summary>
	bool mb_bVerifySignSuccess = true;
	
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//设置手机性能
		QualityController.AutoConfig();

		// Looked up by object name, apart from mb_vGameCamera; if nothing has that name, Start
		// returns and the Launch coroutine never starts.
		GameObject vCameraObj = GameObject.Find("GameCamera");
		if(null==vCameraObj)
		{
			ToolKitBaseDebugManager.LogError("Can't Find Game Camera");
			return;
		}
		//设置sdk的回调函数
		SDKRegCallback(vCameraObj);
		//SDK INIT
		TalkingDataGA.OnStart(TalkingDataGA.APP_ID_CHINESE,"Default");
		//start script
		StartCoroutine(Launch());
	}

	private void SDKRegCallback(GameObject vCameraObj)
	{
	}

	/// <summary>
	/// Set only at the end of Launch after every step succeeded.
	/// </summary>
	bool mb_bLauncherDone = false;

	// Update is called once per frame
	void Update () {

		bool bMoveFileDone = true;

		if(mb_bIsFirstInstall)
		{
			if (mb_bFirstInstallSuccess == false)
			{
				ToolKitBaseDebugManager.LogError("first intall error");
				Application.Quit();
			}
		}

		if(mb_bAlreadyVerifySign)
		{
			if(mb_bVerifySignSuccess==false)
			{
				ToolKitBaseDebugManager.LogError("verify db3 sign error");
				Application.Quit();
			}
		}

		// While the updater asks for a full reinstall, the reinstall message is reshown each frame
		// and the control center is never activated.
		if (Updater.Instance.NeedReDownload) 
		{
			ProgressController.Instance.NeedReInstall ();
			bMoveFileDone = false;
		} 
		else 
		{
			bMoveFileDone = Updater.Instance.IsDone;
		}

		// Once both are true this runs again every frame, reactivating the control center and
		// reassigning the camera's parent.
		if(mb_bLauncherDone && bMoveFileDone)
		{
			//脚本执行完毕，显示主界面
			mb_vControlCenter.SetActive(true);
			mb_vGameCamera.transform.parent = mb_vControlCenter.transform;
		}
	}
	
	#endregion
	#region Private Function

	IEnumerator Launch()
	{
		// Polls once per frame, showing the no-network dialog, until any reachability is reported;
		// then hides the dialog and continues.
		while (true) 
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) 
			{
				//if noNetwork,show a dialog!
				LaunchScreen.Instance.SetDialog(LauncherConstants.LAUNCH_NO_NETWORK);
			}
			else
			{
				LaunchScreen.Instance.ShowDialog = false;
				break;
			}

			yield return null;
		}

		//first install
		yield return StartCoroutine(CheckFirstInstall());
		if (mb_bIsFirstInstall)
		{
			yield return StartCoroutine(FirstInstall());
		}
		else
		{
			mb_bFirstInstallSuccess = true;
		}

		// Stopping here leaves mb_bLauncherDone false; Update then quits because
		// mb_bFirstInstallSuccess is false.
		if (false == mb_bFirstInstallSuccess)
		{
			yield break;
		}

		//初始化配置，主要是加载服务器URL之类的
		GameSetting.Instance.InitDefault();
		//开始更新
		yield return StartCoroutine(Updater.Instance.GameUpdate());

		CheckSign();

		if (false == mb_bVerifySignSuccess)
		{
			yield break;
		}

		mb_bLauncherDone = true;

		yield return null;
	}

	/// <summary>
	/// Sets mb_bIsFirstInstall: a missing persistent settings file means first install; otherwise
	/// GameSetting.IsNewGameSetting compares the packaged copy, and an unreadable packaged copy
	/// also counts as first install.
	/// </summary>
	IEnumerator CheckFirstInstall()
	{
		//check afterInstallPath has data,mainly check the gamesetting
		string afterInstallPath = Path.Combine(Application.persistentDataPath, LauncherConstants.ENCRYPT_GAMESETTING_FILE);

		//我们只判断gamesetting的文件有无，而不计较其内容，因为他的内容可能在更新后被新的gamesetting覆盖了，此时简简单单的判断内容不对就进行第一次安装的话，会wx的
		if (!File.Exists(afterInstallPath))
		{
			mb_bIsFirstInstall = true;
			yield break;
		}

		//if it exist ,we should compare it's content with streaming gamesetting
		string beforeInstallPath = string.Empty;

		beforeInstallPath = Path.Combine(Application.streamingAssetsPath,LauncherConstants.ENCRYPT_GAMESETTING_FILE);

		// On Android the streaming assets sit inside the compressed package, where File calls
		// can't read them; WWW can.
		WWW download = new WWW(beforeInstallPath);

		yield return download;

		if (string.IsNullOrEmpty(download.error))
		{
			//根据version来判断是否是第一次安装，如果versionCode是相同的，说明不是第一次安装
			if(GameSetting.Instance.IsNewGameSetting(download.bytes))
			{
				mb_bIsFirstInstall = true;
			}
			else
			{
				mb_bIsFirstInstall = false;
			}
		}
		else
		{
			ToolKitBaseDebugManager.Log("download [" + beforeInstallPath + "] error:" + download.error);
			mb_bIsFirstInstall = true;
		}
	}

	/// <summary>
	/// Copies each file in the packaged list from streaming assets to the same relative path in
	/// persistent storage, one at a time, stopping at the first failure; the old hot-fix, Lua and
	/// update files are removed only after every copy succeeded.
	/// </summary>
	IEnumerator FirstInstall()
	{
		ProgressController.Instance.FirstInstall ();
		mb_bFirstInstallSuccess = true;
		
		string path = Application.streamingAssetsPath;
		
		path += "/"+LauncherConstants.ANDROID_GAME_LISTFILE;
		
		ToolKitBaseDebugManager.Log("FirstInstall, move some files");

		WWW listfileDownloader = new WWW(path);

		yield return listfileDownloader;

		if (string.IsNullOrEmpty(listfileDownloader.error))
		{
			ListFile listFile = new ListFile();
			
			//fill it 
			listFile.FillFromString(listfileDownloader.text);

			//读出所有的文件路径

			System.Collections.Generic.List<string> filePathList = listFile.FileList;

			if (filePathList.Count == 0)
			{
				mb_bFirstInstallSuccess = false;
				ToolKitBaseDebugManager.LogError("parse game listfile fail");
				yield break;
			}

			// Strips the list file name back off, leaving the streaming assets directory as the
			// source root.
			string srcDirPrefix = path.Substring(0, path.LastIndexOf("/"));

			//按照这些文件路径读出文件，放到persistent目录下
			foreach(string filePath in filePathList)
			{
				string srcPath = srcDirPrefix + "/" + filePath;

				string desPath = Application.persistentDataPath + "/" + filePath;

				// The copy reports failure only through mb_bFirstInstallSuccess, so it is checked
				// after every file.
				yield return StartCoroutine(WriteFileToPersistentDataPath(srcPath, desPath));
				if (false == mb_bFirstInstallSuccess)
				{
					yield break;
				}
			}

			//第一次安装后必须把热更和Lua删掉
			if(Directory.Exists(Application.persistentDataPath+LauncherConstants.HOTFIX_DIR))
			{
				// HOTFIX_DIR and LUA_DIR start with '/', so they are concatenated; Path.Combine
				// with a rooted second part would drop the persistent path.
				Directory.Delete(Application.persistentDataPath+LauncherConstants.HOTFIX_DIR,true);
			}

			if (Directory.Exists(Application.persistentDataPath + LauncherConstants.LUA_DIR))
			{
				Directory.Delete(Application.persistentDataPath + LauncherConstants.LUA_DIR, true);
			}

			if (File.Exists(Path.Combine(Application.persistentDataPath, LauncherConstants.UPDATELIST_FILE)))
			{
				File.Delete(Path.Combine(Application.persistentDataPath, LauncherConstants.UPDATELIST_FILE));
			}

			if (File.Exists(Path.Combine(Application.persistentDataPath, LauncherConstants.LUAFIXSET_FILE)))
			{
				File.Delete(Path.Combine(Application.persistentDataPath, LauncherConstants.LUAFIXSET_FILE));
			}

			if (File.Exists(Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_UPDATE_FILE)))
			{
				File.Delete(Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_UPDATE_FILE));
			}

			if (File.Exists(Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_UPDATE_SIGN)))
			{
				File.Delete(Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_UPDATE_SIGN));
			}
		}
		else
		{
			mb_bFirstInstallSuccess = false;
			ToolKitBaseDebugManager.LogError("download [" + path + "] error:" + listfileDownloader.error);
		}
	}

	/// <summary>
	/// Reads srcFile via WWW, creates the target folder if needed and overwrites desFile; errors
	/// surface only by clearing mb_bFirstInstallSuccess.
	/// </summary>
	private IEnumerator WriteFileToPersistentDataPath(string srcFile, string desFile)
	{	
		ToolKitBaseDebugManager.Log("move " + srcFile  + " to " + desFile);
		
		WWW moveFileDownloader = new WWW(srcFile);

		yield return moveFileDownloader;

		if(string.IsNullOrEmpty(moveFileDownloader.error))
		{
			//write it to persistent data path
			if (!Directory.Exists(Path.GetDirectoryName(desFile)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(desFile));
			}
			File.WriteAllBytes(desFile, moveFileDownloader.bytes);
		}
		else
		{
			mb_bFirstInstallSuccess = false;
			ToolKitBaseDebugManager.LogError("download [" + srcFile + "] error:" + moveFileDownloader.error);
		}
	}

	/// <summary>
	/// Verifies the base database against its RSA signature, then, when GameSetting names an update
	/// list, checks that list's MD5 and that each listed file exists. Each failure clears
	/// mb_bVerifySignSuccess; later checks still run, except the per-line loop, which stops at the
	/// first problem.
	/// </summary>
	private	void	CheckSign()
	{
		mb_bAlreadyVerifySign	=	true;
		string vDbPath;
		string vSignPath;

		//正常流程校验
		vDbPath=Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_FILE);
		vSignPath=Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_SIGN_FILE);

		if(!File.Exists(vDbPath) || !File.Exists(vSignPath))
		{
			ToolKitBaseDebugManager.LogError("db3 file:"+vDbPath+", sign file:"+vSignPath+" don't exist");
			mb_bVerifySignSuccess = false;
		}
		else
		{
			if(!RSASign.VerifySignature(vDbPath,vSignPath))
			{
				ToolKitBaseDebugManager.LogError("check db3 sign fail");
				mb_bVerifySignSuccess = false;
			}
		}

		//热更新校验
		if(string.Empty != GameSetting.Instance.UpdateList)
		{
			//先检查混更文件列表是否被篡改
			string vHotUpdatePath;
			string vHotUpdateDB;
			string vHotUpdateSign;
			//正常流程校验
			vHotUpdatePath=Path.Combine(Application.persistentDataPath, LauncherConstants.UPDATELIST_FILE);
			vHotUpdateDB=Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_UPDATE_FILE);
			vHotUpdateSign=Path.Combine(Application.persistentDataPath, LauncherConstants.DB3_UPDATE_SIGN);
				
			if(!File.Exists(vHotUpdatePath))
			{
				ToolKitBaseDebugManager.LogError("update list file don't exist!");
				mb_bVerifySignSuccess = false;
			}
			else
			{
				byte[] fileBuff=File.ReadAllBytes(vHotUpdatePath);
				
				string vMD5=MD5Creator.GetLowerMD5HashFromBytes(fileBuff);

				if(GameSetting.Instance.UpdateList.CompareTo(vMD5) != 0)
				{
					ToolKitBaseDebugManager.LogError("update list file has been changed!");
					mb_bVerifySignSuccess = false;
				}

				// Each non-empty line is appended directly to persistentDataPath, so lines are
				// expected to begin with a separator; a blank line after a trailing newline is
				// skipped.
				string strConentt=System.Text.Encoding.Default.GetString(fileBuff);

				string[] vSepList=strConentt.Split('\n');
					
				for(int i = 0,iCount = vSepList.Length;i < iCount;i++)
				{
					if(vSepList[i] == string.Empty)
					{
						continue;
					}
						
					if(!File.Exists(Application.persistentDataPath+vSepList[i]))
					{
						ToolKitBaseDebugManager.LogError("update file : "+vSepList[i]+" don't exist!");
						mb_bVerifySignSuccess = false;
						break;
					}
	
					//if is db3 file, verify it's signature
					if(vSepList[i].Contains(".db3"))
					{
						if(!RSASign.VerifySignature(vHotUpdateDB,vHotUpdateSign))
						{
							ToolKitBaseDebugManager.LogError("check update db3 sign fail");
							mb_bVerifySignSuccess = false;
							break;
						}
					}


				}
					
			}
		}
	}
	
	#endregion
}
