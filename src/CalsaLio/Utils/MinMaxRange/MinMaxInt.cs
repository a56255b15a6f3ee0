/*
 * Serialized integer range; a random value includes both ends.
 */
using System;

namespace CalsaLio.Utils.MinMaxRange
{
    [Serializable]
    public class MinMaxInt
    {
        public int min;
        public int max;

        public MinMaxInt(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        public int GetRandomValue()
        {
            return UnityEngine.Random.Range(min, max + 1);
        }
    }
}
