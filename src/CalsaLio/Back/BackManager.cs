/*
 * Tracks enabled back handlers and, on the frame the Escape key (the Android back button) is
 * released, presses the first handler. One coroutine polls input each frame; it starts on the
 * first registration and loops forever.
 */
using System.Collections;
using System.Collections.Generic;
using CalsaLio.Audio;
using CalsaLio.Utils;
using UnityEngine;

namespace CalsaLio.Back
{
    public static class BackManager
    {
        private static readonly List<BackHandler> handlers = new List<BackHandler>();
        private static Coroutine coroutine;

        public static void RegisterHandler(BackHandler handler)
        {
            // Skips a handler that is already listed, so each handler appears once.
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
            TryStartUpdate();
        }

        public static void RemoveHandler(BackHandler handler)
        {
            handlers.Remove(handler);
        }

        private static void Refresh()
        {
            handlers.Sort(BackHandler.Compare);
        }
        
        private static void TryStartUpdate()
        {
            if (coroutine == null)
            {
                coroutine = CoroutineManager.StartCoroutine(Update());
            }
        }

        private static IEnumerator Update()
        {
            while (true)
            {
                CheckInput();
                yield return null;
            }
        }

        private static void CheckInput()
        {
            if (Input.GetKeyUp(KeyCode.Escape) && handlers.Count > 0)
            {
                // Sorting when the key is pressed, not when a handler registers, uses the canvas
                // orders in effect at that moment.
                Refresh();
                handlers[0].Back();
            }
        }
    }
}
