/*
 * Keeps a customization item button in sync with the economy and the bonuses model. It fills the
 * view when the button gets its ID and again on every economy config change. It reacts to unlock,
 * activation and failed-unlock signals that match this item or its category. Clicks become
 * activation requests unless the item is still a locked retention bonus.
 */
using CalsaLio.API;
using CalsaLio.Audio.API;
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Economy.Customization
{
	public class CustomizationItemMediator : HButtonMediator<CustomizationItemButton>
	{
		[Inject] private IEconomyModel economy;
		[Inject] private IBonusesModel bonusesModel;

		[Inject] private IConfigService configService;
		[Inject] private IAudioPlayerModel audioPlayer;

		public override void OnRegister()
		{
			base.OnRegister();
			View.OnInitialization += OnViewInitialization;

			economy.OnCustomizationUnlocked.AddListener(OnCustomizationItemUnlocked);
			economy.OnCustomizationActivated.AddListener(OnCustomizationItemActivated);
			economy.OnCustomizationUnlockFailed.AddListener(OnCustomizationItemUnlockFailed);
			EconomyConfig config = configService.GetConfig<EconomyConfig>();
			// Listening to config changes lets prices and icons refresh without recreating the
			// button. OnRemove detaches the handler again.
			config.OnChanged += OnConfigUpdate;
		}

		private void OnConfigUpdate(AbstractConfig config)
        {
			// Re-runs the full fill using the ID the view already holds.
			OnViewInitialization(View.ID);
        }

        private void OnViewInitialization(CustomizationID customizationId)
        {
            CustomizationItemData customizationData = economy.GetCustomizationItem(customizationId);
            Sprite sprite = economy.GetCustomizationIcon(customizationId);
            // SetView resets the retention badge, so bonus status is applied after it.
            View.SetView(sprite, customizationData.price, economy.IsCustomizationItemUnlocked(customizationId));

            string activeItemID = economy.GetActiveCustomizationItemID(customizationId.categoryID);
            View.SetCurrentlyActive(activeItemID == customizationId.itemID);

            bool isRetentionBonus = bonusesModel.IsItemInBonuses(customizationId);
            View.SetRetentionBonusStatus(isRetentionBonus);
        }

        private void OnCustomizationItemUnlocked(CustomizationID itemIdentifier)
        {
            bool isItemOnView = View.ID.Equals(itemIdentifier);

            if (isItemOnView)
            {
                // Assigning IsUnlocked also hides the price tag and the retention badge.
                View.IsUnlocked = true;
            }
        }

        private void OnCustomizationItemActivated(CustomizationID itemIdentifier)
        {
            // Only buttons in the same category react: the matching item gets the marker and the
            // rest of that category lose it.
            if (View.ID.categoryID == itemIdentifier.categoryID)
            {
                View.SetCurrentlyActive(View.ID.itemID == itemIdentifier.itemID);
            }
        }

        private void OnCustomizationItemUnlockFailed(CustomizationID itemIdentifier)
        {
            if (View.ID.Equals(itemIdentifier))
            {
                // Plays the locked sound only on the button whose item failed to unlock.
                audioPlayer.PlaySfx(SfxType.Locked);
            }
        }

        protected override void OnClick()
        {            
            // A locked item that is a retention bonus ignores clicks, since it is granted by the
            // bonus. Every other case is passed to the economy as an activation request.
            if (economy.IsCustomizationItemUnlocked(View.ID) 
                || !bonusesModel.IsItemInBonuses(View.ID))
            {
                economy.SetActiveCustomizationItem(View.ID);
            }
        }

		public override void OnRemove()
        {
            base.OnRemove();
            View.OnInitialization -= OnViewInitialization;

            economy.OnCustomizationUnlocked.RemoveListener(OnCustomizationItemUnlocked);
            economy.OnCustomizationActivated.RemoveListener(OnCustomizationItemActivated);
            economy.OnCustomizationUnlockFailed.RemoveListener(OnCustomizationItemUnlockFailed);
			
			// Fetches the config again to detach the handler added in OnRegister.
			EconomyConfig config = configService.GetConfig<EconomyConfig>();
			config.OnChanged -= OnConfigUpdate;
		}
    }
}
