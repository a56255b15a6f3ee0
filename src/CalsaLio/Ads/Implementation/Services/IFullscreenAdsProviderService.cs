/*
 * Contract for one ad provider: it reports results and clicks through Unity events, exposes its
 * ID, takes consent, and shows ads per placement.
 */
using CalsaLio.Ads.API.Data;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Services
{
    public interface IFullscreenAdsProviderService
    {
        event UnityAction<AdResultData> OnAdComplete;
        event UnityAction<AdShowData> OnAdClick;
        string ProviderID { get; }
        void SetConsent(bool consent);
        bool IsAdReady(AdPlacement placement);
        bool TryShowAd(AdPlacement placement);
    }
}
