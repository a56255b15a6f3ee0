/*
 * Holds the times of the last interstitial and the last rewarded ad. LastAdTime is the larger of
 * the two, so 30.5 and 42 give 42.
 */
using UnityEngine;

namespace CalsaLio.Statistics.Implementation
{
    public class AdsTimeStatistics
    {
        public float LastInterstitialAdTime { get; set; }
        public float LastRewardedAdTime { get; set; }
        public float LastAdTime => Mathf.Max(LastRewardedAdTime, LastInterstitialAdTime);

        public override string ToString()
        {
            return $"LastInterstitialAdTime: {LastInterstitialAdTime}\nLastRewardedAdTime: {LastRewardedAdTime}";
        }
    }
}
