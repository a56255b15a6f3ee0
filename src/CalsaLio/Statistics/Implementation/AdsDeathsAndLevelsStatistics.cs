/*
 * Holds two counter values, one for the last interstitial ad and one for the last rewarded ad.
 * LastAdDeathsAndLevelsCount is the larger of the two, for example 12 and 9 give 12.
 */
using UnityEngine;

namespace CalsaLio.Statistics.Implementation
{
    public class AdsDeathsAndLevelsStatistics
    {
        public int LastInterstitialCount { get; set; }
        public int LastRewardedCount { get; set; }
        public int LastAdDeathsAndLevelsCount => Mathf.Max(LastRewardedCount, LastInterstitialCount);

        public override string ToString()
        {
            return $"LastInterstitialAdDeathsCount: {LastInterstitialCount}\nLastRewardedAdDeathsCount: {LastRewardedCount}";
        }
    }
}
