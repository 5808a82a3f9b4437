// The device behind Unity's Android bridge, as far as the game asks it: the player runs on a phone, and the game
// reads the Wi-Fi MAC address through UnityPlayer.currentActivity → getSystemService("wifi") → getConnectionInfo()
// → getMacAddress() (ToolKitBaseHelper.GetMacAddress, sent with the login). The answer is what Android itself gives
// apps since version 6: 02:00:00:00:00:00. A handler set before this one is asked first.
using System;
using UnityEngine;

namespace Host
{
    public static class Device
    {
        public const string MAC_ADDRESS = "02:00:00:00:00:00";

        public static void Install()
        {
            Func<AndroidJavaObject, string, string, object[], Type, object> vBefore = AndroidJavaObject.CallHandler;
            AndroidJavaObject.CallHandler = (o, sKind, sMember, vArgs, vRet) =>
            {
                object r = vBefore == null ? null : vBefore(o, sKind, sMember, vArgs, vRet);
                return r ?? Answer(o, sKind, sMember, vArgs);
            };
        }

        static object Answer(AndroidJavaObject o, string sKind, string sMember, object[] vArgs)
        {
            if (sKind == "GetStatic" && sMember == "currentActivity" && o.ClassName == "com.unity3d.player.UnityPlayer") return new AndroidJavaObject("android.app.Activity");
            if (sKind == "Call" && sMember == "getSystemService" && vArgs.Length == 1 && "wifi".Equals(vArgs[0])) return new AndroidJavaObject("android.net.wifi.WifiManager");
            if (sKind == "Call" && sMember == "getConnectionInfo" && o.ClassName == "android.net.wifi.WifiManager") return new AndroidJavaObject("android.net.wifi.WifiInfo");
            if (sKind == "Call" && sMember == "getMacAddress" && o.ClassName == "android.net.wifi.WifiInfo") return MAC_ADDRESS;
            return null;
        }
    }
}
