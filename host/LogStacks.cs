// Prints the stack of each exception the game logs (Debug.LogException): the console line alone names no place.
// The game owns the one log callback (ToolKitBaseDebugManager.Init registers it), so the host wraps whatever callback
// is registered, checked once per frame.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class LogStacks
    {
        static readonly FieldInfo s_vField = typeof(Application).GetField("s_vLogCallback", BindingFlags.Static | BindingFlags.NonPublic);
        static Application.LogCallback s_vInner;
        static readonly Application.LogCallback s_vMine = OnLog;
        public static int mb_iMaxLines = 12;

        public static void Hook()
        {
            if (s_vField == null) return;
            Application.LogCallback vNow = (Application.LogCallback)s_vField.GetValue(null);
            if (vNow == s_vMine) return;
            s_vInner = vNow;
            s_vField.SetValue(null, s_vMine);
        }

        static void OnLog(string sMsg, string sStack, LogType eType)
        {
            if (eType == LogType.Exception && !string.IsNullOrEmpty(sStack))
            {
                string[] v = sStack.Split('\n');
                for (int i = 0; i < v.Length && i < mb_iMaxLines; i++) Console.Error.WriteLine("    " + v[i].Trim());
            }
            if (s_vInner != null) s_vInner(sMsg, sStack, eType);
        }
    }
}
