/*
 * Serialized asset for the continue ad, created from the CalsaLio/Ads menu, with three timing
 * values and an on/off flag exposed read-only. The field initializers are only defaults for a new
 * asset; an asset's saved values replace them.
 */
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.Ads.API.Data
{
    [CreateAssetMenu(fileName = "ContinueAdConfig", menuName = "CalsaLio/Ads/ContinueAdConfig")]
    public class ContinueAdConfig : AbstractConfig
    {
        [SerializeField]
        private float buttonVisibleTime = 5f;
        [SerializeField]
        private float timeBeforeSkipButtonShow = 2f;
        [SerializeField]
        private float buttonMinGameplayTime = 15f;
        [SerializeField]
        private bool isAdEnabled = true;

        public float ButtonVisibleTime => buttonVisibleTime;

        public float TimeBeforeSkipButtonShow => timeBeforeSkipButtonShow;

        public float ButtonMinGameplayTime => buttonMinGameplayTime;

        public bool IsAdEnabled => isAdEnabled;
    }
}
