// Engine stand-in (Unity 4's UnityEngine): cameras, renderers, meshes, materials, textures, text,
// lights, sound, legacy animation and particles. They keep their state and draw or play nothing;
// cameras project points for real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Components here keep the values scripts set and read them back; where Unity would render,
    /// compute or play, most members return fixed results or do nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, RGB565 = 4, ARGB4444 = 5, Default = 7 }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Shader : Object
    {
        /// <summary>
        /// Any shader name gives a new Shader in this stub, unlike Unity, which returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        internal int m_Width = 1, m_Height = 1;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public int anisoLevel;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        /// <summary>
        /// Create and IsCreated always give true here, while in Unity IsCreated is false until the
        /// texture has been created.
        /// </summary>
        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }
        public void DiscardContents(bool discardColor, bool discardDepth) { }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            m_Props = new Dictionary<string, object>(source.m_Props);
        }
        internal override Object CloneShallow()
        {
            Material m = (Material)base.CloneShallow();
            m.m_Props = new Dictionary<string, object>(m_Props);
            return m;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { m_Props["_MainTex_ST_Offset"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", Vector2.one); } set { m_Props["_MainTex_ST_Scale"] = value; } }
        T Get<T>(string key, T def) { object v; return m_Props.TryGetValue(key, out v) ? (T)v : def; }
        /// <summary>
        /// True only for a property set on this material, unlike Unity, which checks whether the
        /// shader declares it.
        /// </summary>
        public bool HasProperty(string name) { return m_Props.ContainsKey(name); }
        public void SetColor(string name, Color c) { m_Props[name] = c; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture t) { m_Props[name] = t; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetFloat(string name, float f) { m_Props[name] = f; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetMatrix(string name, Matrix4x4 m) { m_Props[name] = m; }
        public void SetVector(string name, Vector4 v) { m_Props[name] = v; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        /// <summary>
        /// Colors are left as they were in this stub, unlike Unity, where Clear removes all vertex
        /// data.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        /// <summary>
        /// Fills the normals with zero vectors, unlike Unity, which computes them from the
        /// triangles.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 lo = vertices[0], hi = vertices[0];
            foreach (Vector3 v in vertices)
            {
                lo = new Vector3(Mathf.Min(lo.x, v.x), Mathf.Min(lo.y, v.y), Mathf.Min(lo.z, v.z));
                hi = new Vector3(Mathf.Max(hi.x, v.x), Mathf.Max(hi.y, v.y), Mathf.Max(hi.z, v.z));
            }
            bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
        public void Optimize() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    /// <summary>Keeps what it would draw; the material is copied for this renderer on first
    /// access, as in Unity. A renderer made with no material (a prefab's) gets a default one.</summary>
    public class Renderer : Component
    {
        Material m_Material;
        bool m_Instanced;
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        public int lightmapIndex = -1;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return m_Material ?? (m_Material = new Material(Shader.Find("Diffuse"))); } set { m_Material = value; m_Instanced = false; } }
        public Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(Shader.Find("Diffuse"));
                else if (!m_Instanced) m_Material = new Material(m_Material);
                m_Instanced = true;
                return m_Material;
            }
            set { m_Material = value; m_Instanced = true; }
        }
        public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
        public Material[] sharedMaterials { get { return new[] { m_Material }; } set { sharedMaterial = value.Length > 0 ? value[0] : null; } }
        /// <summary>
        /// Built from the transform's position and lossy scale, unlike Unity, which gives the world
        /// bounds of what is drawn.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        internal override Object CloneShallow()
        {
            Renderer r = (Renderer)base.CloneShallow();
            r.m_Instanced = false;
            return r;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class ParticleRenderer : Renderer { }
    public class LineRenderer : Renderer { }

    public class Font : Object
    {
        public Material material = new Material(Shader.Find("GUI/Text Shader"));
    }

    public class TextAsset : Object
    {
        internal string m_Text = "";
        public string text { get { return m_Text; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_Text); } }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public float characterSize = 1f;
        public float lineSpacing = 1f;
        public Color color = Color.white;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public FontStyle fontStyle;
        public float offsetZ;
    }

    public class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;

        internal override void OnAdded() { s_All.Add(this); }

        public static Camera main
        {
            get
            {
                s_All.RemoveAll(c => c.m_Destroyed);
                // Also accepts a camera named MainCamera without the tag, unlike Unity, which goes
                // by the MainCamera tag alone.
                foreach (Camera c in s_All) if (c.gameObject.activeInHierarchy && (c.tag == "MainCamera" || c.name == "MainCamera")) return c;
                return null;
            }
        }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 ndc;
            if (orthographic) ndc = new Vector2(v.x / (orthographicSize * aspect), v.y / orthographicSize);
            else
            {
                float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                float z = Mathf.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
                ndc = new Vector2(v.x / (z * t * aspect), v.y / (z * t));
            }
            return new Vector3((ndc.x + 1f) * 0.5f * pixelWidth, (ndc.y + 1f) * 0.5f * pixelHeight, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }
        /// <summary>A ray from the camera through a point of the view (0..1 each way).</summary>
        public Ray ViewportPointToRay(Vector3 p)
        {
            Vector2 ndc = new Vector2(p.x * 2f - 1f, p.y * 2f - 1f);
            Vector3 dir;
            if (orthographic) return new Ray(transform.position + transform.rotation * new Vector3(ndc.x * orthographicSize * aspect, ndc.y * orthographicSize, 0), transform.forward);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            dir = transform.rotation * new Vector3(ndc.x * t * aspect, ndc.y * t, 1f);
            return new Ray(transform.position, dir);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(new Vector3(p.x / pixelWidth, p.y / pixelHeight, 0)); }
        /// <summary>Draws nothing.</summary>
        public void Render() { }
    }

    public enum LightType { Spot, Directional, Point }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public LightType type = LightType.Directional;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float pitch = 1f;
        public float time;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = clip != null; time = 0; }
        /// <summary>
        /// The delay is ignored and play starts at once, unlike Unity, which waits the given number
        /// of samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float weight;
        public int layer;
        public float length;
        public bool enabled;
        public WrapMode wrapMode;
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }

    /// <summary>Legacy animation: keeps which clip plays; a state is made for any clip name.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        string m_Playing;
        public WrapMode wrapMode;
        public AnimationClip clip;
        public bool playAutomatically = true;
        internal override Object CloneShallow()
        {
            Animation a = (Animation)base.CloneShallow();
            a.m_States = new Dictionary<string, AnimationState>();
            return a;
        }
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        public bool isPlaying { get { return m_Playing != null; } }
        public bool IsPlaying(string name) { return m_Playing == name; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        /// <summary>
        /// Returns true for any name, even one with no clip, unlike Unity, which returns false when
        /// the clip is missing; the mode is ignored.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            s.enabled = true;
            s.time = 0;
            m_Playing = name;
            return true;
        }
        /// <summary>
        /// Switches at once with no fade, unlike Unity, which blends over the fade length.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
        /// <summary>
        /// Starts the clip at once instead of queuing it after the current one as Unity does.
        /// </summary>
        public AnimationState CrossFadeQueued(string name) { Play(name); return this[name]; }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue) { Play(name); return this[name]; }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue, PlayMode mode) { Play(name); return this[name]; }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        public IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
    }

    /// <summary>Legacy particles: keeps its settings and emits nothing.</summary>
    public class ParticleEmitter : Component
    {
        public bool enabled = true;
        public bool emit = true;
        public float minEmission, maxEmission, minSize, maxSize, minEnergy, maxEnergy;
        public Vector3 localVelocity, worldVelocity;
        public int particleCount { get { return 0; } }
        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }
}
