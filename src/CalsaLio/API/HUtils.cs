/*
 * Utility facade for reading configs, checking and showing the custom reward ad, and reading the
 * lifetime games-played count. Showing the reward ad is delegated to a signal that carries the
 * caller's completion callback. Analytics sending accepts parameters but does nothing.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.API.Signals;
using CalsaLio.Utils.Extensions;
using JetBrains.Annotations;
using strange.framework.api;
using UnityEngine.Events;
using CalsaLio.Config;
using CalsaLio.Statistics.API;

namespace CalsaLio.API
{
    public class HUtils
    {
        private readonly IConfigService configService;
        private readonly IFullscreenAdsModel fullscreenAdsModel;
        private readonly ILifetimeStatistics lifetimeStatistics;
        private readonly ShowCustomAdSignal showCustomAdSignal;
        
        public HUtils(IInstanceProvider instanceProvider)
        {
            configService = instanceProvider.GetInstance<IConfigService>();
            fullscreenAdsModel = instanceProvider.GetInstance<IFullscreenAdsModel>();
            lifetimeStatistics = instanceProvider.GetInstance<ILifetimeStatistics>();
            showCustomAdSignal = instanceProvider.GetInstance<ShowCustomAdSignal>();
        }

        [PublicAPI]
        public T GetConfig<T>() where T : AbstractConfig
        {
            return configService.GetConfig<T>();
        }

        /// <summary>
        /// Asks the fullscreen ads model about the Custom placement only.
        /// </summary>
        [PublicAPI]
        public bool IsCustomRewardAdReady()
        {
            return fullscreenAdsModel.IsAdReady(AdPlacement.Custom);
        }

        /// <summary>
        /// Dispatches the signal with onComplete and does not check readiness first; callers can
        /// call IsCustomRewardAdReady beforehand.
        /// </summary>
        [PublicAPI]
        public void ShowCustomRewardAd(UnityAction<bool> onComplete)
        {
            showCustomAdSignal.Dispatch(onComplete);
        }

        /// <summary>
        /// Empty body: the name and parameters are discarded and no analytics event is built.
        /// </summary>
        [PublicAPI]
        public void SendAnalyticsEvent(string name, params AnalyticsParamData[] parameters)
        {
        }

        [PublicAPI]
        public int GetGamesPlayedCount()
        {
            return lifetimeStatistics.GamesPlayed;
        }
    }
}
