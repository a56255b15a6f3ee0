/*
 * Holds four mixer snapshots, one for each on/off combination of sound effects and music, plus the
 * mixer groups that effects and music play through. Refresh picks the snapshot that matches both
 * flags and blends to it over the transition time.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace CalsaLio.Audio.Implementation
{
    [CreateAssetMenu(fileName = "AudioMixerConfig", menuName = "CalsaLio/Audio/AudioMixerConfig", order = 1)]
    public class AudioMixerConfig : ScriptableObject
    {
        [SerializeField] 
        private AudioMixerSnapshot both = null;
        
        [SerializeField] 
        private AudioMixerSnapshot sfx = null;
        
        [SerializeField] 
        private AudioMixerSnapshot music = null;
    
        [SerializeField] 
        private AudioMixerSnapshot none = null;
        
        [SerializeField] 
        private AudioMixerGroup sfxMixer = null;
        
        [SerializeField] 
        private AudioMixerGroup musicMixer = null;

        /// <summary>
        /// Seconds taken to blend from the current snapshot to the new one; 0.1 by default.
        /// </summary>
        [SerializeField] 
        private float transitionDuration = 0.1f;

        public AudioMixerGroup SfxMixer => sfxMixer;

        public AudioMixerGroup MusicMixer => musicMixer;

        public void Refresh(bool sfxEnabled, bool musicEnabled)
        {
            // Example: effects on and music off skips this branch and selects the sfx snapshot;
            // both off falls through to none.
            if (sfxEnabled && musicEnabled)
            {
                both.TransitionTo(transitionDuration);
            }
            else if (sfxEnabled)
            {
                sfx.TransitionTo(transitionDuration);
            }
            else if (musicEnabled)
            {
                music.TransitionTo(transitionDuration);
            }
            else
            {
                none.TransitionTo(transitionDuration);
            }
        }
    }
}
