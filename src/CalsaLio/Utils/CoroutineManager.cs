/*
 * Runs coroutines for code that has no MonoBehaviour of its own (models, static managers). They all
 * run on one hidden object that survives scene loads; it is created on first use and created again
 * if it has been destroyed. The same object forwards application focus changes to PauseManager.
 */
using System.Collections;
using UnityEngine;

namespace CalsaLio.Utils
{
    public static class CoroutineManager
    {
        private static Runner runner;

        internal static Runner Instance
        {
            get
            {
                if (runner == null)
                {
                    var obj = new GameObject("CoroutineManager");
                    Object.DontDestroyOnLoad(obj);
                    runner = obj.AddComponent<Runner>();
                }

                return runner;
            }
        }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return Instance.StartCoroutine(routine);
        }

        public static void StopCoroutine(Coroutine coroutine)
        {
            // A destroyed runner has already dropped its coroutines.
            if (runner != null && coroutine != null)
            {
                runner.StopCoroutine(coroutine);
            }
        }

        public static void StopAllCoroutines()
        {
            if (runner != null)
            {
                runner.StopAllCoroutines();
            }
        }

        internal class Runner : MonoBehaviour
        {
            private void OnApplicationFocus(bool hasFocus)
            {
                PauseManager.RaiseFocus(hasFocus);
            }
        }
    }
}
