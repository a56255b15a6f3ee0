/*
 * Adds one game to both the persisted lifetime total and the session-only count, so the two
 * tallies move together.
 */
using CalsaLio.Statistics.API;
using CalsaLio.Strange;

namespace CalsaLio.Statistics.Commands
{
	public class UpdateGamesPlayedCommand : HCommand
	{
		[Inject] private ILifetimeStatistics lifetimeStatistics = default;
		[Inject] private ISessionStatistics sessionStatistics = default;

		public override void Execute()
		{
			lifetimeStatistics.GamesPlayed++;
            sessionStatistics.GamesPlayed++;
		}
	}
}
