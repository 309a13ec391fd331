// Stand-in for Unity's engine (UnityEngine): blank placeholders for sprites, textures, audio, materials, shaders, renderers, particles, camera and canvas.
using System;

namespace UnityEngine
{
    /// <summary>Blank; its rect (100x100 unless made by Create) is what Image.SetNativeSize uses.</summary>
    public class Sprite : Object
    {
        private Rect m_Rect = new Rect(0f, 0f, 100f, 100f);

        public Rect rect { get { return m_Rect; } }

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Rect = rect, texture = texture };
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 100;
        public virtual int height { get; set; } = 100;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get { return m_Material ?? (m_Material = new Material(null)); } set { m_Material = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Plays nothing; accepts the calls and reports its settings.</summary>
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;

        public struct MainModule
        {
            public float duration { get { return 1f; } }
            public bool loop { get { return false; } }
            public float startDelayMultiplier { get { return 0f; } }
            public float startLifetimeMultiplier { get { return 1f; } }
        }

        public struct EmissionModule
        {
            public bool enabled { get { return true; } }
            public float rateOverDistanceMultiplier { get { return 0f; } }
        }

        public MainModule main { get { return new MainModule(); } }
        public EmissionModule emission { get { return new EmissionModule(); } }
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Clear() { }
    }

    /// <summary>Screen coordinates equal world x,y (1 unit = 1 pixel).</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;

        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen point to the rect's local space (screen = world x,y); always true.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            return true;
        }
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8,
    }
}
