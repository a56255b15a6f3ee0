/*
 * Stamps the completion time of an ad into the rewarded or interstitial slot.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;
using CalsaLio.Statistics.API;
using UnityEngine;

namespace CalsaLio.Ads.Implementation.Commands
{
	public class UpdateLastAdTimeCommand : HCommand
	{
		[Inject]
		private AdResultData adResultData;
		[Inject]
		private ISessionStatistics sessionStatistics;

		public override void Execute()
		{
			// Unscaled time keeps advancing while the game is paused or Time.timeScale is zero.
			var time = Time.unscaledTime;

			if (adResultData.placement.IsRewarded())
			{
				sessionStatistics.AdsTimeStatistics.LastRewardedAdTime = time;
			}

			if (adResultData.placement.IsInterstitial())
			{
				sessionStatistics.AdsTimeStatistics.LastInterstitialAdTime = time;
			}
		}
	}
}
