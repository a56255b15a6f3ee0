/*
 * Holds the clips for one sound type and hands out the next clip to play. Depending on the pool
 * type, it either cycles through the list in order or jumps to a random other entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planes.Sound
{
    [System.Serializable]
    public class SoundData : AudioData
    {
        [Header("SFX Clips")]

        [SerializeField] SoundType type;

        [SerializeField] PoolType poolType;

        [SerializeField] List<AudioClip> clips;

        /// <summary>
        /// Starting at -1 makes the first ordered call land on index 0.
        /// </summary>
        private int currentClipIndex = -1;

        public SoundType Type => type;

        public PoolType PoolType => poolType;

        public AudioClip GetNextClip()
        {
            switch (PoolType)
            {
                case PoolType.Ordered:
                    return GetNextOrderedClip();
                case PoolType.Random:
                default:
                    return GetNextRandomClip();
            }
        }

        private AudioClip GetNextRandomClip()
        {
            if (clips.Count <= 0)
                return null;

            // Random.Range with int arguments excludes its maximum, so the step is 1 to Count-1.
            // After wrapping, the index never repeats twice in a row when there are two or more
            // clips. Example: 3 clips at index 2, step 2, gives 4 % 3 = 1.
            currentClipIndex += Random.Range(1, clips.Count);
            currentClipIndex %= clips.Count;
            return clips[currentClipIndex];
        }

        private AudioClip GetNextOrderedClip()
        {
            if (clips.Count <= 0)
                return null;

            currentClipIndex++;
            currentClipIndex %= clips.Count;
            return clips[currentClipIndex];
        }
    }
}
