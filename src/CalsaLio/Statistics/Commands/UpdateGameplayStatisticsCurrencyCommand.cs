/*
 * Adds exactly one to the current game's currency counter per run, whatever amount was gained;
 * Reset zeroes it.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
    public class UpdateGameplayStatisticsCurrencyCommand : HCommand
    {
        [Inject] private IGameplayStatistics gameplayStatistics = default;

        public override void Execute()
        {
            gameplayStatistics.AddedGameplayCurrency++;
        }
    }
}
