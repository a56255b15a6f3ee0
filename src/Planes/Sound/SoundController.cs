/*
 * Plays the next clip of the first SoundData entry with the requested type through
 * HApi.Gameplay.PlaySfx. A type with no entry, or an entry giving a null clip, plays nothing.
 */
using System.Collections.Generic;
using CalsaLio.API;
using Planes.Utilities;
using UnityEngine;

namespace Planes.Sound
{
    public class SoundController : PlanesSingleton<SoundController>
    {
        [SerializeField] private List<SoundData> sounds = new List<SoundData>();

        public void PlaySound(SoundType type)
        {
            SoundData data = sounds.Find(x => x.Type == type);
            AudioClip clip = data?.GetNextClip();
            if (clip != null)
            {
                HApi.Gameplay.PlaySfx(clip);
            }
        }
    }
}
