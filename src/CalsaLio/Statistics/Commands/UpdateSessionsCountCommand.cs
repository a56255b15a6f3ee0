/*
 * Adds one to the persisted lifetime session count each time the command runs.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
    public class UpdateSessionsCountCommand : HCommand
    {
        [Inject] private ILifetimeStatistics lifetimeStatistics = default;

        public override void Execute()
        {
            lifetimeStatistics.SessionsCount++;
        }
    }
}
