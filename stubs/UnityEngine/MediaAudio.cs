// Stand-in for UnityEngine audio (Unity engine): AudioSource as state, mixer snapshots and groups, Handheld.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Audio;

namespace UnityEngine
{
    // Plays nothing; isPlaying is true for the clip's length in unscaled time (a delay counts as playing).
    public class AudioSource : Behaviour
    {
        // host/tests: every clip started by any source, in order (cleared on Engine.Reset)
        public static readonly List<AudioClip> Played = new List<AudioClip>();

        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private AudioMixerGroup m_Output;
        private bool playing;
        private float start, oneShotEnd;

        [ModuleInitializer]
        internal static void Init() => Engine.Resetting += () => { Played.Clear(); Handheld.VibrateCount = 0; AudioMixerSnapshot.Active = null; };

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public AudioMixerGroup outputAudioMixerGroup { get => m_Output; set => m_Output = value; }

        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                return playing && m_Clip != null && (m_Loop || now < start + m_Clip.length) || now < oneShotEnd;
            }
        }

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            playing = true;
            start = Time.unscaledTime + delay;
            if (m_Clip != null) Played.Add(m_Clip);
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            Played.Add(clip);
            oneShotEnd = System.Math.Max(oneShotEnd, Time.unscaledTime + clip.length);
        }

        public void Stop() { playing = false; oneShotEnd = 0; }
    }

    public static class Handheld
    {
        // host/tests: number of Vibrate calls since the last Engine.Reset
        public static int VibrateCount;
        public static void Vibrate() => VibrateCount++;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        // host/tests: the snapshot last transitioned to (null after Engine.Reset)
        public static AudioMixerSnapshot Active { get; internal set; }
        public void TransitionTo(float timeToReach) => Active = this;
    }

    public class AudioMixerGroup : Object { }
}
