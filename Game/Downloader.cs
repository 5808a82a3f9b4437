/*
 * Coroutine helper that waits for a WWW download to finish. Each frame it passes the loader's
 * progress to ProgressController. It stops after a timeout. Instance finds the component in the
 * scene on first access.
 */
using UnityEngine;
using System.Collections;


public class Downloader : MonoBehaviour
{
	private static Downloader instance;
	
	static public Downloader Instance
	{
		get
		{
			if (null == instance)
			{
				instance = GameObject.FindObjectOfType(typeof(Downloader)) as Downloader;
			}
			return instance;
		}
	}
	
	/// <summary>
	/// 异步下载数据
	/// </summary>
    public IEnumerator WaitForLoadingComplete(WWW vLoader, float fTimeout)
    {
        float fStartTime = Time.realtimeSinceStartup;

        while(!vLoader.isDone)
        {
            ProgressController.Instance.SingleDownloadProgress(vLoader.progress);
            yield return null;
			
	        // Timeout is checked after each yield against real time, so Time.timeScale does not
	        // affect it; on timeout it only logs and ends, so the caller must check isDone itself.
	        if(Time.realtimeSinceStartup - fStartTime > fTimeout)
	        {
	            ToolKitBaseDebugManager.LogError(string.Format("read from {0} timeout", vLoader.url));
	            yield break;
	        }
        }
    }
}
