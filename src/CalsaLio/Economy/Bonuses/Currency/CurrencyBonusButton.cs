/*
 * Button that shows the currency bonus either as a number or as a double label. Each time it is
 * shown, it notifies listeners of the amount.
 */
using CalsaLio.Strange;
using CalsaLio.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CurrencyBonusButton : HButton
    {
        /// <summary>
        /// Shown in place of a number when the gameplay-earned amount is larger than the configured
        /// bonus.
        /// </summary>
        private const string DOUBLE_CURRENCY = "DOUBLE";

        [SerializeField] 
        private Text amountField;

        /// <summary>
        /// Amount is set in double mode too, so listeners get the real number even though the label
        /// shows text.
        /// </summary>
        public int Amount { get; private set; }
        public event UnityAction<int> OnCurrencyShow;
        
        private void PrepareView(int currencyAmount)
        {
            Amount = currencyAmount;
            gameObject.SetActive(true);
        }
        
        public void Show(int currencyAmount)
        {
            PrepareView(currencyAmount);
            // Format "0" prints the whole number without group separators; for example, 1500 is
            // shown as 1500.
            amountField.text = currencyAmount.ToString("0");
            OnCurrencyShow.Dispatch(Amount);
        }
        
        public void ShowWithDoubleBonus(int currencyAmount)
        {
            PrepareView(currencyAmount);
            amountField.text = DOUBLE_CURRENCY;
            OnCurrencyShow.Dispatch(Amount);
        }

        public void Hide() => 
            gameObject.SetActive(false);
    }
}
