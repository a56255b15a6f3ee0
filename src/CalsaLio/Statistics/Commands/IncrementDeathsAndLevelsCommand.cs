/*
 * Adds one to the in-memory session count of deaths and levels each time it runs.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
    public class IncrementDeathsAndLevelsCommand : HCommand
    {
        [Inject] private ISessionStatistics sessionStatistics = default;

        public override void Execute()
        {
            sessionStatistics.DeathsAndLevelsCount++;
        }
    }
}
