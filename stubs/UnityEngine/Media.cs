// Stand-in for the Unity engine: rendering, audio, animation, particles, camera, light, colliders. They keep what is set on them and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader in this stub, unlike Unity, which returns null when no
        /// shader has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        internal Material() { }  // a blank one: an asset placeholder of a prefab
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; color = source.color; name = source.name; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        /// <summary>
        /// This stub shares one field with material, whereas Unity's material getter hands back a
        /// per-renderer copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This stub plays nothing, and isPlaying stays true until Stop, unlike Unity, where it
        /// turns false once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => clip == null ? 0f : clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 1f; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationClip m_Clip;
        /// <summary>
        /// With no clip set, this stub makes one named "clip", where Unity gives null.
        /// </summary>
        public AnimationClip clip { get => m_Clip ??= new AnimationClip { name = "clip" }; set => m_Clip = value; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get; private set; }
        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new state in this stub, where Unity's indexer returns
                // null.
                if (!states.TryGetValue(name, out AnimationState s))
                    states[name] = s = new AnimationState { name = name, clip = name == clip.name ? clip : null, wrapMode = clip.wrapMode };
                return s;
            }
        }
        public bool Play() { isPlaying = true; return true; }
        public bool IsPlaying(string name) => isPlaying && clip.name == name;
        public void Stop() => isPlaying = false;
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public Vector3 velocity { get; set; }
        public float energy { get; set; }
        public float size { get; set; }
        public Color color { get; set; }
    }

    public class ParticleEmitter : Component
    {
        Particle[] m_Particles = new Particle[0];
        public bool emit { get; set; } = true;
        public bool useWorldSpace { get; set; }
        public float minEnergy { get; set; } = 1f;
        public float maxEnergy { get; set; } = 1f;
        public float minSize { get; set; } = 1f;
        public float maxSize { get; set; } = 1f;
        public int particleCount => m_Particles.Length;
        public Particle[] particles { get => (Particle[])m_Particles.Clone(); set => m_Particles = (Particle[])value.Clone(); }
        public void ClearParticles() => m_Particles = new Particle[0];

        // Adds count particles at the emitter (what the callers then place by hand).
        public void Emit(int count)
        {
            var list = new List<Particle>(m_Particles);
            for (int i = 0; i < count; i++)
                list.Add(new Particle
                {
                    position = useWorldSpace ? transform.position : Vector3.zero,
                    energy = Random.Range(minEnergy, maxEnergy),
                    size = Random.Range(minSize, maxSize),
                    color = Color.white
                });
            m_Particles = list.ToArray();
        }
    }

    public class ParticleAnimator : Component { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; }
    }

    // No projection: screen and world points are the same.
    public class Camera : Behaviour
    {
        public RenderingPath renderingPath { get; set; }
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
