// Stand-in for the Unity engine's GameObject (UnityEngine), not the engine: a named node holding a Transform and
// components; SetActive runs Awake/OnEnable/OnDisable as Unity does; Find by name or path; SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> s_vScene = new List<GameObject>();

        internal readonly List<Component> m_vComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        /// <summary>True for a prefab asset (Resources.Load result and its children): never in the scene, no messages.</summary>
        internal bool m_bAsset;
        internal bool m_bDontDestroy;
        Transform m_vTransform;
        string m_sTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool bAsset)
        {
            this.name = name;
            m_bAsset = bAsset;
            m_vTransform = new Transform();
            m_vTransform.m_vGameObject = this;
            m_vTransform.m_bAwoken = true;
            m_vComponents.Add(m_vTransform);
            if (!bAsset) s_vScene.Add(this);
        }

        internal static List<GameObject> SceneObjects() { return new List<GameObject>(s_vScene); }
        internal static void Unregister(GameObject go) { s_vScene.Remove(go); }
        internal static void Register(GameObject go) { if (!s_vScene.Contains(go)) s_vScene.Add(go); }

        public Transform transform { get { return m_vTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored as the layer in this stub, while Unity only accepts layers 0 to 31 and
        /// logs an error for any other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return m_sTag; } set { m_sTag = value; } }
        public bool CompareTag(string t) { return m_sTag == t; }
        public bool isStatic { get; set; }

        public bool activeSelf { get { return m_bActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_bAsset || m_bDestroyed || !m_bActiveSelf) return false;
                Transform p = m_vTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        /// <summary>Active chain ignoring the asset flag (for component queries on prefabs).</summary>
        internal bool activeChain
        {
            get
            {
                if (!m_bActiveSelf) return false;
                Transform p = m_vTransform.parent;
                return p == null || p.gameObject.activeChain;
            }
        }
        [Obsolete("use activeSelf / SetActive")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            bool bBefore = activeInHierarchy;
            m_bActiveSelf = value;
            bool bAfter = activeInHierarchy;
            if (bBefore != bAfter) PlayerLoop.OnActiveChanged(this, bAfter);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in m_vTransform.GetAllInHierarchy()) t.gameObject.SetActive(state);
        }

        // ---- components ----
        public Component AddComponent(Type componentType) { return PlayerLoop.AddComponent(this, componentType); }
        public T AddComponent<T>() where T : Component { return (T)PlayerLoop.AddComponent(this, typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = PlayerLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no type " + className); return null; }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_vComponents)
                if (!IsNull(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_vComponents)
                if (!IsNull(c) && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public Component[] GetComponents(Type type)
        {
            List<Component> v = new List<Component>();
            foreach (Component c in m_vComponents) if (!IsNull(c) && type.IsInstanceOfType(c)) v.Add(c);
            return v.ToArray();
        }
        public T[] GetComponents<T>()
        {
            List<T> v = new List<T>();
            foreach (Component c in m_vComponents) if (!IsNull(c) && c is T) v.Add((T)(object)c);
            return v.ToArray();
        }
        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in m_vTransform.GetAllInHierarchy())
            {
                if (!t.gameObject.activeChain) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> v = new List<Component>();
            foreach (Transform t in m_vTransform.GetAllInHierarchy())
                if (includeInactive || t.gameObject.activeChain) v.AddRange(t.gameObject.GetComponents(type));
            return v.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> v = new List<T>();
            foreach (Transform t in m_vTransform.GetAllInHierarchy())
                if (includeInactive || t.gameObject.activeChain) v.AddRange(t.gameObject.GetComponents<T>());
            return v.ToArray();
        }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_vTransform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // Unity 4 shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>
        /// This stub leaves the body empty, so the clip is never sampled. Unity instead poses the
        /// object as the clip stands at the given time.
        /// </summary>
        public void SampleAnimation(AnimationClip clip, float time) { }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool bFound = PlayerLoop.SendMessageTo(this, methodName, value);
            if (!bFound && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool bFound = false;
            for (Transform t = m_vTransform; t != null; t = t.parent) bFound |= PlayerLoop.SendMessageTo(t.gameObject, methodName, value);
            if (!bFound && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver! (" + name + ")");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool bFound = false;
            foreach (Transform t in m_vTransform.GetAllInHierarchy())
                if (t.gameObject.activeInHierarchy) bFound |= PlayerLoop.SendMessageTo(t.gameObject, methodName, parameter);
            if (!bFound && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
        }

        // ---- lookup ----
        /// <summary>An active object by name, or by path "a/b/c" ("/a/b" starts at a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool bRoot = name.StartsWith("/");
            string sPath = name.TrimStart('/');
            int iSlash = sPath.IndexOf('/');
            string sFirst = iSlash < 0 ? sPath : sPath.Substring(0, iSlash);
            string sRest = iSlash < 0 ? null : sPath.Substring(iSlash + 1);
            foreach (GameObject go in s_vScene)
            {
                if (go.m_bDestroyed || go.name != sFirst || !go.activeInHierarchy) continue;
                if (bRoot && go.transform.parent != null) continue;
                if (sRest == null) return go;
                Transform t = go.transform.Find(sRest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined simply gives null in this stub, and FindGameObjectsWithTag
            // gives an empty array. Unity throws for a tag that is not defined.
            foreach (GameObject go in s_vScene) if (!go.m_bDestroyed && go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> v = new List<GameObject>();
            foreach (GameObject go in s_vScene) if (!go.m_bDestroyed && go.activeInHierarchy && go.tag == tag) v.Add(go);
            return v.ToArray();
        }

        /// <summary>
        /// This stub adds no mesh and always adds a BoxCollider. Unity gives each primitive its own
        /// mesh and a matching collider: a SphereCollider for a sphere, a CapsuleCollider for a
        /// capsule or cylinder, and a MeshCollider for a plane or quad.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
