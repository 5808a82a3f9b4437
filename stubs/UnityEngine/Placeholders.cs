// Stand-in for the Unity engine's rendering, audio, animation, particle, physics and IMGUI types (UnityEngine),
// not the engine: blank placeholders that keep what is set on them and draw nothing (rays hit box colliders). AnimationCurve and Gradient
// evaluate for real; Texture2D.EncodeToPNG writes a valid blank PNG.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---------------------------------------------------------------- assets
    public class Shader : Object
    {
        static readonly Dictionary<string, object> s_vGlobals = new Dictionary<string, object>();
        /// <summary>
        /// Unlike Unity, which gives null for a shader it cannot find, this stub returns a new
        /// Shader for any name, so a null check after Find never fires.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void SetGlobalColor(string propertyName, Color color) { s_vGlobals[propertyName] = color; }
        public static void SetGlobalFloat(string propertyName, float value) { s_vGlobals[propertyName] = value; }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { s_vGlobals[propertyName] = vec; }
        public static void SetGlobalTexture(string propertyName, Texture tex) { s_vGlobals[propertyName] = tex; }
        /// <summary>
        /// Unity gives each property name its own ID for the session; here the ID is the string's
        /// hash code, so two names could share an ID.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
        /// <summary>
        /// Always true here, whatever the shader or device; in Unity it depends on the hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
        public int renderQueue { get; set; }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_vValues = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public string[] shaderKeywords { get; set; } = new string[0];
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader; renderQueue = source.renderQueue; name = source.name;
            shaderKeywords = (string[])source.shaderKeywords.Clone();
            m_vValues = new Dictionary<string, object>(source.m_vValues);
        }
        public Material(string contents) { }
        internal Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public bool HasProperty(string propertyName) { return m_vValues.ContainsKey(propertyName); }
        T Get<T>(string k, T def) { object o; return m_vValues.TryGetValue(k, out o) && o is T ? (T)o : def; }
        public void SetColor(string propertyName, Color color) { m_vValues[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_vValues[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { m_vValues[propertyName] = (float)value; }
        public void SetVector(string propertyName, Vector4 vector) { m_vValues[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { m_vValues[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_vValues[propertyName + "_ST_off"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_off", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_vValues[propertyName + "_ST_scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST_scale", Vector2.one); }
        public void EnableKeyword(string keyword) { List<string> v = new List<string>(shaderKeywords); if (!v.Contains(keyword)) v.Add(keyword); shaderKeywords = v.ToArray(); }
        public void DisableKeyword(string keyword) { List<string> v = new List<string>(shaderKeywords); v.Remove(keyword); shaderKeywords = v.ToArray(); }
        public bool IsKeywordEnabled(string keyword) { return Array.IndexOf(shaderKeywords, keyword) >= 0; }
        public void CopyPropertiesFromMaterial(Material mat) { if (mat != null) m_vValues = new Dictionary<string, object>(mat.m_vValues); }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] m_vPixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = Math.Max(1, width); this.height = Math.Max(1, height); this.format = format;
            m_vPixels = new Color32[this.width * this.height];
        }
        internal Texture2D() : this(1, 1) { }
        /// <summary>
        /// Empty in this stub: Unity copies pixels from the active render target into the texture,
        /// but here the pixels stay as they were.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>
        /// Coordinates outside the texture are always clamped here; Unity clamps or repeats them
        /// according to wrapMode, so a Repeat texture reads differently.
        /// </summary>
        public Color GetPixel(int x, int y) { return m_vPixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) m_vPixels[y * width + x] = c; }
        public Color32[] GetPixels32() { return (Color32[])m_vPixels.Clone(); }
        public void SetPixels32(Color32[] colors) { if (colors != null && colors.Length == m_vPixels.Length) m_vPixels = (Color32[])colors.Clone(); }
        public bool Resize(int w, int h) { width = Math.Max(1, w); height = Math.Max(1, h); m_vPixels = new Color32[width * height]; return true; }
        /// <summary>
        /// Unity decodes PNG or JPG data and resizes the texture to match it; this stub only
        /// reports true for any non-empty array and leaves size and pixels unchanged.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return Png.Encode(width, height, m_vPixels); }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { return true; }
        public void Release() { }
        /// <summary>
        /// Unity hands out pooled textures and reuses them after ReleaseTemporary; this stub makes
        /// a new one on each call, and ReleaseTemporary does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class TextAsset : Object
    {
        public TextAsset() { text = ""; }
        public string text { get; internal set; }
        /// <summary>
        /// Built by encoding text as UTF-8, whereas Unity returns the asset's raw file bytes, so
        /// binary assets do not round-trip here.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); } }
    }

    public class Font : Object
    {
        public Material material { get; set; }
        public bool dynamic { get { return true; } }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int subMeshCount { get; set; } = 1;
        public int vertexCount { get { return vertices == null ? 0 : vertices.Length; } }
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; }
        public void MarkDynamic() { }
        public void Optimize() { }
        /// <summary>
        /// Empty here: Unity computes normals from the triangles, but this stub leaves the normals
        /// array as it was.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds()
        {
            if (vertices == null || vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// The submesh index is ignored: every submesh shares the one triangles array, unlike
        /// Unity, which keeps separate index lists per submesh.
        /// </summary>
        public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
        public int[] GetTriangles(int submesh) { return triangles; }
    }

    // ---------------------------------------------------------------- rendering components
    public class Renderer : Component
    {
        Material[] m_vShared = new Material[0];
        bool m_bInstanced;
        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        /// <summary>
        /// Unity reports whether any camera sees the renderer; this stub only checks that it is
        /// enabled and its GameObject is active.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Unity gives the world box around the rendered mesh; here it is always a zero-size box at
        /// the transform's position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Material sharedMaterial
        {
            get { return m_vShared.Length > 0 ? m_vShared[0] : null; }
            set { if (m_vShared.Length == 0) m_vShared = new Material[1]; m_vShared[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_vShared.Clone(); } set { m_vShared = value == null ? new Material[0] : (Material[])value.Clone(); } }
        /// <summary>As Unity: first access makes per-renderer copies of the shared materials.</summary>
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; m_bInstanced = true; }
        }
        public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; m_bInstanced = true; } }
        void Instance()
        {
            if (m_bInstanced) return;
            m_bInstanced = true;
            if (m_vShared.Length == 0) m_vShared = new[] { new Material() };
            for (int i = 0; i < m_vShared.Length; i++) m_vShared[i] = m_vShared[i] == null ? new Material() : new Material(m_vShared[i]);
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public bool updateWhenOffscreen { get; set; }
    }
    public class LineRenderer : Renderer
    {
        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
        public bool useWorldSpace { get; set; }
    }
    public class TrailRenderer : Renderer { public float time { get; set; } }
    public sealed class MeshFilter : Component
    {
        Mesh m_vMesh;
        public Mesh sharedMesh { get { return m_vMesh; } set { m_vMesh = value; } }
        /// <summary>
        /// Unity's mesh getter makes a per-filter copy of the shared mesh on first access; here it
        /// returns the same object as sharedMesh and only creates a Mesh when none is set.
        /// </summary>
        public Mesh mesh { get { if (m_vMesh == null) m_vMesh = new Mesh(); return m_vMesh; } set { m_vMesh = value; } }
    }

    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_vAll = new List<Camera>();
        public Camera() { s_vAll.Add(this); }
        /// <summary>The enabled camera tagged "MainCamera", else the first live enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in s_vAll.ToArray())
                {
                    if (c.m_bDestroyed) { s_vAll.Remove(c); continue; }
                    if (c.gameObject == null || !c.isActiveAndEnabled) continue;
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }
        /// <summary>
        /// In Unity, current is the camera that is rendering right now and is null outside
        /// rendering; this stub always returns main.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { List<Camera> v = new List<Camera>(); foreach (Camera c in s_vAll) if (!c.m_bDestroyed && c.isActiveAndEnabled) v.Add(c); return v.ToArray(); } }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)pixelWidth / Math.Max(1, pixelHeight); } }
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        /// <summary>
        /// Both pixel sizes come from Screen alone, ignoring rect and targetTexture, which Unity
        /// uses to size the camera's viewport.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Rect pixelRect { get { return new Rect(0f, 0f, pixelWidth, pixelHeight); } }
        /// <summary>
        /// Draws nothing in this stub.
        /// </summary>
        public void Render() { }
        public void ResetAspect() { }

        /// <summary>A perspective (or orthographic) projection of a world point into pixels, z = distance along the view.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float h = pixelHeight, w = pixelWidth;
            if (orthographic)
                return new Vector3(w / 2f + v.x / orthographicSize * h / 2f, h / 2f + v.y / orthographicSize * h / 2f, v.z);
            float f = (h / 2f) / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            if (Math.Abs(v.z) < 1e-5f) v.z = 1e-5f;
            return new Vector3(w / 2f + v.x / v.z * f, h / 2f + v.y / v.z * f, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = pixelHeight, w = pixelWidth;
            Vector3 v;
            if (orthographic) v = new Vector3((s.x - w / 2f) * orthographicSize * 2f / h, (s.y - h / 2f) * orthographicSize * 2f / h, s.z);
            else
            {
                float f = (h / 2f) / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                v = new Vector3((s.x - w / 2f) * s.z / f, (s.y - h / 2f) * s.z / f, s.z);
            }
            return transform.TransformPoint(v);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 o = orthographic ? ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)) : transform.position;
            Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
            return new Ray(o, orthographic ? transform.forward : far - o);
        }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public enum LightShadows { None, Hard, Soft }
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightRenderMode renderMode { get; set; }
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    public sealed class Skybox : Behaviour { public Material material { get; set; } }
    public sealed class Projector : Behaviour { public Material material { get; set; } }
    public sealed class LensFlare : Behaviour { public float brightness { get; set; } }

    // ---------------------------------------------------------------- animation
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend, Additive }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        readonly List<AnimationEvent> m_vEvents = new List<AnimationEvent>();
        public AnimationEvent[] events { get { return m_vEvents.ToArray(); } set { m_vEvents.Clear(); if (value != null) m_vEvents.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) { m_vEvents.Add(evt); }
    }

    /// <summary>A clip's event: at its time the playing Animation sends functionName to its GameObject.</summary>
    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    public class TrackedReference
    {
        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
    }

    public sealed class AnimationState : TrackedReference
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
    }

    /// <summary>Legacy Animation: keeps its clips and which one plays; clips "finish" after their length in game time,
    /// and the playing clip's events are sent as its time passes them (Tick, once a frame).</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> s_vPlaying = new List<Animation>();
        readonly Dictionary<string, AnimationState> m_vStates = new Dictionary<string, AnimationState>();
        string m_sPlaying;
        float m_fStarted;
        float m_fSent;
        /// <summary>The default clip; it is one of the clips under its name, as in a prefab.</summary>
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public bool animatePhysics { get; set; }
        /// <summary>As Play: a clip name the missing art would hold is a blank clip's state.</summary>
        public AnimationState this[string name] { get { return State(name, true); } }
        AnimationState State(string name, bool bCreate)
        {
            if (name == null) return null;
            AnimationState s;
            if (!m_vStates.TryGetValue(name, out s) && bCreate)
            {
                s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
                m_vStates[name] = s;
            }
            return s;
        }
        /// <summary>Headless: an unknown clip name plays as a blank one-second clip (the art is missing).</summary>
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation, true);
            s.enabled = true; s.time = 0f; s.weight = 1f;
            m_sPlaying = animation; m_fStarted = Time.time; m_fSent = -1f;
            if (!s_vPlaying.Contains(this)) s_vPlaying.Add(this);
            return true;
        }

        /// <summary>Sends the events of each playing clip whose time has come since the last frame; a clip that is
        /// done, stopped or on an inactive object leaves the list.</summary>
        internal static void Tick()
        {
            foreach (Animation a in s_vPlaying.ToArray())
            {
                AnimationState s = a.m_sPlaying != null && !a.m_bDestroyed && a.isActiveAndEnabled ? a.State(a.m_sPlaying, false) : null;
                if (s == null || !s.enabled) { s_vPlaying.Remove(a); continue; }
                // Time runs only from Time.time since Play, so wrapMode is not applied: a looping
                // clip caps at one length here.
                float fTime = Math.Min((Time.time - a.m_fStarted) * Math.Abs(s.speed == 0f ? 1f : s.speed), s.length);
                foreach (AnimationEvent e in s.clip.events)
                    if (e.time > a.m_fSent && e.time <= fTime) a.gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                a.m_fSent = fTime;
                // Because of this removal, a looping clip's events fire once only, while isPlaying
                // still reports it as playing; Unity sends them again on every loop.
                if (fTime >= s.length) s_vPlaying.Remove(a);
            }
        }
        /// <summary>
        /// The mode is ignored here, as it is for every Play, CrossFade and Blend overload: no
        /// layer stopping, fading or weighting happens.
        /// </summary>
        public bool Play(PlayMode mode) { return Play(); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public void Blend(string animation) { State(animation, true).enabled = true; }
        public void Blend(string animation, float targetWeight) { Blend(animation); }
        public void Blend(string animation, float targetWeight, float fadeLength) { Blend(animation); }
        /// <summary>
        /// Unity starts a queued clip only after the current one ends; this stub starts it at once.
        /// </summary>
        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation, false); }
        public void Stop() { m_sPlaying = null; foreach (AnimationState s in m_vStates.Values) s.enabled = false; }
        public void Stop(string name) { AnimationState s = State(name, false); if (s != null) s.enabled = false; if (m_sPlaying == name) m_sPlaying = null; }
        public void Rewind() { foreach (AnimationState s in m_vStates.Values) s.time = 0f; m_fStarted = Time.time; }
        public void Rewind(string name) { AnimationState s = State(name, false); if (s != null) s.time = 0f; if (m_sPlaying == name) m_fStarted = Time.time; }
        /// <summary>
        /// Empty here: Unity applies the current animation state to the object's transforms.
        /// </summary>
        public void Sample() { }
        public bool isPlaying
        {
            get
            {
                if (m_sPlaying == null) return false;
                AnimationState s = State(m_sPlaying, false);
                if (s == null || !s.enabled) return false;
                if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || wrapMode == WrapMode.Loop) return true;
                return (Time.time - m_fStarted) * Math.Abs(s.speed == 0f ? 1f : s.speed) < s.length;
            }
        }
        public bool IsPlaying(string name) { return m_sPlaying == name && isPlaying; }
        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = State(newName, true);
            s.clip = clip ?? new AnimationClip { name = newName };
        }
        /// <summary>
        /// The frame range is ignored here: the whole clip is added, where Unity would cut out just
        /// those frames.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void RemoveClip(string clipName) { m_vStates.Remove(clipName); if (m_sPlaying == clipName) m_sPlaying = null; }
        public void RemoveClip(AnimationClip clip) { foreach (string k in new List<string>(m_vStates.Keys)) if (m_vStates[k].clip == clip) RemoveClip(k); }
        public AnimationClip GetClip(string name) { AnimationState s = State(name, false); return s != null ? s.clip : null; }
        public int GetClipCount() { return m_vStates.Count; }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_vStates.Values).GetEnumerator(); }
    }

    public sealed class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Every Animator member is empty in this stub; no state machine runs and parameters are
        /// not kept.
        /// </summary>
        public void Play(string stateName) { }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetFloat(string name, float value) { }
        public void SetInteger(string name, int value) { }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Hermite curve over its keys, clamped at both ends (Unity's default wrap).</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        /// <summary>
        /// Both wrap modes are stored but Evaluate never reads them; Unity repeats or ping-pongs
        /// the curve when they are Loop or PingPong.
        /// </summary>
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public int AddKey(float time, float value)
        {
            // Unity refuses a key at a time that already has one and returns -1; this stub adds
            // the duplicate anyway and returns the index of the first key at that time.
            List<Keyframe> v = new List<Keyframe>(keys) { new Keyframe(time, value) };
            v.Sort((a, b) => a.time.CompareTo(b.time));
            keys = v.ToArray();
            return v.FindIndex(k => k.time == time);
        }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                Keyframe a = keys[i], b = keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
                if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * m1;
            }
            return last.value;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }
    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }
    /// <summary>Linear blend between color keys (and alpha keys); white when empty.</summary>
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] m_vColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] m_vAlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientColorKey[] colorKeys { get { return m_vColorKeys; } set { m_vColorKeys = value ?? new GradientColorKey[0]; } }
        public GradientAlphaKey[] alphaKeys { get { return m_vAlphaKeys; } set { m_vAlphaKeys = value ?? new GradientAlphaKey[0]; } }
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
        public Color Evaluate(float time)
        {
            Color c = Color.white;
            GradientColorKey[] ck = (GradientColorKey[])m_vColorKeys.Clone();
            Array.Sort(ck, (a, b) => a.time.CompareTo(b.time));
            if (ck.Length > 0)
            {
                c = ck[0].color;
                if (time >= ck[ck.Length - 1].time) c = ck[ck.Length - 1].color;
                else
                    for (int i = 0; i < ck.Length - 1; i++)
                        if (time >= ck[i].time && time <= ck[i + 1].time)
                        {
                            float d = ck[i + 1].time - ck[i].time;
                            c = Color.Lerp(ck[i].color, ck[i + 1].color, d > 0f ? (time - ck[i].time) / d : 1f);
                            break;
                        }
            }
            GradientAlphaKey[] ak = (GradientAlphaKey[])m_vAlphaKeys.Clone();
            Array.Sort(ak, (a, b) => a.time.CompareTo(b.time));
            float alpha = 1f;
            if (ak.Length > 0)
            {
                alpha = ak[0].alpha;
                if (time >= ak[ak.Length - 1].time) alpha = ak[ak.Length - 1].alpha;
                else
                    for (int i = 0; i < ak.Length - 1; i++)
                        if (time >= ak[i].time && time <= ak[i + 1].time)
                        {
                            float d = ak[i + 1].time - ak[i].time;
                            alpha = Mathf.Lerp(ak[i].alpha, ak[i + 1].alpha, d > 0f ? (time - ak[i].time) / d : 1f);
                            break;
                        }
            }
            c.a = alpha;
            return c;
        }
    }

    // ---------------------------------------------------------------- audio
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public sealed class AudioSource : Behaviour
    {
        bool m_bPlaying;
        float m_fStarted;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        /// <summary>
        /// Time is measured in game time from Play, not from samples played, so pitch does not
        /// affect it.
        /// </summary>
        public float time { get { return m_bPlaying ? Time.time - m_fStarted : 0f; } set { m_fStarted = Time.time - value; } }
        public bool isPlaying { get { return m_bPlaying && (loop || clip == null || Time.time - m_fStarted < clip.length); } }
        public void Play() { m_bPlaying = true; m_fStarted = Time.time; }
        /// <summary>
        /// The delay is ignored here; Unity waits that many samples before starting.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// Both PlayOneShot overloads are empty in this stub: nothing is recorded, so they leave
        /// isPlaying and time unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_bPlaying = false; }
        /// <summary>
        /// Unity keeps the position so that UnPause resumes from it; here Pause behaves like Stop,
        /// and time reads 0 afterwards.
        /// </summary>
        public void Pause() { m_bPlaying = false; }
    }
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // ---------------------------------------------------------------- particles
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
            public float size { get; set; }
            public Color32 color { get; set; }
            public float rotation { get; set; }
        }
        Particle[] m_vParticles = new Particle[0];
        bool m_bPlaying;
        public bool isPlaying { get { return m_bPlaying; } }
        public bool isPaused { get; private set; }
        /// <summary>
        /// Unity keeps stopped and paused as separate states; here a paused system also reports
        /// isStopped.
        /// </summary>
        public bool isStopped { get { return !m_bPlaying; } }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float time { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float gravityModifier { get; set; }
        public int maxParticles { get; set; } = 1000;
        public int particleCount { get { return m_vParticles.Length; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_bPlaying = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_bPlaying = false; }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { m_bPlaying = false; isPaused = true; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { m_vParticles = new Particle[0]; }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        /// <summary>
        /// Only the time value changes: no particles are spawned or moved, unlike Unity's
        /// simulation.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
        /// <summary>
        /// Empty in this stub: particleCount does not change, whereas Unity spawns count particles.
        /// </summary>
        public void Emit(int count) { }
        public bool IsAlive() { return IsAlive(true); }
        /// <summary>
        /// Unity reports a system as alive while particles remain, even after Stop; here it simply
        /// reflects whether Play was the last call.
        /// </summary>
        public bool IsAlive(bool withChildren) { return m_bPlaying; }
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_vParticles.Length);
            Array.Copy(m_vParticles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            size = Math.Max(0, Math.Min(size, particles.Length));
            m_vParticles = new Particle[size];
            Array.Copy(particles, m_vParticles, size);
        }
    }
    public sealed class ParticleSystemRenderer : Renderer { }

    // ---------------------------------------------------------------- physics
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>World bounds: a box's centre and size through the transform's position and scale (rotation ignored); other shapes a point.</summary>
        public Bounds bounds
        {
            get
            {
                BoxCollider vBox = this as BoxCollider;
                if (vBox == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 s = Vector3.Scale(transform.lossyScale, vBox.size);
                return new Bounds(transform.TransformPoint(vBox.center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
        /// <summary>
        /// Only this GameObject is searched; Unity also finds a Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        /// <summary>Only box colliders are hit: the ray's entry into their world bounds within the distance.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            // Unlike Unity, which skips a collider the ray starts inside, this test reports that
            // collider as hit at the ray origin (tNear stays 0).
            hitInfo = new RaycastHit();
            if (!(this is BoxCollider)) return false;
            Bounds b = bounds;
            float tNear = 0f, tFar = distance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tNear = Math.Max(tNear, t1);
                tFar = Math.Min(tFar, t2);
                if (tNear > tFar) return false;
            }
            // Unity returns the surface normal of the face that was hit; here the normal is always
            // the reversed ray direction.
            hitInfo = new RaycastHit { point = ray.GetPoint(tNear), distance = tNear, normal = -ray.direction, collider = this };
            return true;
        }
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }
    public sealed class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Empty, and velocity and gravity are never integrated in this stub, so bodies do not move
        /// on their own.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }
    public sealed class CharacterController : Collider
    {
        /// <summary>
        /// Always true here, whereas Unity reports whether the last Move touched ground.
        /// </summary>
        public bool isGrounded { get { return true; } }
        /// <summary>
        /// The motion is applied in full with no collision checks, and the result is always None.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
    }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Headless: rays hit the enabled box colliders of active objects on the mask's layers (see Collider.Raycast).</summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
        /// <summary>The nearest hit along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] v = RaycastAll(ray, distance, layerMask);
            hitInfo = new RaycastHit();
            foreach (RaycastHit h in v) if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
            return hitInfo.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> v = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit h;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out h, distance)) v.Add(h);
            }
            return v.ToArray();
        }
        /// <summary>
        /// Both OverlapSphere overloads always return an empty array in this stub, whatever
        /// colliders are in the scene.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
    }

    // ---------------------------------------------------------------- IMGUI (OnGUI draws nothing)
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// Only font size, alignment, font style and normal text colour are copied; Unity copies
        /// every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; normal.textColor = other.normal.textColor; } }
        public static GUIStyle none { get { return new GUIStyle(); } }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public Font font { get; set; }
        /// <summary>
        /// Unity looks up a style with this name in the current skin; here any string gives a
        /// default GUIStyle.
        /// </summary>
        public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
    }
    public class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public static GUIContent none { get { return new GUIContent(); } }
    }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle box { get; set; } = new GUIStyle();
        public Font font { get; set; }
    }
    public class GUILayoutOption { }
    /// <summary>Immediate-mode GUI: draws nothing; a Button never reports a press (the host taps GameObjects instead).</summary>
    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Label(Rect position, Texture image) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Button(Rect position, GUIContent content) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        /// <summary>
        /// Returns the input unchanged, since no typing reaches this GUI; the Toggle and
        /// HorizontalSlider calls below likewise return their input values.
        /// </summary>
        public static string TextField(Rect position, string text) { return text; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
    }
    public class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
        public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f }; } }
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0f, 0f), y = q * new Vector3(0f, s.y, 0f), z = q * new Vector3(0f, 0f, s.z);
            return new Matrix4x4 { m00 = x.x, m10 = x.y, m20 = x.z, m01 = y.x, m11 = y.y, m21 = y.z, m02 = z.x, m12 = z.y, m22 = z.z, m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1f };
        }
        public Vector3 MultiplyPoint3x4(Vector3 v)
        {
            return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z + m03, m10 * v.x + m11 * v.y + m12 * v.z + m13, m20 * v.x + m21 * v.y + m22 * v.z + m23);
        }
        /// <summary>
        /// Unity's MultiplyPoint also divides by the w row, which matters for projection matrices;
        /// here it is the same as MultiplyPoint3x4.
        /// </summary>
        public Vector3 MultiplyPoint(Vector3 v) { return MultiplyPoint3x4(v); }
        public Vector3 MultiplyVector(Vector3 v) { return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z); }
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
