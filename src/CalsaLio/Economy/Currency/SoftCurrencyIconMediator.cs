/*
 * Fills the soft-currency icon from the economy model once the view registers, or hides it when
 * the economy config turns soft currency off.
 */
using UnityEngine;

using CalsaLio.Config;

using CalsaLio.Strange;

namespace CalsaLio.Economy.Currency
{
    public class SoftCurrencyIconMediator : HMediator<SoftCurrencyIcon>
    {
        [Inject] private IEconomyModel economy;
        [Inject] private IConfigService configService;

        public override void OnRegister()
        {
            EconomyConfig config = configService.GetConfig<EconomyConfig>();

            // When hidden, no sprite is assigned at all.
            if (config.shouldHideSoftCurrency)
            {
                View.Hide();
                return;
            }

            Sprite sprite = View.UseHighResolution
                ? economy.SoftCurrencyHighResIcon
                : economy.SoftCurrencyIcon;

            View.SetIcon(sprite);
        }
    }
}
