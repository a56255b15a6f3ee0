/*
 * Serialized float range with a random value between its ends.
 */
using System;

namespace CalsaLio.Utils.MinMaxRange
{
    [Serializable]
    public class MinMaxFloat
    {
        public float min;
        public float max;

        public MinMaxFloat(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public float GetRandomValue()
        {
            return UnityEngine.Random.Range(min, max);
        }
    }
}
