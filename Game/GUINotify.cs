/*
 * Prefab script for the top notification panel: turns a running-indicator object on or off, while
 * the manager fills its hint label.
 */
using UnityEngine;

/// <summary>
/// 通知面板的预制脚本
/// </summary>
public class GUINotify : GUIBase
{
    public GameObject mb_vRunning;
    public UILabel mb_vRunningHint;
    public void PlayRunning()
    {
        mb_vRunning.SetActive(true);
    }
    public void StopPlayRunning()
    {
        mb_vRunning.SetActive(false);
    }
}
