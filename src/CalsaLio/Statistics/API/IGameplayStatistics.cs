namespace CalsaLio.Statistics.API
{
    public interface IGameplayStatistics
    {
        int AddedGameplayCurrency { get; set; }
        float LastGameDuration { get; }
        float LastGameEndTime { set; }
        void Reset();
    }
}
