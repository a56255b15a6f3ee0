/*
 * Application focus changes as an event, raised from the CoroutineManager's hidden object. Adding
 * a listener makes sure that object exists, so focus changes are reported from then on.
 */
using CalsaLio.Utils.Extensions;
using UnityEngine.Events;

namespace CalsaLio.Utils
{
    public static class PauseManager
    {
        private static UnityAction<bool> onFocus;

        public static event UnityAction<bool> OnFocus
        {
            add
            {
                _ = CoroutineManager.Instance;
                onFocus += value;
            }
            remove { onFocus -= value; }
        }

        internal static void RaiseFocus(bool hasFocus)
        {
            onFocus.Dispatch(hasFocus);
        }
    }
}
