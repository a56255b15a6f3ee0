/*
 * Holds one named analytics parameter and copies it into an event with the typed Parameter
 * overload matching the boxed value's runtime type.
 */
using UnityEngine;

namespace CalsaLio.API
{
    public struct AnalyticsParamData
    {
        private readonly string name;
        private readonly object value;
        
        public AnalyticsParamData(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public void TryAddToEvent(AnalyticsEvent eventData)
        {
            // Type tests run in order; long and uint are passed as float. Any other type,
            // including null, only logs an error naming the parameter and adds nothing.
            if (value is bool) eventData.Parameter(name, (bool) value);
            else if (value is int) eventData.Parameter(name, (int) value);
            else if (value is float) eventData.Parameter(name, (float) value);
            else if (value is double) eventData.Parameter(name, (double) value);
            else if (value is string) eventData.Parameter(name, (string) value);
            else if (value is long) eventData.Parameter(name, (float) (long) value);
            else if (value is uint) eventData.Parameter(name, (float) (uint) value);
            else Debug.LogErrorFormat("[Analytics] Wrong parameter type: {0}", name);
        }
    }
}
