/*
 * Describes one sound effect: its type key, its clip, a volume from 0 to 1 and a playback delay.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Audio.API
{
    [Serializable]
    public class SfxData
    {
        public SfxType type;
        [Range(0f, 1f)] public float volume = 1f;
        public AudioClip clip;
        public float delay;
    }
}
