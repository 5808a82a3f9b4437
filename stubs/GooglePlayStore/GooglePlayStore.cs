// Stand-in for the Google Play billing side of the phone, not Google Play itself: the Java plugin
// that the game reaches through UnityPlayer.currentActivity.Call("Pay", json) (AndrGooglePlay) and
// that answers into Unity by UnitySendMessage(<object>, "OnRecvAndrCall", json). It answers every
// purchase unpaid; only a test's own call (SetPaid) makes the next answer a paid purchase.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Installed on AndroidJavaObject.CallHandler (asking any handler installed before it first). The
/// answer is queued and sent on the next frame to the object that holds the game's bridge component
/// (RECEIVER_COMPONENT), as the phone's UnitySendMessage does.
/// </summary>
public class GooglePlayStore : MonoBehaviour
{
    /// <summary>The bridge the answer goes to: GUIShopManager adds it to the pooled shop screen.</summary>
    public const string RECEIVER_COMPONENT = "AndrGooglePlay";
    public const string RECEIVER_METHOD = "OnRecvAndrCall";
    /// <summary>retInfo of the unpaid answer; the game shows it after its "recharge failed" line.</summary>
    public const string UNPAID_INFO = "payment not made";

    /// <summary>The json of every Pay call, oldest first.</summary>
    public static readonly List<string> PayRequests = new List<string>();

    private static readonly Queue<string> s_vAnswers = new Queue<string>();
    private static bool s_bInstalled;
    private static bool s_bPaidOnce;
    private static string s_sToken;
    private static string s_sSignature;
    private static GooglePlayStore s_vPump;

    /// <summary>
    /// Puts the store behind the Android bridge; a handler already there is asked first. Runs once.
    /// </summary>
    public static void Install()
    {
        if (s_bInstalled)
            return;
        s_bInstalled = true;
        Func<AndroidJavaObject, string, string, object[], Type, object> vBefore = AndroidJavaObject.CallHandler;
        AndroidJavaObject.CallHandler = (o, sKind, sMember, vArgs, vRet) =>
        {
            if (sKind == "Call" && sMember == "Pay" && o.ClassName == "android.app.Activity")
            {
                _pay(vArgs.Length > 0 ? vArgs[0] as string : null);
                return null;
            }
            object r = vBefore == null ? null : vBefore(o, sKind, sMember, vArgs, vRet);
            if (r == null && sKind == "GetStatic" && sMember == "currentActivity" && o.ClassName == "com.unity3d.player.UnityPlayer")
                r = new AndroidJavaObject("android.app.Activity");
            return r;
        };
    }

    /// <summary>
    /// For a test only: the next purchase is paid, with this purchase token and data signature.
    /// </summary>
    public static void SetPaid(string sPurchaseToken, string sDataSignature)
    {
        s_bPaidOnce = true;
        s_sToken = sPurchaseToken;
        s_sSignature = sDataSignature;
    }

    private static void _pay(string sJson)
    {
        PayRequests.Add(sJson);
        string sRetInfo;
        bool bPaid = s_bPaidOnce;
        s_bPaidOnce = false;
        if (bPaid)
            sRetInfo = "{\"resultCode\":0,\"purchaseToken\":" + _quote(s_sToken) + ",\"dataSignature\":" + _quote(s_sSignature) + "}";
        else
            sRetInfo = UNPAID_INFO;
        s_vAnswers.Enqueue("{\"callFunc\":\"PayCallBack\",\"isSuccess\":" + (bPaid ? "true" : "false") + ",\"retInfo\":" + _quote(sRetInfo) + "}");
        if (s_vPump == null)
        {
            GameObject vObject = new GameObject("GooglePlayStore");
            DontDestroyOnLoad(vObject);
            s_vPump = vObject.AddComponent<GooglePlayStore>();
        }
    }

    void Update()
    {
        while (s_vAnswers.Count > 0)
        {
            string sAnswer = s_vAnswers.Dequeue();
            GameObject vReceiver = null;
            foreach (MonoBehaviour vBehaviour in FindObjectsOfType<MonoBehaviour>())
            {
                if (vBehaviour.GetType().Name == RECEIVER_COMPONENT)
                    vReceiver = vBehaviour.gameObject;
            }
            if (vReceiver == null)
            {
                Debug.Log("GooglePlayStore: no object with " + RECEIVER_COMPONENT + " for " + RECEIVER_METHOD);
                continue;
            }
            vReceiver.SendMessage(RECEIVER_METHOD, sAnswer);
        }
    }

    private static string _quote(string s)
    {
        StringBuilder vOut = new StringBuilder("\"");
        foreach (char c in s ?? "")
        {
            if (c == '"' || c == '\\')
                vOut.Append('\\').Append(c);
            else if (c < ' ')
                vOut.Append("\\u").Append(((int)c).ToString("x4"));
            else
                vOut.Append(c);
        }
        return vOut.Append('"').ToString();
    }
}
