/*
 * Mock ad provider with ID "mockFullscreen" that is always ready and always accepts a show; its
 * event accessors are empty, so any subscription is dropped and no event ever fires.
 */
using CalsaLio.Ads.API.Data;
using JetBrains.Annotations;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Services
{
    [UsedImplicitly]
    public class MockFullscreenAdsService : IFullscreenAdsProviderService
    {
        /// <summary>
        /// Empty add and remove bodies discard handlers instead of storing them.
        /// </summary>
        public event UnityAction<AdResultData> OnAdComplete { add { } remove { } }

        public event UnityAction<AdShowData> OnAdClick { add { } remove { } }

        public string ProviderID => PROVIDER_ID;

        public const string PROVIDER_ID = "mockFullscreen";

        public void SetConsent(bool consent)
        {
        }

        public bool IsAdReady(AdPlacement placement)
        {
            return true;
        }

        public bool TryShowAd(AdPlacement placement)
        {
            return true;
        }
    }
}
