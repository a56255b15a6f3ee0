using CalsaLio.Statistics.Implementation;

namespace CalsaLio.Statistics.API
{
    public interface ISessionStatistics
    {
        int GamesPlayed { get; set; }
        int DeathsAndLevelsCount { get; set; }
        int CurrentStage { get; set; }
        AdsDeathsAndLevelsStatistics AdsDeathsAndLevelsStatistics { get; }
        AdsTimeStatistics AdsTimeStatistics { get; }
    }
}
