/*
 * Holds the channel constants and an eagerly created single instance whose UpdateLogic does
 * nothing.
 */
using UnityEngine;

public class SDKManager
{
    public const string APP_CHANNEL = "android";
    public const int APP_CHANNEL_ID = 0;

    private static SDKManager instance = new SDKManager();

    public static SDKManager Instance
    {
        get { return instance; }
    }

    public void UpdateLogic()
    {

    }
}
