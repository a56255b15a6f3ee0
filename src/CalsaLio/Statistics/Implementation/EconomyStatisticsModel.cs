/*
 * Tracks the total soft currency added and spent. Init takes the economy's current amount as a
 * baseline and subscribes to its change event. Each change is diffed against the last amount seen,
 * and the result goes into the persisted added or spent total.
 */
using CalsaLio.Economy;
using CalsaLio.Statistics.API;
using CalsaLio.Statistics.Structs;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;

namespace CalsaLio.Statistics.Implementation
{
    public class EconomyStatisticsModel : IEconomyStatistics
    {
        private const string KEY_BASE = "CalsaLio.Statistics.";
        [Inject] private IEconomyModel economy = default;

        #region PlayerPrefs

        /// <summary>
        /// Stored in PlayerPrefs under KEY_BASE plus a name; renaming a key stops the stored value
        /// from being read.
        /// </summary>
        private readonly IntPP retentionBonusesClaimed = new IntPP(KEY_BASE + "retentionBonusesClaimed");

        public int RetentionBonusesClaimed
        {
            get => retentionBonusesClaimed;
            set => retentionBonusesClaimed.Value = value;
        }

        private readonly CustomPP<SoftCurrencyBalance> softCurrencyBalance = new CustomPP<SoftCurrencyBalance>(KEY_BASE + "softCurrencyBalance");

        public SoftCurrencyBalance SoftCurrencyBalance
        {
            get => softCurrencyBalance;
            set => softCurrencyBalance.Value = value;
        }

        #endregion PlayerPrefs
        
        /// <summary>
        /// Not persisted, so every Init re-baselines from the economy, and changes made before Init
        /// are never counted.
        /// </summary>
        private int lastSoftCurrencyAmount;

        public void Init()
        {
            lastSoftCurrencyAmount = economy.SoftCurrency;

            economy.OnSoftCurrency.AddListener(OnSoftCurrencyChange);
        }

        private void OnSoftCurrencyChange(int amount)
        {
            // The balance is read, changed and assigned back through the property, so the setter
            // is what stores it.
            var newBalance = SoftCurrencyBalance;

            // Example: with a last amount of 100, a new amount of 130 adds 30 to added, and a new
            // amount of 80 adds 20 to spent. A difference of zero lands in spent and adds nothing.
            var difference = amount - lastSoftCurrencyAmount;

            if (difference > 0) newBalance.added += difference;
            else newBalance.spent += Mathf.Abs(difference);

            SoftCurrencyBalance = newBalance;

            lastSoftCurrencyAmount = amount;
        }
    }
}
