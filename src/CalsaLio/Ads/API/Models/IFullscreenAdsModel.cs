/*
 * Contract for the game-facing fullscreen ads model: it shows or checks ads per placement, reports
 * completion through a signal, and forwards consent.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Signals;

namespace CalsaLio.Ads.API.Models
{
    public interface IFullscreenAdsModel
    {
        OnAdCompleteSignal OnAdComplete { get; }
        bool TryShowAd(AdPlacement placement);
        bool IsAdReady(AdPlacement placement);
        void SetConsent(bool consent);
        string GetProviderId();
        void ResetCallbacks();
    }
}
