/*
 * ScriptableObject list of level layouts. GetLevel wraps indices past the end and sends negative
 * ones to the first layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planes.Levels
{
    [CreateAssetMenu]
    public class LevelsAsset : ScriptableObject
    {
        [SerializeField]
        private List<LevelEnvironmentData> levels = new List<LevelEnvironmentData>();

        public LevelEnvironmentData GetLevel(int idx)
        {
            if(idx < 0)
            {
                Debug.LogError("Level cannot be negative " + idx);
                // A negative index logs an error and falls back to layout 0.
                return GetLevel(0);
            }
            else if(idx >= levels.Count)
            {
                // Wraps one list length per call. Example: with 5 levels, idx 12 becomes 7, then
                // 2.
                return GetLevel(idx - levels.Count);
            }

            return levels[idx];
        }
    }
}
