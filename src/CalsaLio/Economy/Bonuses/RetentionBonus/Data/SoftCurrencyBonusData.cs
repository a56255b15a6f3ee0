/*
 * Retention bonus that grants a fixed amount of soft currency and is shown with the
 * high-resolution currency icon.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
    [System.Serializable]
    public class SoftCurrencyBonusData : AbstractBonusData
    {
        /// <summary>
        /// Every currency bonus shares this ID, whereas item bonuses derive theirs from the item.
        /// </summary>
        public static string CURRENCY_BONUS_ID = "cashID";

        [SerializeField]
        private int amount;

        public SoftCurrencyBonusData(int amount) => 
            this.amount = amount;

        public override string ID => CURRENCY_BONUS_ID;
        public override int Amount => amount;
        /// <summary>
        /// A new strategy object is created on every access.
        /// </summary>
        public override ICollectBonus CollectingStrategy => new CollectSoftCurrencyRetentionBonus();

        public override Sprite GetIcon(IEconomyModel economy) =>
            economy.SoftCurrencyHighResIcon;
    }
}
