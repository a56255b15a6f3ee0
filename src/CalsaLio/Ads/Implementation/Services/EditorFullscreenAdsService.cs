/*
 * Editor ad provider with ID "editor": it reports every placement as ready and every show as
 * accepted, and it declares its completion and click events but raises neither.
 */
using CalsaLio.Ads.API.Data;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Services
{
    public class EditorFullscreenAdsService : IFullscreenAdsProviderService
    {
        public event UnityAction<AdResultData> OnAdComplete;
        public event UnityAction<AdShowData> OnAdClick;
        public string ProviderID => EDITOR_PROVIDER_ID;
        public const string EDITOR_PROVIDER_ID = "editor";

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
