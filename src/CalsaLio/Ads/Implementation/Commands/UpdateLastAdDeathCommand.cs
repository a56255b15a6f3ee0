/*
 * Records the session's deaths-and-levels count at the moment an ad completes. Interstitial and
 * rewarded placements each update their own field. A placement of neither kind is left unrecorded.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;
using CalsaLio.Statistics.API;

namespace CalsaLio.Ads.Implementation.Commands
{
	public class UpdateLastAdDeathCommand : HCommand
	{
		[Inject]
		private AdResultData adResult;

		[Inject]
		private ISessionStatistics sessionStatistics;

		public override void Execute()
		{
			if (IsRewardedExtension.IsInterstitial(adResult.placement))
			{
				sessionStatistics.AdsDeathsAndLevelsStatistics.LastInterstitialCount = sessionStatistics.DeathsAndLevelsCount;
			}

			if (IsRewardedExtension.IsRewarded(adResult.placement))
			{
				sessionStatistics.AdsDeathsAndLevelsStatistics.LastRewardedCount = sessionStatistics.DeathsAndLevelsCount;
			}
		}
	}
}
