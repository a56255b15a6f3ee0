/*
 * Stores the injected int as the current level in lifetime statistics, whose setter writes it to
 * PlayerPrefs.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
    public class UpdateCurrentLevelCommand : HCommand
    {
        [Inject] private int currentLevel { get; set; } = default;
        [Inject] private ILifetimeStatistics lifetimeStatistics = default;

        public override void Execute()
        {
            lifetimeStatistics.CurrentLevel = currentLevel;
        }
    }
}
