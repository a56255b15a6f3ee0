/*
 * Serializable set of flags saying whether a display is visible in the start, gameplay, pause,
 * continue and result states. Two factories give the defaults, and read-only properties expose the
 * flags.
 */
using System;
using UnityEngine;

namespace CalsaLio.GameplayUI.Config
{
    [Serializable]
    public class VisibilityData
    {
        [SerializeField] private bool isVisibleStart;
        [SerializeField] private bool isVisibleGameplay;
        [SerializeField] private bool isVisiblePause;
        [SerializeField] private bool isVisibleContinue;
        [SerializeField] private bool isVisibleResult;

        /// <summary>
        /// The score defaults to visible in every state.
        /// </summary>
        public static VisibilityData CreateDefaultForScore() =>
            new VisibilityData
            {
                isVisibleStart = true,
                isVisibleGameplay = true,
                isVisibleContinue = true,
                isVisiblePause = true,
                isVisibleResult = true,
            };
        
        /// <summary>
        /// The best score differs from the score only in being hidden during gameplay.
        /// </summary>
        public static VisibilityData CreateDefaultForBestScore() =>
            new VisibilityData
            {
                isVisibleStart = true,
                isVisibleGameplay = false,
                isVisibleContinue = true,
                isVisiblePause = true,
                isVisibleResult = true,
            };

        public bool IsVisibleStart => isVisibleStart;
        public bool IsVisibleGameplay => isVisibleGameplay;
        public bool IsVisiblePause => isVisiblePause;
        public bool IsVisibleContinue => isVisibleContinue;
        public bool IsVisibleResult => isVisibleResult;
    }
}
