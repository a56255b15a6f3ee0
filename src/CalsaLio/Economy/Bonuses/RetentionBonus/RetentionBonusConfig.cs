/*
 * Config asset holding the soft-currency fallback bonus and the ordered list of item bonuses. The
 * model picks the next bonus from it.
 */
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    [CreateAssetMenu(fileName = "RetentionBonusConfig", menuName = "CalsaLio/Economy/RetentionBonusConfig")]
    public class RetentionBonusConfig : AbstractConfig
    {
        public SoftCurrencyBonusData softCurrencyBonus;
        /// <summary>
        /// List order sets priority, because the model takes the first item here that is still
        /// locked.
        /// </summary>
        public List<ItemBonusData> itemsBonuses;
    }
}
