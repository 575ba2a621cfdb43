// Stand-in for the Unity engine's built-in components and assets (UnityEngine): cameras, lights,
// renderers, meshes, colliders, audio, animation and particles. They keep their state for the
// project's scripts and the host; nothing is drawn or heard. Only the members the project calls,
// plus what a host needs to build a scene.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public enum LightRenderMode { Auto }

    public class Light : Behaviour
    {
        public int cullingMask = -1;
        public LightRenderMode renderMode;
        public float range = 10;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            triangles = new int[0];
        }
    }

    public class MeshFilter : Component
    {
        internal Mesh shared;

        public Mesh mesh { get { return shared ?? (shared = new Mesh()); } }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public Material[] materials = new Material[0];

        /// <summary>The box of its MeshFilter's mesh placed by the transform; else a point at its position.</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                if (filter == null || filter.shared == null || filter.shared.vertices.Length == 0)
                    return new Bounds(transform.position, Vector3.zero);
                Vector3[] points = filter.shared.vertices.Select(transform.TransformPoint).ToArray();
                Vector3 min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
                Vector3 max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Behaviour
    {
        PhysicMaterial instance;

        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        public PhysicMaterial sharedMaterial;

        public Bounds bounds { get { return new Bounds(transform.position, size); } }

        /// <summary>This collider's own copy of its shared material, made on first use.</summary>
        public PhysicMaterial material
        {
            get
            {
                if (instance == null && sharedMaterial != null) instance = new PhysicMaterial(sharedMaterial.name + " (Instance)");
                return instance;
            }
        }
    }

    public class CharacterController : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Plays silently: a clip counts as playing from Play until Stop or until it has run out.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt, position;

        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get { return playing && clip != null && Time.time - startedAt < clip.length; } }

        public float time
        {
            get { return isPlaying ? Time.time - startedAt : position; }
            set { position = value; startedAt = Time.time - value; }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time - position;
        }

        public void Stop()
        {
            playing = false;
            position = 0;
        }
    }

    public enum WrapMode { Default, Loop }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}
