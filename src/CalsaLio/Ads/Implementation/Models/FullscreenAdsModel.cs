/*
 * Wraps a provider service and turns its completion and click callbacks into shared signals. The
 * constructor subscribes to the service; ResetCallbacks undoes that. A show request in the Windows
 * or Mac editor never reaches the provider and completes at once. Elsewhere, an accepted request
 * dispatches OnAdShow and routes SdkMgr's completion back to AdCompleted. Because the signals are
 * injected after construction, no callback may arrive before injection.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.API.Signals;
using CalsaLio.Ads.Implementation.Services;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Ads.Implementation.Models
{
    [UsedImplicitly]
    public class FullscreenAdsModel : IFullscreenAdsModel
    {
        private readonly IFullscreenAdsProviderService adsProviderService;

        [Inject]
        public OnAdShowSignal OnAdShow { get; private set; }
        [Inject]
        public OnAdCompleteSignal OnAdComplete { get; private set; }
        [Inject]
        public OnAdClickSignal OnAdClick { get; private set; }

        public FullscreenAdsModel(IFullscreenAdsProviderService adsProviderAdsService)
        {
            adsProviderService = adsProviderAdsService;
            adsProviderService.OnAdComplete += AdCompleted;
            adsProviderService.OnAdClick += AdClicked;
			// SdkMgr initialization runs before property injection.
			SdkMgr.Init();
        }

		private void AdCompleted(AdResultData adResultData)
		{
			Debug.LogFormat("[Ads] Ad complete: {0} from: {1}.", adResultData.placement, adResultData.provider);
			OnAdComplete.Dispatch(adResultData);
		}
			
		private void AdClicked(AdShowData adShowData)
		{
			Debug.LogFormat("[Ads] Ad clicked: {0} from: {1}.", adShowData.placement, adShowData.provider);
			OnAdClick.Dispatch(adShowData);
		}

		public void SetConsent(bool consent)
		{
			adsProviderService.SetConsent(consent);
		}

		public bool IsAdReady(AdPlacement placement)
		{
			return adsProviderService.IsAdReady(placement);
		}

		public bool TryShowAd(AdPlacement placement)
		{
			// In the editor, the Finished completion is dispatched synchronously and OnAdShow is
			// never sent.
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			{
				var result = new AdResultData(placement, AdResult.Finished, adsProviderService.ProviderID);
				AdCompleted(result);
				return true;
			}

			if (adsProviderService.TryShowAd(placement))
			{
				OnAdShow.Dispatch(new AdShowData(placement, adsProviderService.ProviderID));
				// SdkMgr completions reach the same handler as provider completions, so both
				// dispatch OnAdComplete.
				SdkMgr.instance.Bind(AdCompleted);
				SdkMgr.instance.BlackCatADShow(placement,adsProviderService.ProviderID);
				return true;
			}

			// A refused request dispatches nothing, so the caller must handle the false result
			// itself.
			return false;
		}

		public string GetProviderId()
		{
			return adsProviderService.ProviderID;
		}

		public void ResetCallbacks()
		{
			// Removing the handlers stops further provider callbacks from reaching the signals.
			adsProviderService.OnAdComplete -= AdCompleted;
            adsProviderService.OnAdClick -= AdClicked;
		}
	}
}
