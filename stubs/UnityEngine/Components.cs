// Stands in for the Unity engine: Camera, AudioSource, Animator, ParticleSystem, renderers and the assets
// (AudioClip, Material, Mesh, TextAsset).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Camera : Behaviour {
        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    /// <summary>Playing prints "[sound] &lt;clip name&gt;" unless muted.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool mute, loop;

        /// <summary>
        /// Stays true after Play until Stop is called, even for a clip that does not loop; Unity
        /// clears it when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Report(clip);
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Report(clip);
        void Report(AudioClip played) {
            if (!mute && played is not null) Console.WriteLine("[sound] " + played.name);
        }
    }

    /// <summary>Keeps its bool parameters, set triggers and the state last played.</summary>
    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        string currentState;

        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// Triggers are only collected here and never reset, unlike Unity, which consumes a trigger
        /// when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;
    }

    public class ParticleSystem : Component {
        [SerializeField] float rateOverDistance;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverDistance { get => system.rateOverDistance; set => system.rateOverDistance = value.constant; }
        }

        public struct MinMaxCurve {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }

    public class Renderer : Component {
        [field: SerializeField] public bool enabled { get; set; } = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Records its world position each frame while emitting; Clear drops the points.</summary>
    public class TrailRenderer : Renderer {
        internal readonly List<Vector3> points = new List<Vector3>();
        public bool emitting = true;
        public void Clear() => points.Clear();
    }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class Mesh : Object {
        public Vector2[] uv = new Vector2[0];
    }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class TextAsset : Object {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

}
