/*
 * Retention bonus contract: it gives the current bonus data and the seconds left to collect,
 * signals timer ticks and bonus changes, and refreshes, collects or checks items.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IRetentionBonusModel
    {
        RetentionBonusTimerUpdateSignal OnTimerUpdate { get; }
        RetentionBonusChangedSignal OnChangeBonus { get; }
        int SecondsToCollect { get; }
        IBonusData GetBonusData();
        void Init();
        void Refresh(bool keepProgress);
        void CollectItem();
        bool IsItemInBonus(CustomizationID id);
    }
}
