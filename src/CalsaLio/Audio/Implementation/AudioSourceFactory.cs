/*
 * Creates music and sound-effect audio sources as children of one shared Audio object, each routed
 * to its mixer group. The parent object and the mixer config are created or loaded the first time
 * they are needed, then cached in static fields.
 */
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace CalsaLio.Audio.Implementation
{
    public static class AudioSourceFactory
    {
        private static Transform audioParent;
        private static AudioMixerConfig mixerConfig;

        private static Transform AudioParent
        {
            get
            {
                if (audioParent == null)
                {
                    GameObject obj = new GameObject("Audio");
                    // Puts the parent in the scene named Core instead of the active scene.
                    SceneManager.MoveGameObjectToScene(obj, SceneManager.GetSceneByName("Core"));
                    audioParent = obj.transform;
                }
                return audioParent;
            }
        }

        /// <summary>
        /// Unity's null check on the cached asset loads it from Resources when nothing is cached
        /// yet, or when the cached asset has been destroyed.
        /// </summary>
        private static AudioMixerConfig MixerConfig => mixerConfig
            ? mixerConfig
            : (mixerConfig = Resources.Load<AudioMixerConfig>("AudioMixerConfig"));

        public static AudioSource CreateMusicAudioSource()
        {
            return CreateAudioSourceObject("Music", MixerConfig.MusicMixer);
        }

        public static AudioSource CreateSfxAudioSource()
        {
            return CreateAudioSourceObject("SFX", MixerConfig.SfxMixer);
        }

        private static AudioSource CreateAudioSourceObject(string name, AudioMixerGroup mixerGroup)
        {
            GameObject obj = new GameObject(name);
            obj.transform.SetParent(AudioParent);
            AudioSource audioSource = obj.AddComponent<AudioSource>();
            audioSource.outputAudioMixerGroup = mixerGroup;
            return audioSource;
        }
    }
}
