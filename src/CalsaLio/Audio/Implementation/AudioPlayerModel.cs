/*
 * Plays sound effects and looping music through audio sources made on demand. Each effect reuses
 * the first pooled source that is not playing and adds a new source only when all are busy. The
 * pool therefore grows to the peak number of overlapping effects and never shrinks. Effect presets
 * come from a config asset that is loaded from Resources when the model is built.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Audio.API;
using CalsaLio.Utils;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Audio.Implementation
{
    [UsedImplicitly]
    public class AudioPlayerModel : IAudioPlayerModel
    {
        private AudioSource musicSource;
        private readonly List<AudioSource> sfxSources = new List<AudioSource>();
        private AudioSource sfxSource;
        private float lastTapUpSoundTime;

        private readonly SfxClipsConfig sfxClipsConfig;

        public AudioPlayerModel()
        {
            sfxClipsConfig = Resources.Load<SfxClipsConfig>("SfxClipsConfig");
        }

        /// <summary>
        /// Creates the music source the first time it is read and returns the same source
        /// afterwards.
        /// </summary>
        private AudioSource MusicSource
        {
            get
            {
                if (musicSource == null)
                {
                    musicSource = AudioSourceFactory.CreateMusicAudioSource();
                }
                return musicSource;
            }
        }

        private AudioSource PlaySfx(SfxData sfxData)
        {
            AudioSource source = GetSfxAudioSource();
            source.volume = sfxData.volume;
            source.clip = sfxData.clip;
            source.PlayDelayed(sfxData.delay);
            return source;
        }

        /// <summary>
        /// Plays the clip once on a pooled source, at the volume and pitch just reset by
        /// GetSfxAudioSource.
        /// </summary>
        AudioSource IAudioPlayerModel.PlaySfx(AudioClip clip)
        {
            AudioSource source = GetSfxAudioSource();
            source.PlayOneShot(clip);
            return source;
        }

        AudioSource IAudioPlayerModel.PlaySfx(SfxType sfxType)
        {
            // Indexing throws KeyNotFoundException when the config has no entry for this type.
            var sfxData = sfxClipsConfig.SfxDictionary[sfxType];
            return PlaySfx(sfxData);
        }

        AudioSource IAudioPlayerModel.PlayMusic(AudioClip clip)
        {
            MusicSource.loop = true;
            MusicSource.clip = clip;
            MusicSource.Play();
            return MusicSource;
        }

        private AudioSource GetSfxAudioSource()
        {
            AudioSource source = null;
            
            if (sfxSources.Count > 0)
            {
                // Takes the first idle source in list order, so the oldest sources are reused
                // first.
                source = sfxSources.FirstOrDefault(x => !x.isPlaying);
            }
            
            if (source == null)
            {
                source = AudioSourceFactory.CreateSfxAudioSource();
                sfxSources.Add(source);
            }
            
            // Clears pitch and volume left over from an earlier use before the caller applies its
            // own.
            source.pitch = source.volume = 1f;
            return source;
        }            
    }
}
