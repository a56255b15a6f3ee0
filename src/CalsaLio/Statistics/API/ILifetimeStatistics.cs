namespace CalsaLio.Statistics.API
{
    public interface ILifetimeStatistics
    {
        int GamesPlayed { get; set; }
        int SessionsCount { get; set; }
        int AdsDisplayedCount { get; set; }
        int CurrentLevel { get; set; }
    }
}
