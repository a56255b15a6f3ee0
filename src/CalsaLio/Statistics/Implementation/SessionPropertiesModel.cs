/*
 * Statistics for the current session, held in plain auto-properties, so nothing here survives a
 * restart. The two ads objects are created once and exposed read-only, so callers change their
 * fields in place.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Utils;
using JetBrains.Annotations;

namespace CalsaLio.Statistics.Implementation
{
    [UsedImplicitly]
    public class SessionPropertiesModel : PropertiesStringHelper, ISessionStatistics
    {
        public int GamesPlayed { get; set; }
        public int DeathsAndLevelsCount { get; set; }
        
        public int CurrentStage { get; set; }

        private readonly AdsDeathsAndLevelsStatistics adsDeathsAndLevelsStatistics = new AdsDeathsAndLevelsStatistics();
        public AdsDeathsAndLevelsStatistics AdsDeathsAndLevelsStatistics => adsDeathsAndLevelsStatistics;

        private readonly AdsTimeStatistics adsTimeStatistics = new AdsTimeStatistics();
        public AdsTimeStatistics AdsTimeStatistics => adsTimeStatistics;
    }
}
