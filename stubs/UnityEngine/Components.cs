// Stand-in for Unity's built-in components (AudioSource, Animator, ParticleSystem, Camera, renderers, TextMesh, CanvasGroup) (engine not available here): state only, no sound or drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [NonSerialized]
        bool playing;

        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;

        /// True from Play until Stop, or until the source is disabled.
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            // The flag stays set however long the clip is, unlike Unity, where isPlaying turns
            // false once a clip that does not loop has finished.
            playing = true;
            Debug.Log("AudioSource " + name + " plays " + (clip == null ? "nothing" : clip.name));
        }

        public void Stop() => playing = false;

        void OnEnable()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        void OnDisable() => playing = false;
    }

    /// The state of an animator with no states to play: no name matches.
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) => false;
    }

    /// Keeps its parameters and plays no clips; EngineHost.OnAnimatorParameter turns settings into messages.
    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => Set(name, true);
        public void SetBool(string name, bool value) => Set(name, value);
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => Set(name, value);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();

        void Set(string name, object value)
        {
            parameters[name] = value;
            if (isActiveAndEnabled)
            {
                EngineHost.AnimatorParameterSet(this, name, value);
            }
        }
    }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized]
        bool playing;
        [NonSerialized]
        float playedAt;
        bool emissionEnabled = true;
        float duration = 5f;
        bool loop = true;

        /// Playing, and still emitting: looping, or within its duration (simulated time) since Play.
        public bool isPlaying => playing && (loop || EngineHost.time - playedAt < duration);
        public bool isEmitting => isPlaying && emissionEnabled;
        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        /// Plays (or stops) this system and the ones below it, as Unity does by default.
        public void Play()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                p.playing = true;
                p.playedAt = EngineHost.time;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                p.playing = false;
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration { get => system.duration; set => system.duration = value; }
            public bool loop { get => system.loop; set => system.loop = value; }
        }
    }

    [System.Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
    }

    public sealed class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }
    }

    public struct Bounds
    {
        public Vector3 center;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Only the centre is filled here, and it is the transform's position, with no size. In
        /// Unity, renderer bounds are the world-space box around the drawn mesh or sprite, so their
        /// centre need not be the pivot.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position };
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class TextMesh : Component
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        /// Kept within 0..1, as Unity does.
        public float alpha { get => m_Alpha; set => m_Alpha = Math.Clamp(value, 0f, 1f); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
