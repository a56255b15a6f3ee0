/*
 * Serialized pacing settings for interstitials, created from the CalsaLio/Ads menu. They hold one
 * parameter set for the first ad and another for later ads. Each set is a time threshold and a
 * deaths-and-levels threshold, read by the interstitial display code. Separate flags switch the
 * death and restart ads off.
 */
using System;
using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.Ads.Implementation.Configs
{
    [CreateAssetMenu(fileName = "InterstitialAdsConfig", menuName = "CalsaLio/Ads/InterstitialAdsConfig")]
    public class InterstitialAdsConfig : AbstractConfig
    {
        [SerializeField]
        private InterstitialShowParameters firstAdShowParameters;
        [SerializeField]
        private InterstitialShowParameters nextAdsShowParameters;
        [SerializeField]
        private bool allAdsResetCounter = true;
        [SerializeField]
        private bool isDeathAdEnabled = true;
        [SerializeField]
        private bool isRestartAdEnabled = true;
        
        public InterstitialShowParameters FirstAdShowParameters => firstAdShowParameters;
        public InterstitialShowParameters NextAdsShowParameters => nextAdsShowParameters;
        public bool AllAdsResetCounter => allAdsResetCounter;
        public bool IsDeathAdEnabled => isDeathAdEnabled;
        public bool IsRestartAdEnabled => isRestartAdEnabled;
    }
    
    /// <summary>
    /// Unity serializes this struct inline inside the config asset.
    /// </summary>
    [Serializable]
    public struct InterstitialShowParameters
    {
        [SerializeField]
        private float timeBeforeAdShown;
        /// <summary>
        /// The serialized field keeps this name even though the property says deaths-and-levels.
        /// Renaming it would drop the values already saved in existing assets.
        /// </summary>
        [SerializeField]
        private int deathsBeforeAdShown;
        
        public float TimeBeforeAdShown => timeBeforeAdShown;
        public int DeathsAndLevelsBeforeAdShown => deathsBeforeAdShown;
    }
}
