/*
 * Lazily created singleton that turns update progress into LaunchScreen progress values and tip
 * text. SizeList must be set first: it records per-file sizes and their total and switches on
 * download reporting. StartDownloadFile is expected with indexes 0, 1, 2 in order, because it
 * builds the bytes already downloaded by adding the previous file's size, which
 * SingleDownloadProgress combines with the current file's fraction.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressController
{
	private List<int> mb_vSizeList;
	private int mb_iTotalSize;
	private int mb_iFileNum;
	private int mb_iDownloadIdx;
	private int mb_iBytesDownload;
	private bool mb_bDownloadFile;
	private string mb_vUpdateTip;

	private static ProgressController mb_vInstance;
	public static ProgressController Instance
	{
		get
		{
			
			if (mb_vInstance == null)
			{
				mb_vInstance = new ProgressController();
			}
			
			return mb_vInstance;
		}
	}

	public List<int> SizeList
	{
		set
		{
			mb_vSizeList = value;
			mb_iFileNum = mb_vSizeList.Count;
			mb_iTotalSize = 0;
			// E.g. sizes [100, 300] give a total of 400 and a file count of 2.
			for(int i = 0, iCount = mb_vSizeList.Count;i < iCount; i++)
			{
				mb_iTotalSize += mb_vSizeList[i];
			}
			mb_bDownloadFile = true;
		}
	}

	public string UpdateTip
	{
		get{return mb_vUpdateTip + "\n需要：" + FormatFileSize(mb_iTotalSize) ;}
	}

	public void SingleDownloadProgress(float vProgress)
	{
		if(mb_bDownloadFile)
		{
			LaunchScreen.Instance.SetTip2("正在下载第" + (mb_iDownloadIdx + 1).ToString() + "/" + mb_iFileNum.ToString() + "个文件：" + FormatFileSize(Mathf.RoundToInt(mb_vSizeList[mb_iDownloadIdx]*vProgress)) + "/" + FormatFileSize(mb_vSizeList[mb_iDownloadIdx]));
			// Continuing the example: during file 1, after StartDownloadFile(1) added 100,
			// progress 0.5 gives (300*0.5 + 100)/400 = 0.625.
			LaunchScreen.Instance.Progress = (mb_vSizeList[mb_iDownloadIdx]*vProgress + mb_iBytesDownload)/mb_iTotalSize;
		}
	}

	public void StartDownloadFile(int idx)
	{
		mb_iDownloadIdx = idx;
		if(0 == idx)
		{
			LaunchScreen.Instance.AutoIncrement = false;
			mb_iBytesDownload = 0;
		}
		else
		{
			mb_iBytesDownload += mb_vSizeList[idx-1];
		}
	}

	public void DecompressFile(int idx)
	{
		LaunchScreen.Instance.AutoIncrement = true;
		// E.g. idx 1 of 4 files sets the bar to 0.25 and shows file 2/4.
		LaunchScreen.Instance.Progress = (float)idx/mb_iFileNum;
		LaunchScreen.Instance.SetTip2("正在解压第" + (idx + 1).ToString() + "/" + mb_iFileNum.ToString() + "个文件");
	}

	public void FinishUpdate()
	{
		LaunchScreen.Instance.Progress = 0;
		string[] tipStr = LauncherConstants.TIP.Split('\n');
		// tipStr holds one entry per line of LauncherConstants.TIP.
		int idx = ToolKitBaseHelper.RandomInt (0, tipStr.Length);
		LaunchScreen.Instance.SetTip2(tipStr[idx]);
		LaunchScreen.Instance.AutoIncrement = true;
		LaunchScreen.Instance.SetIncrement (0.003f);
	}

	public void NoNeedUpdate()
	{
		LaunchScreen.Instance.Progress = 0;
		string[] tipStr = LauncherConstants.TIP.Split('\n');
		int idx = ToolKitBaseHelper.RandomInt (0, tipStr.Length);
		LaunchScreen.Instance.SetTip2(tipStr[idx]);
		LaunchScreen.Instance.AutoIncrement = true;
		LaunchScreen.Instance.SetIncrement (0.003f);
	}

	public void FirstInstall()
	{
		LaunchScreen.Instance.SetTip2(LauncherConstants.LAUNCH_FIRST_INSTALL);
		LaunchScreen.Instance.AutoIncrement = true;
	}

	public void CheckUpdate()
	{
		LaunchScreen.Instance.SetTip2(LauncherConstants.LAUNCH_CHECK_UPDATE);
		LaunchScreen.Instance.AutoIncrement = true;
	}

	public void HotUpdate(string vOld, string vNew)
	{
		// The stored tip later gets the total download size appended by UpdateTip.
		mb_vUpdateTip = "更新版本";
		LaunchScreen.Instance.SetShowTip (mb_vUpdateTip + vOld + " --> " + vNew);
		mb_vUpdateTip += "\n" + vOld + " -->" + vNew;
	}

	public void NeedReInstall()
	{
		LaunchScreen.Instance.SetShowTip (LauncherConstants.LAUNCH_NEED_REINSTALL);
		LaunchScreen.Instance.SetSpecialShowTip ();
	}

	private string FormatFileSize(int iSize)
	{
		// Thresholds are powers of ten while divisors are 1024: 999 gives '999B', 1500 gives
		// '1.46kB', 2000000 gives '1.91MB'.
		if (iSize < 1000) 
		{
			return iSize.ToString() + "B";
		}
		else if (iSize < 1000 * 1000) 
		{
			return (iSize/1024f).ToString("f2") + "kB";
		} 
		else 
		{
			return (iSize/(1024f*1024)).ToString("f2") + "MB";
		}
	}

}
