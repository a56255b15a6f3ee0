/*
 * Serializable float range set in the inspector; Randomize uses the float overload of
 * Random.Range, which can return either end.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planes.Utilities
{
    [Serializable]
    public class MinMax
    {
        [SerializeField] private float min;
        [SerializeField] private float max;

        public float Min => min;
        public float Max => max;

        public float Randomize()
        {
            return Random.Range(min, max);
        }
    }
}
