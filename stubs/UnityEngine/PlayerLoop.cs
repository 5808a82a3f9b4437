// Stand-in for the Unity player's frame loop (no such public class in Unity): the host program calls
// PlayerLoop.RunFrame() once per frame. It advances Time, runs FixedUpdate at fixedDeltaTime steps, pending Start,
// Update, coroutines, animation events, LateUpdate, OnGUI, end-of-frame coroutines, delayed destroys and level loads. Messages
// (Awake, OnEnable, Start, Update, ...) are found by name via reflection, private or public, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Seconds of game time per RunFrame; 0 or less = real elapsed time.</summary>
        public static float FrameTime = 1f / 30f;
        /// <summary>Set by Application.Quit(); the host stops running frames.</summary>
        public static bool QuitRequested;
        /// <summary>Give unset public/[SerializeField] component and GameObject fields a blank child (see Cloner.Fill).</summary>
        public static bool AutoFill = true;
        /// <summary>Builds the placeholder objects of a level loaded by Application.LoadLevel(Async); host may replace it.</summary>
        public static Action<string> LevelBuilder = BuildDefaultLevel;
        /// <summary>Objects DefaultLevelBuilder creates: "path" or "path:Type1,Type2" (types by name from any loaded assembly).</summary>
        public static List<string> LevelPlaceholders = new List<string> { "Map", "Map/Animation:Animation", "Pathing:AstarPath" };

        /// <summary>Assemblies whose components Instantiate copies field by field, private ones included (stand-ins of libraries).</summary>
        public static readonly HashSet<string> CopyAllFieldsOf = new HashSet<string> { "NGUI" };

        static readonly List<MonoBehaviour> s_vBehaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_vStartPending = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_vCoroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_vDestroyPending = new List<KeyValuePair<Object, float>>();
        static readonly Stopwatch s_vClock = Stopwatch.StartNew();
        static double s_dLastReal;
        static float s_fFixedAccum;
        internal static AsyncOperation s_vLevelLoad;

        // ------------------------------------------------------------------ frame
        public static void RunFrame()
        {
            double dNow = s_vClock.Elapsed.TotalSeconds;
            float fReal = (float)(dNow - s_dLastReal);
            s_dLastReal = dNow;
            // By default game time advances by a fixed FrameTime per frame, here 1/30 s, whatever
            // real time has passed; in Unity, deltaTime is the real time elapsed between frames.
            float dt = FrameTime > 0f ? FrameTime : fReal;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.frameCount++;
            {
                s_fFixedAccum += Time.deltaTime;
                int iSteps = 0;
                // Catch-up is capped at 10 fixed steps per frame, and any time left over is then
                // dropped. Unity instead limits catch-up through Time.maximumDeltaTime.
                while (Time.fixedDeltaTime > 0f && s_fFixedAccum >= Time.fixedDeltaTime && iSteps < 10)
                {
                    s_fFixedAccum -= Time.fixedDeltaTime;
                    Time.fixedTime += Time.fixedDeltaTime;
                    iSteps++;
                    float fSaved = Time.deltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    foreach (MonoBehaviour b in s_vBehaviours.ToArray()) if (IsLive(b) && b.m_bStarted) CallMessage(b, "FixedUpdate", null);
                    Time.deltaTime = fSaved;
                }
                if (iSteps >= 10) s_fFixedAccum = 0f;

                RunPendingStarts();
                foreach (MonoBehaviour b in s_vBehaviours.ToArray()) if (IsLive(b) && b.m_bStarted) CallMessage(b, "Update", null);
                RunCoroutines(false);
                Animation.Tick();
                RunPendingStarts();
                foreach (MonoBehaviour b in s_vBehaviours.ToArray()) if (IsLive(b) && b.m_bStarted) CallMessage(b, "LateUpdate", null);
                // OnGUI runs exactly once per frame here. Unity calls it several times per frame,
                // once for each GUI event such as Layout and Repaint.
                foreach (MonoBehaviour b in s_vBehaviours.ToArray()) if (IsLive(b) && b.m_bStarted) CallMessage(b, "OnGUI", null);
                RunCoroutines(true);
                RunDestroys();
                StepLevelLoad();
            }
        }

        /// <summary>Runs frames until game time has advanced by the given seconds (or Quit).</summary>
        public static void RunFor(float fSeconds)
        {
            float fEnd = Time.time + fSeconds;
            int iGuard = 0;
            while (Time.time < fEnd && !QuitRequested && iGuard++ < 1000000) RunFrame();
        }

        /// <summary>Calls OnApplicationQuit on every live behaviour (the host calls it when it stops).</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in s_vBehaviours.ToArray()) if (IsLive(b)) CallMessage(b, "OnApplicationQuit", null);
        }
        /// <summary>Calls OnApplicationPause(bool) on every live behaviour.</summary>
        public static void Pause(bool bPaused)
        {
            foreach (MonoBehaviour b in s_vBehaviours.ToArray()) if (IsLive(b)) CallMessage(b, "OnApplicationPause", new object[] { bPaused });
        }

        static bool IsLive(MonoBehaviour b) { return !b.m_bDestroyed && b.isActiveAndEnabled; }

        static void RunPendingStarts()
        {
            while (s_vStartPending.Count > 0)
            {
                MonoBehaviour[] v = s_vStartPending.ToArray();
                s_vStartPending.Clear();
                foreach (MonoBehaviour b in v)
                {
                    if (b.m_bStarted || b.m_bDestroyed) continue;
                    if (!b.isActiveAndEnabled) { continue; }
                    b.m_bStarted = true;
                    CallMessage(b, "Start", null);
                }
            }
        }

        // ------------------------------------------------------------------ components and activation
        internal static void RegisterBehaviour(MonoBehaviour mb) { if (!mb.gameObject.m_bAsset) s_vBehaviours.Add(mb); }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || go.m_bDestroyed) throw new NullReferenceException("AddComponent on a destroyed GameObject");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            if (type == typeof(Transform)) return go.transform;
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent r = (RequireComponent)a;
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && go.GetComponent(t) == null && !t.IsAbstract) AddComponent(go, t);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_vGameObject = go;
            go.m_vComponents.Add(c);
            // With AutoFill on, unset component and GameObject fields get a blank object. In Unity
            // such fields stay null until they are assigned.
            if (AutoFill && Cloner.s_iSuspendFill == 0) Cloner.Fill(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.m_bAsset) s_vBehaviours.Add(mb);
            if (go.activeInHierarchy) Awaken(c);
            return c;
        }

        /// <summary>Awake then OnEnable (if enabled) for a component whose object is active in the scene.</summary>
        internal static void Awaken(Component c)
        {
            if (!c.m_bAwoken)
            {
                c.m_bAwoken = true;
                if (AutoFill && !c.m_bFilled) Cloner.Fill(c);
                if (c is MonoBehaviour) CallMessage(c, "Awake", null);
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_bEnabled && !b.m_bDestroyed && b.gameObject.activeInHierarchy) CallEnable(b);
        }

        internal static void CallEnable(Behaviour b)
        {
            if (b.m_bEnableCalled) return;
            b.m_bEnableCalled = true;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null) return;
            CallMessage(mb, "OnEnable", null);
            if (!mb.m_bStarted && !s_vStartPending.Contains(mb)) s_vStartPending.Add(mb);
        }

        internal static void CallDisable(Behaviour b)
        {
            if (!b.m_bEnableCalled) return;
            b.m_bEnableCalled = false;
            if (b is MonoBehaviour) CallMessage(b, "OnDisable", null);
        }

        internal static void OnActiveChanged(GameObject go, bool bActive)
        {
            foreach (Transform t in go.transform.GetAllInHierarchy())
            {
                GameObject g = t.gameObject;
                if (bActive)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (Component c in g.m_vComponents.ToArray()) if (!c.m_bDestroyed) Awaken(c);
                }
                else
                {
                    if (!g.activeSelf && !ReferenceEquals(g, go)) continue; // was already inactive below
                    foreach (Component c in g.m_vComponents.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null) CallDisable(b);
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null) StopAllCoroutines(mb);
                    }
                }
            }
        }

        // ------------------------------------------------------------------ destroy
        internal static void ScheduleDestroy(Object o, float fAt)
        {
            s_vDestroyPending.Add(new KeyValuePair<Object, float>(o, fAt));
        }

        static void RunDestroys()
        {
            if (s_vDestroyPending.Count == 0) return;
            List<KeyValuePair<Object, float>> vKeep = new List<KeyValuePair<Object, float>>();
            foreach (KeyValuePair<Object, float> kv in s_vDestroyPending.ToArray())
            {
                if (kv.Value <= Time.time) DestroyNow(kv.Key);
                else vKeep.Add(kv);
            }
            s_vDestroyPending.Clear();
            s_vDestroyPending.AddRange(vKeep);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            GameObject go = o as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Component c = o as Component;
            if (c != null)
            {
                if (c is Transform) { DestroyGameObject(c.gameObject); return; }
                DestroyComponent(c, true);
                return;
            }
            o.m_bDestroyed = true;
        }

        static void DestroyComponent(Component c, bool bDetach)
        {
            if (c.m_bDestroyed) return;
            Behaviour b = c as Behaviour;
            if (b != null) CallDisable(b);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopAllCoroutines(mb);
                if (c.m_bAwoken) CallMessage(mb, "OnDestroy", null);
                s_vBehaviours.Remove(mb);
                s_vStartPending.Remove(mb);
            }
            c.m_bDestroyed = true;
            if (bDetach && c.m_vGameObject != null) c.m_vGameObject.m_vComponents.Remove(c);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_bDestroyed) return;
            List<Transform> vAll = go.transform.GetAllInHierarchy();
            if (go.activeInHierarchy) OnActiveChanged(go, false);
            foreach (Transform t in vAll)
            {
                foreach (Component c in t.gameObject.m_vComponents.ToArray()) DestroyComponent(c, false);
                t.gameObject.m_bDestroyed = true;
                GameObject.Unregister(t.gameObject);
            }
            Transform p = go.transform.m_vParent;
            if (p != null) p.m_vChildren.Remove(go.transform);
            go.transform.m_vParent = null;
        }

        // ------------------------------------------------------------------ messages
        static readonly Dictionary<string, MethodInfo> s_vMethodCache = new Dictionary<string, MethodInfo>();

        /// <summary>The instance method called name on the type or a base class (any access), preferring the given argument count.</summary>
        internal static MethodInfo FindMethod(Type t, string name, int iArgs)
        {
            string sKey = t.AssemblyQualifiedName + "|" + name + "|" + iArgs;
            MethodInfo m;
            if (s_vMethodCache.TryGetValue(sKey, out m)) return m;
            m = null;
            for (Type tt = t; tt != null && m == null; tt = tt.BaseType)
            {
                foreach (MethodInfo mi in tt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == iArgs) { m = mi; break; }
                    if (m == null && n <= 1) m = mi;
                }
            }
            s_vMethodCache[sKey] = m;
            return m;
        }

        /// <summary>Calls the named message on a component, logging (not throwing) its exception as Unity does. True if it exists.</summary>
        internal static bool CallMessage(Component c, string name, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] a;
            if (ps.Length == 0) a = null;
            else if (args != null && args.Length == ps.Length) a = args;
            else
            {
                a = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    a[i] = args != null && i < args.Length ? args[i] : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
            }
            try
            {
                object r = m.Invoke(c, a);
                IEnumerator e = r as IEnumerator;
                MonoBehaviour mb = c as MonoBehaviour;
                // An Awake or OnEnable that returns an IEnumerator is run as a coroutine here.
                // Unity does not allow Awake to act as a coroutine.
                if (e != null && mb != null && (name == "Start" || name == "Awake" || name == "OnEnable" || name == "OnLevelWasLoaded")) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, c); }
            catch (ArgumentException ex) { Debug.LogException(ex, c); }
            return true;
        }

        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            bool bFound = false;
            object[] args = value == null ? null : new object[] { value };
            foreach (Component c in go.m_vComponents.ToArray())
            {
                if (c.m_bDestroyed || !(c is MonoBehaviour)) continue;
                if (value != null)
                {
                    MethodInfo m = FindMethod(c.GetType(), name, 1);
                    if (m != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    {
                        Debug.LogError("SendMessage " + name + ": wrong argument type on " + c.GetType().Name);
                        continue;
                    }
                }
                bFound |= CallMessage(c, name, args);
            }
            return bFound;
        }

        /// <summary>A type by full or short name from any loaded assembly.</summary>
        public static Type FindType(string name)
        {
            Type t;
            if (s_vTypeCache.TryGetValue(name, out t)) return t;
            t = Type.GetType(name);
            if (t == null)
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                    if (t != null) break;
                }
            }
            if (t == null && !s_bLoadedRefs)
            {
                // Referenced assemblies load lazily: load them all once, then search again.
                s_bLoadedRefs = true;
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (AssemblyName an in asm.GetReferencedAssemblies())
                        try { Assembly.Load(an); } catch (Exception) { }
                s_vTypeCache.Clear();
                return FindType(name);
            }
            if (t == null)
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] vTypes;
                    try { vTypes = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { vTypes = ex.Types; }
                    foreach (Type tt in vTypes) if (tt != null && tt.Name == name) { t = tt; break; }
                    if (t != null) break;
                }
            }
            s_vTypeCache[name] = t;
            return t;
        }
        static readonly Dictionary<string, Type> s_vTypeCache = new Dictionary<string, Type>();
        static bool s_bLoadedRefs;

        // ------------------------------------------------------------------ coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string sInvoke = null)
        {
            Coroutine co = new Coroutine { m_vOwner = owner, m_vRoutine = routine, m_sInvoke = sInvoke };
            s_vCoroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.m_vWait = null;
            co.m_bEndOfFrame = false;
            co.m_iStepFrame = Time.frameCount;
            bool bMore;
            try { bMore = co.m_vRoutine.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex, co.m_vOwner); bMore = false; }
            if (!bMore || co.m_bDone) { Finish(co); return; }
            object cur = co.m_vRoutine.Current;
            if (cur is WaitForSeconds) co.m_fWaitUntil = Time.time + ((WaitForSeconds)cur).m_fSeconds;
            else if (cur is WaitForEndOfFrame) co.m_bEndOfFrame = true;
            else if (cur is IEnumerator)
            {
                Coroutine child = StartCoroutine(co.m_vOwner, (IEnumerator)cur);
                co.m_vWait = child;
                return;
            }
            co.m_vWait = cur;
        }

        static void Finish(Coroutine co)
        {
            co.m_bDone = true;
            s_vCoroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool bEndOfFrame)
        {
            if (co.m_bEndOfFrame) return bEndOfFrame;
            if (bEndOfFrame) return false;
            object w = co.m_vWait;
            // WaitForFixedUpdate resumes on the next frame after this one, however many fixed
            // steps ran. In Unity it resumes right after the next FixedUpdate.
            if (w == null || w is WaitForFixedUpdate) return Time.frameCount > co.m_iStepFrame;
            if (w is WaitForSeconds) return Time.time >= co.m_fWaitUntil && Time.frameCount > co.m_iStepFrame;
            if (w is Coroutine) return ((Coroutine)w).m_bDone;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return Time.frameCount > co.m_iStepFrame;
        }

        static void RunCoroutines(bool bEndOfFrame)
        {
            foreach (Coroutine co in s_vCoroutines.ToArray())
            {
                if (co.m_bDone) continue;
                MonoBehaviour o = co.m_vOwner;
                if (o == null || o.m_bDestroyed || o.gameObject == null || !o.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, bEndOfFrame)) Step(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_vCoroutines.ToArray()) if (co.m_vOwner == owner && ReferenceEquals(co.m_vRoutine, routine)) Finish(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null) Finish(routine);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_vCoroutines.ToArray()) if (ReferenceEquals(co.m_vOwner, owner)) Finish(co);
        }
        internal static void StopInvokes(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in s_vCoroutines.ToArray())
                if (ReferenceEquals(co.m_vOwner, owner) && co.m_sInvoke != null && (name == null || co.m_sInvoke == name)) Finish(co);
        }
        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in s_vCoroutines) if (ReferenceEquals(co.m_vOwner, owner) && co.m_sInvoke != null && co.m_sInvoke == name) return true;
            return false;
        }

        // ------------------------------------------------------------------ levels
        static readonly Dictionary<string, int> s_vLevelIndex = new Dictionary<string, int>();
        internal static int LevelIndex(string name)
        {
            int i;
            // Indices are given in the order level names are first seen, starting at 1. Unity
            // takes a level's index from its position in the build settings.
            if (!s_vLevelIndex.TryGetValue(name, out i)) { i = s_vLevelIndex.Count + 1; s_vLevelIndex[name] = i; }
            return i;
        }

        static void StepLevelLoad()
        {
            AsyncOperation op = s_vLevelLoad;
            if (op == null) return;
            op.m_iFrames++;
            // An async load reports 0.5 progress on its first frame and 0.9 afterwards, then
            // finishes as soon as scene activation is allowed. In Unity, progress follows the
            // actual loading.
            if (op.m_iFrames == 1) { op.m_fProgress = 0.5f; return; }
            op.m_fProgress = 0.9f;
            if (!op.allowSceneActivation) return;
            s_vLevelLoad = null;
            LoadLevelNow(op.m_sLevel);
            op.m_fProgress = 1f;
            op.m_bDone = true;
        }

        /// <summary>Destroys the roots not kept by DontDestroyOnLoad, builds the level's placeholders, calls OnLevelWasLoaded.</summary>
        internal static void LoadLevelNow(string sLevel)
        {
            foreach (GameObject go in GameObject.SceneObjects())
                if (!go.m_bDestroyed && go.transform.parent == null && !go.m_bDontDestroy) DestroyNow(go);
            int iIndex = LevelIndex(sLevel);
            Application.s_sLoadedLevelName = sLevel;
            Application.s_iLoadedLevel = iIndex;
            Time.timeSinceLevelLoad = 0f;
            // A load builds only what LevelBuilder creates, which by default is the
            // LevelPlaceholders objects; no scene content is read, unlike a Unity level load.
            if (LevelBuilder != null)
            {
                try { LevelBuilder(sLevel); } catch (Exception ex) { Debug.LogException(ex); }
            }
            foreach (MonoBehaviour b in s_vBehaviours.ToArray())
                if (!b.m_bDestroyed && b.gameObject.activeInHierarchy) CallMessage(b, "OnLevelWasLoaded", new object[] { iIndex });
        }

        /// <summary>Creates the objects of LevelPlaceholders ("a/b" paths, ":Type,Type" components).</summary>
        public static void BuildDefaultLevel(string sLevel)
        {
            foreach (string sEntry in LevelPlaceholders)
            {
                string[] parts = sEntry.Split(':');
                string[] segs = parts[0].Split('/');
                GameObject go = null;
                foreach (GameObject g in GameObject.SceneObjects())
                    if (!g.m_bDestroyed && g.transform.parent == null && g.name == segs[0]) { go = g; break; }
                if (go == null) go = new GameObject(segs[0]);
                for (int i = 1; i < segs.Length; i++)
                {
                    Transform t = go.transform.Find(segs[i]);
                    if (t == null)
                    {
                        GameObject c = new GameObject(segs[i]);
                        c.transform.SetParent(go.transform, false);
                        t = c.transform;
                    }
                    go = t.gameObject;
                }
                if (parts.Length > 1)
                    foreach (string sType in parts[1].Split(','))
                    {
                        Type ty = FindType(sType.Trim());
                        if (ty == null) Debug.LogWarning("Level placeholder: no type " + sType);
                        else if (go.GetComponent(ty) == null) go.AddComponent(ty);
                    }
                Animation anim = go.GetComponent<Animation>();
                if (anim != null && anim.clip == null)
                {
                    anim.clip = new AnimationClip { name = go.name };
                    anim.AddClip(anim.clip, go.name);
                }
            }
        }
    }
}
