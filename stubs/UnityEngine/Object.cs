// Stand-in for the Unity engine's Object, Component, Behaviour and MonoBehaviour (UnityEngine), not the engine:
// fake-null (a destroyed object compares equal to null), Destroy at the end of the frame, FindObjectOfType(s),
// Instantiate as a deep clone of the hierarchy (see Cloner), coroutines and messages run by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_iNextId = 1;
        internal bool m_bDestroyed;
        internal int m_iId = s_iNextId++;
        string m_sName = "";

        public virtual string name { get { return m_sName; } set { m_sName = value ?? ""; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return m_iId; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o)
        {
            if (o == null) return IsNull(this);
            return ReferenceEquals(this, o);
        }
        public override int GetHashCode() { return m_iId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, so every object is destroyed
        /// at once; Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            PlayerLoop.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // This stub always marks the topmost GameObject of the hierarchy, even when target
            // sits under a parent; Unity only honours DontDestroyOnLoad for root GameObjects (or
            // components on them) and otherwise logs a warning and keeps nothing.
            if (go != null) go.transform.root.gameObject.m_bDontDestroy = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Instantiate(original, null, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Instantiate(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type, true)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(FindAll(type, false)).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> v = new List<T>();
            foreach (Object o in FindAll(typeof(T), false)) v.Add((T)o);
            return v.ToArray();
        }

        static IEnumerable<Object> FindAll(Type type, bool bFirst)
        {
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                // When type is Object itself, this stub returns only the GameObjects and skips
                // their components; Unity's FindObjectsOfType(typeof(Object)) returns the loaded
                // components as well.
                if (type.IsAssignableFrom(typeof(GameObject))) { yield return go; continue; }
                foreach (Component c in go.m_vComponents.ToArray())
                    if (!IsNull(c) && type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    /// <summary>
    /// This stub's HideFlags has no DontSaveInBuild (16) or DontUnloadUnusedAsset (32) members,
    /// though DontSave and HideAndDontSave keep Unity's values that include those bits.
    /// </summary>
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSave = 52, HideAndDontSave = 61 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject m_vGameObject;
        internal bool m_bAwoken;
        internal bool m_bFilled;

        public GameObject gameObject { get { return m_vGameObject; } }
        public Transform transform { get { return m_vGameObject != null ? m_vGameObject.transform : null; } }
        public override string name
        {
            get { return m_vGameObject != null ? m_vGameObject.name : base.name; }
            set { if (m_vGameObject != null) m_vGameObject.name = value; else base.name = value; }
        }
        public string tag { get { return m_vGameObject.tag; } set { m_vGameObject.tag = value; } }
        public bool CompareTag(string t) { return m_vGameObject.CompareTag(t); }

        public Component GetComponent(Type type) { return m_vGameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_vGameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_vGameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_vGameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_vGameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_vGameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return m_vGameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return m_vGameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_vGameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_vGameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return m_vGameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return m_vGameObject.GetComponentInParent(type); }

        public void SendMessage(string methodName) { m_vGameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_vGameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_vGameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_vGameObject.SendMessage(methodName, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_vGameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_vGameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_vGameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_vGameObject.BroadcastMessage(methodName, parameter, options); }

        // Unity 4 shortcut properties.
        public Renderer renderer { get { return m_vGameObject.renderer; } }
        public Camera camera { get { return m_vGameObject.camera; } }
        public Light light { get { return m_vGameObject.light; } }
        public Animation animation { get { return m_vGameObject.animation; } }
        public ParticleSystem particleSystem { get { return m_vGameObject.particleSystem; } }
        public Collider collider { get { return m_vGameObject.collider; } }
        public Rigidbody rigidbody { get { return m_vGameObject.rigidbody; } }
        public AudioSource audio { get { return m_vGameObject.audio; } }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;
        internal bool m_bEnableCalled;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                if (m_vGameObject == null || !m_vGameObject.activeInHierarchy || !m_bAwoken) return;
                if (value) PlayerLoop.CallEnable(this);
                else PlayerLoop.CallDisable(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_bEnabled && m_vGameObject != null && m_vGameObject.activeInHierarchy && !m_bDestroyed; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bStarted;
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (m_vGameObject == null || !m_vGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { PlayerLoop.StopCoroutine(this, routine); }
        public void StopAllCoroutines() { PlayerLoop.StopAllCoroutines(this); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (m_vGameObject == null || !m_vGameObject.activeInHierarchy) return;
            PlayerLoop.StartCoroutine(this, _invoke(methodName, time, repeatRate), methodName);
        }
        IEnumerator _invoke(string methodName, float time, float repeatRate)
        {
            if (time > 0f) yield return new WaitForSeconds(time);
            else yield return null;
            while (true)
            {
                PlayerLoop.CallMessage(this, methodName, null);
                if (repeatRate < 0f) yield break;
                if (repeatRate > 0f) yield return new WaitForSeconds(repeatRate);
                else yield return null;
            }
        }
        public void CancelInvoke() { PlayerLoop.StopInvokes(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.StopInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
