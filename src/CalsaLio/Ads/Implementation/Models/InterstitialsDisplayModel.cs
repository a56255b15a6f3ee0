/*
 * Decides whether a fullscreen interstitial may be shown now, and runs a continuation in either
 * case. TryShowAd attaches the continuation to the ad model's completion event, then checks two
 * thresholds from the interstitial config: seconds since the last ad, and deaths or levels since
 * the last ad. If both pass and the ad model accepts the show, the continuation waits for the ad
 * to finish. Otherwise the handler is detached and the continuation runs at once. The first ad of
 * the lifetime uses separate thresholds, and a config flag decides whether any ad or only an
 * interstitial resets both counters.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.Implementation.Configs;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Statistics.API;
using CalsaLio.Utils.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Models
{
    [UsedImplicitly]
    public class InterstitialsDisplayModel
    {
        [Inject] protected IFullscreenAdsModel fullscreenAds;
        [Inject] protected IConfigService configService;
        [Inject] protected ISessionStatistics sessionStatistics;
        [Inject] protected ILifetimeStatistics lifetimeStatistics;
        
        #region Get Param
        /// <summary>
        /// Fetched from the config service on each use rather than cached.
        /// </summary>
        private InterstitialAdsConfig Config => configService.GetConfig<InterstitialAdsConfig>();

        #endregion

        /// <summary>
        /// Returns true only when the ad model accepted the show; the handler then stays attached
        /// so nextAction runs on completion. On false, nextAction has already run synchronously
        /// before returning.
        /// </summary>
        public bool TryShowAd(AdPlacement placement, UnityAction nextAction = null)
        {
            System.Action<AdResultData> onAdCompleteCallback = (x) => nextAction.Dispatch();
            // Attached before the show call, so a completion raised during TryShowAd still reaches
            // the handler.
            fullscreenAds.OnAdComplete.OnceListener += onAdCompleteCallback;

            if (ShouldShowAd())
            {
                if (fullscreenAds.TryShowAd(placement))
                    return true;
            }

            // Detached before the direct call, so a later ad completion does not run nextAction a
            // second time.
            fullscreenAds.OnAdComplete.OnceListener -= onAdCompleteCallback;
            nextAction.Dispatch();
            return false;
        }

        private bool ShouldShowAd()
        {
            var isFirstAd = lifetimeStatistics.AdsDisplayedCount == 0;

            // Lifetime ad count zero selects FirstAdShowParameters; any earlier ad selects
            // NextAdsShowParameters.
            var showConfig = isFirstAd ? Config.FirstAdShowParameters : Config.NextAdsShowParameters;

            return ShouldShowAd(showConfig);
        }

        private bool ShouldShowAd(InterstitialShowParameters showParameters)
        {
            float secondsFromLastAdViewed = GetSecondsFromLastAdViewed();
            Debug.Log(" isTimeConditionMet::    " + secondsFromLastAdViewed + "   " + showParameters.TimeBeforeAdShown);
            // Strictly greater, so with 30 seconds required, exactly 30 elapsed fails. Deaths use
            // >=: last ad at count 2 and now 5 gives 3, which meets a threshold of 3.
            var isTimeConditionMet = secondsFromLastAdViewed > showParameters.TimeBeforeAdShown;
            int deathsFromLastAdViewed = GetDeathsFromLastAdViewed();
            Debug.Log(" isDeathsConditionMet::    " + deathsFromLastAdViewed + "   " + showParameters.DeathsAndLevelsBeforeAdShown);
            var isDeathsConditionMet = deathsFromLastAdViewed >= showParameters.DeathsAndLevelsBeforeAdShown;
            return isTimeConditionMet && isDeathsConditionMet;
        }

        private float GetSecondsFromLastAdViewed()
        {
            var lastAdTime = Config.AllAdsResetCounter
                ? sessionStatistics.AdsTimeStatistics.LastAdTime
                : sessionStatistics.AdsTimeStatistics.LastInterstitialAdTime;
            // Unscaled time keeps pauses and time scaling out of the gap; for example, now 130 and
            // last ad 100 gives 30 seconds.
            var secondsFromLastAdViewed = Time.unscaledTime - lastAdTime;
            return secondsFromLastAdViewed;
        }

        private int GetDeathsFromLastAdViewed()
        {
            var lastAdDeathsCount = Config.AllAdsResetCounter
                ? sessionStatistics.AdsDeathsAndLevelsStatistics.LastAdDeathsAndLevelsCount
                : sessionStatistics.AdsDeathsAndLevelsStatistics.LastInterstitialCount;
            var deathsFromLastAdViewed = sessionStatistics.DeathsAndLevelsCount - lastAdDeathsCount;
            return deathsFromLastAdViewed;
        }
    }
}
