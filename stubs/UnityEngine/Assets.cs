// Stand-in for Unity's engine (UnityEngine): blank placeholders for sprites, textures, materials, shaders, renderers, particles, camera and canvas.
namespace UnityEngine
{
    /// <summary>Blank; its rect is what Image.SetNativeSize uses.</summary>
    public class Sprite : Object
    {
        private Rect m_Rect;

        public Rect rect { get { return m_Rect; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Rect = rect };
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, unlike Unity, which returns null when no shader of
        /// that name is found.
        /// </summary>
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
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material material { get { return m_Material ?? (m_Material = new Material(null)); } }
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

        /// <summary>
        /// Each module returns fixed values, such as a 1 s duration and no looping, unlike Unity,
        /// where they reflect the particle system's configured settings.
        /// </summary>
        public MainModule main { get { return new MainModule(); } }
        public EmissionModule emission { get { return new EmissionModule(); } }
        public void Play() { }
        public void Clear() { }
    }

    /// <summary>Screen coordinates equal world x,y (1 unit = 1 pixel).</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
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
        MiddleCenter = 4, MiddleRight = 5,
    }
}
