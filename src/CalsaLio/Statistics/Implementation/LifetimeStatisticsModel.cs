/*
 * Player counters that survive restarts. Each property is backed by a PlayerPrefs wrapper: the
 * setter assigns the wrapper's Value, and the getter converts the wrapper implicitly to its
 * number. Every key is built from one shared prefix.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;

namespace CalsaLio.Statistics.Implementation
{
    [UsedImplicitly]
    public class LifetimeStatisticsModel : ILifetimeStatistics
    {
        /// <summary>
        /// Same prefix as EconomyStatisticsModel, so key names must stay distinct across both
        /// classes. Changing one leaves its saved value unread.
        /// </summary>
        private const string KEY_BASE = "CalsaLio.Statistics.";

        #region PlayerPrefs

        private readonly IntPP gamesPlayed = new IntPP(KEY_BASE + "gamesPlayed");

        public int GamesPlayed
        {
            get => gamesPlayed;
            set => gamesPlayed.Value = value;
        }

        private readonly IntPP sessionsCount = new IntPP(KEY_BASE + "sessionsCount");

        public int SessionsCount
        {
            get => sessionsCount;
            set => sessionsCount.Value = value;
        }
        
        /// <summary>
        /// The only unsigned counter here, stored through UIntPP rather than IntPP.
        /// </summary>
        private readonly UIntPP tapsCount = new UIntPP(KEY_BASE + "tapsCount");

        public uint TapsCount
        {
            get => tapsCount;
            set => tapsCount.Value = value;
        }

        private readonly IntPP adsDisplayedCount = new IntPP(KEY_BASE + "adsDisplayedCount");

        public int AdsDisplayedCount
        {
            get => adsDisplayedCount;
            set => adsDisplayedCount.Value = value;
        }

        private readonly IntPP currentLevel = new IntPP(KEY_BASE + "currentLevel");

        public int CurrentLevel
        {
            get => currentLevel;
            set => currentLevel.Value = value;
        }

        #endregion PlayerPrefs
    }
}
