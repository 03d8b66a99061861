// Stand-in for Unity's rendering, sound and particle types (not Unity's code). Nothing is drawn or
// heard: they keep the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        internal Renderer owner;
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            renderQueue = source.renderQueue;
            values = new Dictionary<string, float>(source.values);
            keywords = new HashSet<string>(source.keywords);
        }

        public void SetFloat(string key, float value) { values[key] = value; }
        public void SetInt(string key, int value) { values[key] = value; }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = { new Material() };

        Material Own(int i)
        {
            // The copy keeps the source's name, while Unity's material getter gives its copy an "
            // (Instance)" suffix.
            if (shared[i].owner != this) shared[i] = new Material(shared[i]) { owner = this };
            return shared[i];
        }

        public Material material
        {
            get { return Own(0); }
            set { shared[0] = value; value.owner = this; }
        }

        public Material sharedMaterial { get { return shared[0]; } set { shared[0] = value; } }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++) Own(i);
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public class Camera : Behaviour { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, while in Unity it
        /// turns false when playback ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        internal Color startColor = Color.white;
        float born;

        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        public MainModule main { get { return new MainModule { system = this }; } }
        public bool isStopped { get { return Time.time - born >= duration; } }
        internal override void EngineAwake() { born = Time.time; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh;
    }
}
