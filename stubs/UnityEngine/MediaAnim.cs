// Stand-in for UnityEngine animation and rendering (Unity engine): Animator, Animation, ParticleSystem, renderers, sorting layers, Gizmos - state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animator : Behaviour
    {
        [SerializeField] private float m_Speed = 1f;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public float speed { get => m_Speed; set => m_Speed = value; }
        // host/tests: the last trigger set
        public string lastTrigger { get; private set; }
        /// <summary>
        /// Triggers are only recorded, and with no state machine nothing consumes them, so one
        /// stays set until ResetTrigger, whereas Unity clears a trigger when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { lastTrigger = name; triggers.Add(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
    }

    // Time runs in scaled time from Play; a non-looping state ends when its time reaches the clip length.
    public class AnimationState
    {
        internal AnimationClip clipRef;
        private float baseTime, baseAt;
        internal bool running;

        public string name { get; internal set; }
        public AnimationClip clip => clipRef;
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clipRef != null ? clipRef.length : 0f;

        public float time
        {
            get => running ? baseTime + (Time.time - baseAt) * speed : baseTime;
            set { baseTime = value; baseAt = Time.time; }
        }

        public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
        internal bool Ended => wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && wrapMode != WrapMode.ClampForever && time >= length;
    }

    public class Animation : Behaviour
    {
        [SerializeField] private AnimationClip m_Clip;
        [SerializeField] private WrapMode m_WrapMode;
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState current;

        public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
        public WrapMode wrapMode { get => m_WrapMode; set => m_WrapMode = value; }
        public bool isPlaying => current != null && current.running && !current.Ended;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name ?? "", out AnimationState s))
                    states[name ?? ""] = s = new AnimationState
                    {
                        name = name, clipRef = m_Clip != null && m_Clip.name == name ? m_Clip : null,
                        wrapMode = m_WrapMode == WrapMode.Default ? WrapMode.Once : m_WrapMode
                    };
                return s;
            }
        }

        public bool Play()
        {
            if (m_Clip == null) return false;
            Stop();
            current = this[m_Clip.name];
            current.clipRef = m_Clip;
            current.time = 0;
            current.running = true;
            return true;
        }

        public void Stop()
        {
            if (current == null) return;
            current.time = 0;
            current.running = false;
            current = null;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool touched, playing, paused;

        public bool isPlaying => (touched ? playing : m_PlayOnAwake) && !paused;
        public bool isPaused => paused;
        public bool isStopped => !isPlaying && !paused;
        public MainModule main => new MainModule(this);

        /// <summary>
        /// withChildren is ignored here and in Pause, Stop and Clear, while Unity also applies
        /// these calls to child particle systems when it is true.
        /// </summary>
        public void Play(bool withChildren = true) { touched = playing = true; paused = false; }
        public void Pause(bool withChildren = true) { if (isPlaying) paused = true; }
        public void Stop(bool withChildren = true) { touched = true; playing = paused = false; }
        /// <summary>
        /// Empty body, as the stub holds no particles, whereas Unity removes every live particle.
        /// </summary>
        public void Clear(bool withChildren = true) { }

        public struct MainModule
        {
            private readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public MinMaxGradient startColor { get => ps.m_StartColor; set => ps.m_StartColor = value; }
            public bool playOnAwake { get => ps.m_PlayOnAwake; set => ps.m_PlayOnAwake = value; }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField] private Color m_Color;
            public MinMaxGradient(Color color) => m_Color = color;
            public Color color { get => m_Color; set => m_Color = value; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private int m_SortingLayerID;
        [SerializeField] private int m_SortingOrder;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public int sortingLayerID { get => m_SortingLayerID; set => m_SortingLayerID = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public string sortingLayerName { get => SortingLayer.IDToName(m_SortingLayerID); set => m_SortingLayerID = SortingLayer.NameToID(value); }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class MeshRenderer : Renderer { }

    public struct SortingLayer
    {
        // ids are handed out on first use; "Default" is 0
        private static readonly List<string> names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }

        public static string IDToName(int id) => id >= 0 && id < names.Count ? names[id] : "";
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Both draw calls do nothing, unlike Unity, which draws the shapes in the Scene view.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
