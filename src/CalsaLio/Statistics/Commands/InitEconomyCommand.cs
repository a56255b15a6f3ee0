/*
 * Initialises the economy first and its statistics second, so the statistics read their starting
 * soft-currency amount from an already initialised economy.
 */
using CalsaLio.Economy;
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
    public class InitEconomyCommand : HCommand
    {
        [Inject] private IEconomyModel economy = default;
        [Inject] private IEconomyStatistics economyStatistics = default;

        public override void Execute()
        {
            economy.Init();
            economyStatistics.Init();
        }
    }
}
