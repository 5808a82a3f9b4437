// The stdin commands: taps and text entry on the active objects, waiting, and a printout of the active screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    public static class Commands
    {
        static TextWriter Out { get { return Program.mb_vOut; } }

        /// <summary>Runs one command line; false means quit.</summary>
        public static bool Run(string sLine)
        {
            string s = sLine.Trim();
            if (s.Length == 0 || s.StartsWith("#")) return true;
            int iSpace = s.IndexOf(' ');
            string sCmd = iSpace < 0 ? s : s.Substring(0, iSpace);
            string sArg = iSpace < 0 ? "" : s.Substring(iSpace + 1).Trim();
            Out.WriteLine("> " + s);
            try
            {
                switch (sCmd)
                {
                    case "quit": return false;
                    case "wait": Program.Wait(float.Parse(sArg, CultureInfo.InvariantCulture)); break;
                    case "click": Click(sArg); break;
                    case "type": Type(sArg); break;
                    case "show": Show(); break;
                    case "tree": Tree(sArg); break;
                    default: Out.WriteLine("[host] unknown command '" + sCmd + "' (click [x y], type, wait, show, tree, quit)"); break;
                }
            }
            catch (Exception ex) { Out.WriteLine("[host] " + sCmd + ": " + ex.Message); }
            return true;
        }

        /// <summary>click &lt;path&gt; [&lt;x&gt; &lt;y&gt;]: a tap on the object; with a screen point (pixels from the bottom left,
        /// Screen.width x Screen.height) the touch is there, as Input.mousePosition reads it during the tap.</summary>
        static void Click(string sArg)
        {
            string sPath = sArg;
            string[] vWords = sArg.Split(' ');
            float fX, fY;
            if (vWords.Length >= 3
                && float.TryParse(vWords[vWords.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out fX)
                && float.TryParse(vWords[vWords.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out fY))
            {
                sPath = string.Join(" ", vWords, 0, vWords.Length - 2);
                Input.mousePosition = new Vector3(fX, fY, 0f);
            }
            GameObject go = Resolve(sPath, null);
            if (go == null) return;
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>type &lt;path&gt; &lt;text&gt;: the path may hold spaces, so the shortest leading words naming an active UIInput are the path.</summary>
        static void Type(string sArg)
        {
            string[] vWords = sArg.Split(' ');
            for (int n = 1; n <= vWords.Length; n++)
            {
                string sPath = string.Join(" ", vWords, 0, n);
                GameObject go = Resolve(sPath, typeof(UIInput), true);
                if (go == null) continue;
                UIInput vInput = go.GetComponent<UIInput>();
                vInput.value = string.Join(" ", vWords, n, vWords.Length - n); // runs onChange
                vInput.Submit(); // runs onSubmit
                return;
            }
            Out.WriteLine("[host] type: no active UIInput at the start of '" + sArg + "'");
        }

        static IEnumerable<GameObject> ActiveObjects() { return UnityEngine.Object.FindObjectsOfType<GameObject>(); }

        public static string PathOf(Transform t)
        {
            string s = t.name;
            for (Transform p = t.parent; p != null; p = p.parent) s = p.name + "/" + s;
            return s;
        }

        /// <summary>The active object at the path ("a/b/c" from a root, "/a/b" from a root, or the unique object whose path
        /// ends with it, e.g. "btnLogin" or "GUILogin(Clone)/btnLogin"), optionally one holding the given component.</summary>
        static GameObject Resolve(string sPath, System.Type vNeed, bool bQuiet = false)
        {
            string sTrim = sPath.Trim().TrimStart('/');
            // "<path>#n": the n-th of the active objects the path names (pooled rows share one name), in scene order.
            int iHash = sTrim.LastIndexOf('#'), iNth = 0;
            if (iHash > 0 && int.TryParse(sTrim.Substring(iHash + 1), out iNth)) sTrim = sTrim.Substring(0, iHash);
            List<GameObject> vHits = new List<GameObject>();
            foreach (GameObject go in ActiveObjects())
            {
                if (vNeed != null && go.GetComponent(vNeed) == null) continue;
                string p = PathOf(go.transform);
                if (p == sTrim && iNth == 0) return go;
                if (p == sTrim || p.EndsWith("/" + sTrim, StringComparison.Ordinal) || go.name == sTrim) vHits.Add(go);
            }
            if (iNth > 0 && iNth <= vHits.Count) return vHits[iNth - 1];
            if (vHits.Count == 1) return vHits[0];
            if (bQuiet) return null;
            if (vHits.Count == 0) Out.WriteLine("[host] no active object '" + sPath + "'");
            else
            {
                Out.WriteLine("[host] '" + sPath + "' names " + vHits.Count + " active objects:");
                foreach (GameObject go in vHits) Out.WriteLine("  " + PathOf(go.transform));
            }
            return null;
        }

        /// <summary>The screens: active GUI roots under the anchors of `UI Root` (and under GUIPoolNode, where screens
        /// with no anchor stay), or the children of `UI Root (2D)` in the robot scene.</summary>
        static List<Transform> Screens()
        {
            List<Transform> v = new List<Transform>();
            GameObject vRoot = GameObject.Find("UI Root");
            if (vRoot != null)
            {
                foreach (string sAnchor in BootScene.mb_vAnchorNames)
                {
                    Transform a = vRoot.transform.Find(sAnchor);
                    if (a == null || !a.gameObject.activeInHierarchy) continue;
                    foreach (Transform c in a) if (c.gameObject.activeInHierarchy) v.Add(c);
                }
            }
            GameObject vPool = GameObject.Find("GUIPoolNode");
            if (vPool != null) foreach (Transform c in vPool.transform) if (c.gameObject.activeInHierarchy) v.Add(c);
            GameObject vRobot = GameObject.Find("UI Root (2D)");
            if (vRobot != null) foreach (Transform c in vRobot.transform) if (c.gameObject.activeInHierarchy && c.name != "Camera") v.Add(c);
            return v;
        }

        static void Show()
        {
            ShowLaunchScreen();
            List<Transform> vScreens = Screens();
            if (vScreens.Count == 0) { Out.WriteLine("(no screen)"); return; }
            foreach (Transform t in vScreens)
            {
                List<string> vLines = new List<string>();
                ShowBelow(t, 1, vLines);
                Out.WriteLine(PathOf(t) + (Describe(t.gameObject) == null ? "" : "  " + Describe(t.gameObject)));
                foreach (string sLine in vLines) Out.WriteLine(sLine);
            }
        }

        /// <summary>Launcher's OnGUI screen (progress bar, tip, dialog) while it is up; its state is private, so read by reflection.</summary>
        static void ShowLaunchScreen()
        {
            LaunchScreen vScreen = UnityEngine.Object.FindObjectOfType<LaunchScreen>();
            if (vScreen == null || BootScene.mb_vLauncher == null || !BootScene.mb_vLauncher.activeInHierarchy) return;
            System.Reflection.BindingFlags f = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            Func<string, object> Get = n => { System.Reflection.FieldInfo fi = typeof(LaunchScreen).GetField(n, f); return fi == null ? null : fi.GetValue(vScreen); };
            string sLine = "LaunchScreen  progress " + ((float)(Get("mb_fProgress") ?? 0f)).ToString("0.00", CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(Get("mb_vShowTip") as string)) sLine += "  tip \"" + Get("mb_vShowTip") + "\"";
            if (true.Equals(Get("mb_bShowDialog"))) sLine += "  dialog \"" + Get("mb_vDialogContent") + "\"";
            Out.WriteLine(sLine);
        }

        /// <summary>Adds the active children that hold a label, an input or a button, or lead to one.</summary>
        static bool ShowBelow(Transform t, int iDepth, List<string> vLines)
        {
            bool bAny = false;
            foreach (Transform c in t)
            {
                if (!c.gameObject.activeInHierarchy) continue;
                string sWhat = Describe(c.gameObject);
                List<string> vSub = new List<string>();
                if (sWhat == null && !ShowBelow(c, iDepth + 1, vSub)) continue;
                if (sWhat != null) ShowBelow(c, iDepth + 1, vSub);
                vLines.Add(new string(' ', iDepth * 2) + c.name + (sWhat == null ? "" : "  " + sWhat));
                vLines.AddRange(vSub);
                bAny = true;
            }
            return bAny;
        }

        static string Describe(GameObject go)
        {
            List<string> v = new List<string>();
            UIInput vInput = go.GetComponent<UIInput>();
            if (vInput != null) v.Add("input \"" + vInput.value + "\"");
            UILabel vLabel = go.GetComponent<UILabel>();
            if (vLabel != null && vLabel.enabled && !string.IsNullOrEmpty(vLabel.text)) v.Add("label \"" + vLabel.text.Replace("\n", "\\n") + "\"");
            UITextList vList = go.GetComponent<UITextList>();
            if (vList != null && vList.paragraphs.Count > 0) v.Add("text list \"" + string.Join("\\n", vList.paragraphs.ToArray()) + "\"");
            UISprite vIcon = go.GetComponent<UISprite>();
            if (vIcon != null && go.name == "icon" && !string.IsNullOrEmpty(vIcon.spriteName)) v.Add("sprite \"" + vIcon.spriteName + "\"");
            // A crown (battle result, score): lit, or greyed by GUIHelper.SetBlack when not won.
            if (vIcon != null && go.name.Contains("Crown")) v.Add(vIcon.color.r < 0.5f ? "crown dark" : "crown lit");
            UIButton vButton = go.GetComponent<UIButton>();
            if (vButton != null) v.Add(vButton.isEnabled ? "[button]" : "[button, disabled]");
            else if (go.GetComponent<ViewClick>() != null || go.GetComponent<UIEventListener>() != null) v.Add("[tap]");
            return v.Count == 0 ? null : string.Join("  ", v.ToArray());
        }

        /// <summary>The active hierarchy below a path (all roots if none) with component names: for looking around.</summary>
        static void Tree(string sPath)
        {
            if (sPath.Length == 0)
            {
                foreach (GameObject go in ActiveObjects()) if (go.transform.parent == null) TreeBelow(go.transform, 0);
                return;
            }
            GameObject vStart = Resolve(sPath, null);
            if (vStart != null) TreeBelow(vStart.transform, 0);
        }

        static void TreeBelow(Transform t, int iDepth)
        {
            string sComps = string.Join(",", t.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name).ToArray());
            Out.WriteLine(new string(' ', iDepth * 2) + t.name + (sComps.Length > 0 ? "  (" + sComps + ")" : ""));
            foreach (Transform c in t) if (c.gameObject.activeInHierarchy) TreeBelow(c, iDepth + 1);
        }
    }
}
