/*
 * Counts every completed ad, whatever its placement or result, because it runs on each completion.
 */
using CalsaLio.Strange;
using CalsaLio.Statistics.API;

namespace CalsaLio.Ads.Implementation.Commands
{
	public class IncrementAdsDisplayedCountCommand : HCommand
	{
		[Inject]
		private ILifetimeStatistics lifetimeStatistics;

		public override void Execute()
		{
			lifetimeStatistics.AdsDisplayedCount++;
		}
	}
}
