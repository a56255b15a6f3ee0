/*
 * Gates every fullscreen ad behind one persisted on/off flag, then delegates to the wrapped model.
 * Init must run before any call that reaches the wrapped model. When ads are off, a show request
 * completes at once as Finished, and readiness always reports true. Callers therefore grant
 * rewards and move on exactly as if the ad had played.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.API.Signals;
using CalsaLio.Config;
using CalsaLio.Utils.Extensions;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Ads.Implementation.Models
{
	[UsedImplicitly]
	public class AdsEnabledModel : IAdsEnabledModel, IFullscreenAdsModel
	{
		[Inject]
	    public OnAdCompleteSignal OnAdComplete { get; private set; }
		
		[Inject]
		private IConfigService config;
			
		private IFullscreenAdsModel fullscreenAdsModel;
		
		private const string KEY_BASE = "CalsaLio.Ads.";

		/// <summary>
		/// Stored in PlayerPrefs through BoolPP under this key, so the choice survives restarts. It
		/// defaults to true.
		/// </summary>
		private readonly BoolPP areAdsEnabled = new BoolPP($"{KEY_BASE}isInterstitalAdsEnabled", true);

		public bool AreAdsEnabled
		{
			get => areAdsEnabled;
			private set => areAdsEnabled.Value = value;
		}
		
		/// <summary>
		/// Rewarded ads follow the same flag, so turning ads off disables both kinds.
		/// </summary>
		public bool AreRewardedAdsEnabled => AreAdsEnabled;
		
		public void Init(IFullscreenAdsModel fullscreenAdsModel)
		{
			this.fullscreenAdsModel = fullscreenAdsModel;
		}

		public void EnableAds(bool isEnabled)
		{
			AreAdsEnabled = isEnabled;
			Debug.Log($"[RemoveAdsModel] IsInterstitalAdsEnabled: {AreAdsEnabled}");
		}

		public bool IsAdEnabled(AdPlacement adPlacement)
		{
			// && binds tighter than ||, so each kind is checked against its own flag. A placement
			// of neither kind is never enabled.
			return adPlacement.IsInterstitial() && AreAdsEnabled || adPlacement.IsRewarded() && AreRewardedAdsEnabled;
		}
		
		public bool TryShowAd(AdPlacement adPlacement)
		{
			if (IsAdEnabled(adPlacement))
			{
				return fullscreenAdsModel.TryShowAd(adPlacement);
			}

			// A disabled or unclassified placement fakes a Finished completion and still returns
			// true.
			OnAdComplete.Dispatch(new AdResultData(adPlacement, AdResult.Finished, GetProviderId()));

			return true;
		}

		public bool IsAdReady(AdPlacement placement)
		{
			// This returns true so the UI treats a disabled ad as available.
			if (placement.IsInterstitial() && !AreAdsEnabled)
			{
				return true;
			}
			
			if (placement.IsRewarded() && !AreRewardedAdsEnabled)
			{
				return true;
			}

			return fullscreenAdsModel.IsAdReady(placement);
		}

		public void SetConsent(bool consent)
		{
			fullscreenAdsModel.SetConsent(consent);
		}

		public string GetProviderId()
		{
			return fullscreenAdsModel.GetProviderId();
		}

		public void ResetCallbacks()
		{
			fullscreenAdsModel.ResetCallbacks();
		}
	}
}
