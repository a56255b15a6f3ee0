/*
 * Chooses the next retention bonus, runs its countdown and grants it when claimed. Progress is
 * stored in PlayerPrefs.HPlayerPrefs as an absolute collect timestamp plus the bonus id and its
 * configured wait. Time left is recomputed from the clock on every read, and a coroutine turns it
 * into per-frame OnTimerUpdate ticks. Init must run after injection. It subscribes to config
 * changes and either starts a fresh countdown or resumes the stored one. CollectItem applies the
 * bonus's collecting strategy, then Refresh selects the following bonus and restarts the wait.
 */
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Utils;
using JetBrains.Annotations;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using PlayerPrefs = CalsaLio.Utils.PlayerPrefs;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    [UsedImplicitly]
    public class RetentionBonusModel : IRetentionBonusModel, IBonusItemModel
    {
        [Inject] private IConfigService config;
        [Inject] private IEconomyModel economy;

        [Inject] public RetentionBonusTimerUpdateSignal OnTimerUpdate { get; private set; }
        [Inject] public RetentionBonusCollectedSignal OnCollect { get; private set; }
        [Inject] public RetentionBonusChangedSignal OnChangeBonus { get; private set; }

        /// <summary>
        /// Storage keys for the cached bonus id, its configured wait and the absolute time at which
        /// it becomes collectable.
        /// </summary>
        private const string CACHED_BONUS_ID_KEY = "CalsaLio.Game.RetentionBonusId";
        private const string CACHED_BONUS_SECONDS_KEY = "CalsaLio.Game.RetentionBonusSecondsToCollect";
        private const string COLLECTING_TIMESTAMP_KEY = "CalsaLio.Game.RetentionBonusCollectingTime";
        
        public int SecondsToCollect 
        { 
            get
            {
                long collectTimestamp = PlayerPrefs.HPlayerPrefs.GetLong(COLLECTING_TIMESTAMP_KEY);
                // Remaining time is the stored collect timestamp minus the current one. It is
                // clamped so an expired timer reads 0 rather than negative.
                int deltaTime = (int)(collectTimestamp - DateTime.Now.ToTimestamp());

                return deltaTime < 0 ? 0 : deltaTime;
            }
            private set
            {
                // Stores an absolute deadline instead of a countdown, so time keeps passing while
                // the game is closed. Restarting the coroutine makes ticks reflect the new
                // deadline.
                var newTime = DateTime.Now.AddSeconds(value);
                PlayerPrefs.HPlayerPrefs.SetLong(COLLECTING_TIMESTAMP_KEY, newTime.ToTimestamp());
                StartTimer();
            } 
        }

        private static string CachedNextBonusId
        {
            get { return PlayerPrefs.HPlayerPrefs.GetString(CACHED_BONUS_ID_KEY); }
            set { PlayerPrefs.HPlayerPrefs.SetString(CACHED_BONUS_ID_KEY, value); }
        }

        private static int CachedCollectSeconds
        {
            get { return PlayerPrefs.HPlayerPrefs.GetInt(CACHED_BONUS_SECONDS_KEY); }
            set { PlayerPrefs.HPlayerPrefs.SetInt(CACHED_BONUS_SECONDS_KEY, value); }
        }

        private RetentionBonusConfig retentionBonusConfig;
        private Coroutine timerCoroutine;


        public void Init()
        {
            Debug.Log("[RetentionBonusModel] Initializing...");
            retentionBonusConfig = config.GetConfig<RetentionBonusConfig>();

            if (retentionBonusConfig != null)
            {
                retentionBonusConfig.OnChanged += OnChangeConfig;

                // Both the id and the timestamp must be stored to resume. If either is missing,
                // Refresh starts a full countdown for the current bonus.
                if (!HasNextBonusInitialized())
                {
                    Refresh();
                }
                else
                {
                    StartTimer();
                }
            }
        }

        /// <summary>
        /// When the config changes, the remaining wait is shifted by the change in configured wait.
        /// Time already waited is kept. With 100 s left, a cached wait of 300 and a new wait of
        /// 600, the result is 100 + 300 = 400 s left.
        /// </summary>
        private void OnChangeConfig(AbstractConfig newConfig)
        {
            var bonusData = GetBonusData();

            if (bonusData == null)
            {
                ResetNextBonus();
            }
            else if (bonusData.ID != CachedNextBonusId || bonusData.SecondsToClaim != CachedCollectSeconds)
            {
                CachedNextBonusId = bonusData.ID;
                SecondsToCollect += bonusData.SecondsToClaim - CachedCollectSeconds;
                CachedCollectSeconds = bonusData.SecondsToClaim;
            }

            // Always dispatched, including null, so views can hide or rebuild.
            OnChangeBonus.Dispatch(bonusData);
        }

        private static bool HasNextBonusInitialized()
        {
            return  PlayerPrefs.HPlayerPrefs.HasKey(CACHED_BONUS_ID_KEY) 
                && PlayerPrefs.HPlayerPrefs.HasKey(COLLECTING_TIMESTAMP_KEY);
        }

        /// <summary>
        /// After this the bonus counts as not initialized, so the next Init runs Refresh.
        /// </summary>
        private static void ResetNextBonus()
        {
            PlayerPrefs.HPlayerPrefs.DeleteKey(CACHED_BONUS_ID_KEY);
            PlayerPrefs.HPlayerPrefs.DeleteKey(COLLECTING_TIMESTAMP_KEY);
        }

        public void Refresh(bool keepProgress = false)
        {
            if (retentionBonusConfig == null)
                return;

            IBonusData bonusData = GetBonusData();

            if (bonusData == null)
            {
                ResetNextBonus();
            }
            else
            {
                CachedNextBonusId = bonusData.ID;
                // With keepProgress, elapsed time is carried into the new wait. For a cached wait
                // of 300 with 100 left, 200 s have passed; a new wait of 600 gives 600 - 200 = 400
                // s. Without it, the full wait starts over.
                SecondsToCollect = keepProgress 
                                 ? (bonusData.SecondsToClaim - (CachedCollectSeconds - SecondsToCollect))
                                 : bonusData.SecondsToClaim;
                CachedCollectSeconds = bonusData.SecondsToClaim;
            }

            OnChangeBonus.Dispatch(bonusData);
        }

        /// <summary>
        /// Item bonuses come first, in config order, taking the first one whose customization item
        /// is still locked. The soft-currency bonus is the fallback when it has a positive amount.
        /// Null means no bonus is available.
        /// </summary>
        public IBonusData GetBonusData()
        {
            IBonusData potentialBonusData = null;

            if (retentionBonusConfig == null)
                return null;

            if (economy.HasCustomizationItems())
            {
                potentialBonusData = retentionBonusConfig.itemsBonuses.FirstOrDefault(q => !economy.IsCustomizationItemUnlocked(q.customizationID));
            }

            if ((potentialBonusData == null) && (retentionBonusConfig.softCurrencyBonus.Amount > 0))
            {
                potentialBonusData = retentionBonusConfig.softCurrencyBonus;
            }

            return potentialBonusData;
        }

        private void StartTimer()
        {
            ResetTimer();
            // Stops the previous coroutine so only one timer dispatches ticks.
            timerCoroutine = CoroutineManager.StartCoroutine(CountTime());
        }

        private void ResetTimer()
        {
            if(timerCoroutine != null)
            {
                CoroutineManager.StopCoroutine(timerCoroutine);
            }
        }

        private IEnumerator CountTime()
        {
            // Uses realtimeSinceStartup, so the countdown is unaffected by Time.timeScale. Each
            // frame dispatches the rounded-up seconds: 2.3 s left is reported as 3.
            float timeLeft = SecondsToCollect;
            float lastCheckTime = Time.realtimeSinceStartup;

            while (timeLeft > 0)
            {
                OnTimerUpdate.Dispatch(Mathf.CeilToInt(timeLeft));
                yield return null;
                timeLeft -= Time.realtimeSinceStartup - lastCheckTime;
                lastCheckTime = Time.realtimeSinceStartup;
                
            }

            // The final 0 is what switches the button to ready and hides the timer view.
            OnTimerUpdate.Dispatch(0);
        }
        
        public void CollectItem()
        {
            // Requires both stored keys and a clamped remaining time of 0, so early or repeated
            // clicks do nothing.
            if (IsReadyToCollect())
            {
                IBonusData bonusData = GetBonusData();
                var strategy = bonusData.CollectingStrategy;
                CachedCollectSeconds = 0;
                strategy.Collect(bonusData, economy);

                OnCollect.Dispatch(bonusData);
                // Refresh without keepProgress picks the next bonus, now that this item is
                // unlocked, and starts its full wait.
                Refresh();
            }
        }

        private bool IsReadyToCollect()
        {
            return HasNextBonusInitialized() && SecondsToCollect <= 0;
        }

        public bool IsItemInBonus(API.CustomizationID id)
        {
            // Matches any configured item bonus, whether or not it is already unlocked.
            return retentionBonusConfig != null && retentionBonusConfig.itemsBonuses.Any(q => q.customizationID.Equals(id));
        }
    }
}
