// Stand-in for the TalkingData Game Analytics SDK's TalkingDataGA, not the SDK itself:
// a plain analytics stand-in that sends nothing and shows nothing. It only remembers whether a
// session is open, so the calls stay harmless in any order.
using System.Collections.Generic;

public static class TalkingDataGA
{
    /// <summary>
    /// The application id the game starts its analytics session with. A placeholder: nothing is sent.
    /// </summary>
    public const string APP_ID_CHINESE = "00000000000000000000000000000000";

    private static bool mb_bStarted;
    private static string mb_sAppId = string.Empty;
    private static string mb_sChannel = string.Empty;

    /// <summary>True between OnStart and OnEnd.</summary>
    public static bool IsStarted
    {
        get { return mb_bStarted; }
    }

    public static void OnStart(string sAppId, string sChannelId)
    {
        mb_sAppId = sAppId ?? string.Empty;
        mb_sChannel = sChannelId ?? string.Empty;
        mb_bStarted = true;
    }

    public static void OnEnd()
    {
        mb_bStarted = false;
    }

    /// <summary>
    /// Records a custom event. The stand-in drops it.
    /// </summary>
    public static void OnEvent(string sActionId, Dictionary<string, object> vParameters)
    {
    }
}
