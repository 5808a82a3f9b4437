/*
 * Loads a configured scene asynchronously while stepping a loading-screen progress bar. Load looks
 * up the map entry and starts _loadAsync, which holds scene activation until the displayed
 * percentage has climbed to 100. OnLevelWasLoaded clears the loading flag once Unity reports the
 * new level. Refesh reapplies per-scene audio and prefab pools for the entry found by the last
 * Load.
 */
using System.Collections;
using UnityEngine;

public class ToolKitSceneLoader : MonoBehaviour
{
    #region instance
    private static ToolKitSceneLoader mb_skInstance;
    public static ToolKitSceneLoader Instance
    {
        get
        {
            if (mb_skInstance == null)
            {
                // Found lazily by searching the scene; the getter returns null while no
                // ToolKitSceneLoader exists.
                mb_skInstance = FindObjectOfType(typeof(ToolKitSceneLoader)) as ToolKitSceneLoader;
            }
            return mb_skInstance;
        }
    }
    #endregion
    private ConfigSceneList.DataEntry mb_vDataEntry;
    private bool mb_bLoading;
    public bool Load(int iMapID)
    {
        mb_vDataEntry = ToolKitBaseDBManager.Instance.ConfigInfoSceneList.GetEntryPtr(iMapID);
        if (mb_vDataEntry == null)
        {
            ToolKitBaseDebugManager.LogError("Can't find map res :" + iMapID);
            return false;
        }
        mb_bLoading = true;
        StartCoroutine(_loadAsync());
        return true;
    }
    public bool IsLoading
    {
        get
        {
            return mb_bLoading;
        }
    }
    public float Progress
    {
        get
        {
            // Reports only 0 while loading and 1 otherwise; the finer percentage goes to
            // GUILoadingManager instead.
            return mb_bLoading ? 0 : 1;
        }
    }
    private IEnumerator _loadAsync()
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = Application.LoadLevelAsync(mb_vDataEntry.mb_vResPath);
        // With activation held back, Unity stops op.progress at 0.9, which is why the loop below
        // waits for 0.9 rather than 1.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            bool bDisplay = false;
            // The shown value climbs one percent per frame toward the real one: at op.progress
            // 0.45 it steps up to 45 across 45 frames. If it has already caught up, the loop still
            // yields once, so the outer loop never spins within a single frame.
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingProgress(displayProgress);
                yield return new WaitForEndOfFrame();
                bDisplay = true;
            }
            if (!bDisplay)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingProgress(displayProgress);
            yield return new WaitForEndOfFrame();
        }

        // Activation happens only after the bar has shown 100.
        op.allowSceneActivation = true;
    }
    private void SetLoadingProgress(int iProgress)
    {
        // Progress is pushed only while the loading GUI is visible.
        if (GUILoadingManager.Instance.IsVisible())
        {
            GUILoadingManager.Instance.Progress = iProgress;
        }
    }
    void OnLevelWasLoaded()
    {
        mb_bLoading = false;
        // The loading-finish request is sent for every scene except the main city.
        if (!WorldManager.Instance.CurrentMainCity())
        {
            ToolKitNWHelper.Instance.RequestLoadingFinish();
        }
    }
    public void Refesh()
    {
        // Uses the entry from the most recent Load call; if no Load has found an entry yet, this
        // does nothing.
        if (mb_vDataEntry == null)
        {
            return;
        }
        ToolKitBaseAudioManager.Instance.LoadLogicData(mb_vDataEntry.mb_iID, ToolKitBaseHelper.BGMType.BGMT_NORMAL);
        ToolKitBasePrefabPoolManager.Instance.InitScenePrefabPool();
    }
}
