/*
 * Per-game statistics kept only in memory: a currency counter plus start and end times, in
 * unscaled seconds.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Statistics.Structs;
using CalsaLio.Utils;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Statistics.Implementation
{
    [UsedImplicitly]
    public class GameplayStatisticsModel : PropertiesStringHelper, IGameplayStatistics
    {
        private int addedGameplayCurrency;
        public int AddedGameplayCurrency { get => addedGameplayCurrency; set => addedGameplayCurrency = value; }

        /// <summary>
        /// Both times can only be set from outside; inside this class they are read by
        /// LastGameDuration.
        /// </summary>
        public float LastGameStartTime { private get; set; }
        public float LastGameEndTime { private get; set; }

        public void Reset()
        {
            addedGameplayCurrency = 0;
            
            LastGameStartTime = Time.unscaledTime;
            LastGameEndTime = 0f;
        }
        
        /// <summary>
        /// An end time of 0 means the game is still running, so the duration runs up to now. For
        /// example, start 10, end 0 and now 25 give 15, while end 40 gives 30.
        /// </summary>
        public float LastGameDuration { get { return LastGameEndTime > 0 ? LastGameEndTime - LastGameStartTime : Time.unscaledTime - LastGameStartTime; } }
    }
}
