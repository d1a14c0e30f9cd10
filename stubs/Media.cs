// Stand-in for the Unity engine (not Unity itself): what is drawn, heard or animated. Nothing is
// rendered, mixed or animated; each component holds what the scripts set so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
        /// <summary>A trigger stays set until the (absent) state machine would consume it.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>Every clip played, in order.</summary>
        public List<AudioClip> played { get; } = new List<AudioClip>();
        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour { }

    public class Material : Object { }

    public class LineRenderer : Component
    {
        public Material material;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public int particleCount;
        [SerializeField] float sizeMultiplier = 1, speedMultiplier = 1, lifetimeMultiplier = 1;
        [SerializeField] bool emitting = true;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public void Clear() => particleCount = 0;
        /// <summary>
        /// Play only sets isPlaying and emits nothing, so particleCount changes only when set
        /// directly, unlike Unity, which counts the particles it emits.
        /// </summary>
        public void Play() => isPlaying = true;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float startSizeMultiplier { get => system.sizeMultiplier; set => system.sizeMultiplier = value; }
            public float startSpeedMultiplier { get => system.speedMultiplier; set => system.speedMultiplier = value; }
            public float startLifetimeMultiplier { get => system.lifetimeMultiplier; set => system.lifetimeMultiplier = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field that keeps any value, unlike Unity's Slider, which clamps value to its
        /// minValue and maxValue (0 and 1 by default).
        /// </summary>
        public float value;
    }
}
