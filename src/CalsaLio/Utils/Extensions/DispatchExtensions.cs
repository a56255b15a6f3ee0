/*
 * Null-safe invocation of UnityAction delegates and events with no listeners.
 */
using UnityEngine.Events;

namespace CalsaLio.Utils.Extensions
{
    public static class DispatchExtensions
    {
        public static void Dispatch(this UnityAction action)
        {
            action?.Invoke();
        }

        public static void Dispatch<T>(this UnityAction<T> action, T arg)
        {
            action?.Invoke(arg);
        }

        public static void Dispatch<T, U>(this UnityAction<T, U> action, T arg0, U arg1)
        {
            action?.Invoke(arg0, arg1);
        }
    }
}
