/*
 * Tracks the player's soft currency and customization unlocks, keeps both in HPlayerPrefs, and
 * announces changes through injected signals. Init must run first: it loads both configs, restores
 * the unlock save from JSON, then unlocks and activates each category's default item when that
 * category has no active item. Activating a locked item goes through TryBuyItem, which spends
 * currency and unlocks it; every change to unlocks or active items rewrites the whole save.
 */
using JetBrains.Annotations;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;
using System.Linq;

namespace CalsaLio.Economy
{
	[UsedImplicitly]
	public class EconomyModel : IEconomyModel
	{
		private const string SOFT_CURRENCY_KEY = "CalsaLio.Game.SoftCurrency";
		private const string CUSTOMIZATION_ITEMS_SAVE_KEY = "CalsaLio.Game.CustomizationItems";
		
		[Inject] private IConfigService config;
		[Inject] public OnSoftCurrencySignal OnSoftCurrency { get; private set; }
		[Inject] public OnCustomizationUnlockedSignal OnCustomizationUnlocked { get; private set; }
		[Inject] public OnCustomizationActivatedSignal OnCustomizationActivated { get; private set; }
		[Inject] public OnCustomizationUnlockFailedSignal OnCustomizationUnlockFailed { get; private set; }

		private EconomyConfig economyConfig;
		private EconomyAssetsConfig economyAssetsConfig;

		public void Init()
		{
			Debug.Log("[Economy] Initializing...");
			
			economyConfig = config.GetConfig<EconomyConfig>();
			economyAssetsConfig = config.GetConfig<EconomyAssetsConfig>();
			
			InitializeSave();
			TryInitializeDefaultItems();
		}

		/// <summary>
		/// Reads from prefs on every access; each set writes the value and dispatches it, even when
		/// the value has not changed.
		/// </summary>
		public int SoftCurrency
		{
			get => HPlayerPrefs.GetInt(SOFT_CURRENCY_KEY);
			set
			{
				HPlayerPrefs.SetInt(SOFT_CURRENCY_KEY, value);
				OnSoftCurrency.Dispatch(value);
			}
		}

		public Sprite SoftCurrencyIcon
		{
			get
			{
				if (economyAssetsConfig == null)
				{
					return null;
				}
				
				// Falls back to the high-res icon when the normal one is missing;
				// SoftCurrencyHighResIcon does the reverse.
				return economyAssetsConfig.softCurrencyIcon != null
					? economyAssetsConfig.softCurrencyIcon
					: economyAssetsConfig.softCurrencyHighResIcon;
			}
		}
		
		public Sprite SoftCurrencyHighResIcon
		{
			get
			{
				if (economyAssetsConfig == null)
				{
					return null;
				}
				
				return economyAssetsConfig.softCurrencyHighResIcon != null
					? economyAssetsConfig.softCurrencyHighResIcon
					: economyAssetsConfig.softCurrencyIcon;
			}
		}

		private CustomizationItemsSave CustomizationSave { get; set; }

		/// <summary>
		/// Loads the unlock and active-item state written by SaveCustomizationItems, or starts
		/// empty when nothing has been saved.
		/// </summary>
		private void InitializeSave()
		{
			if (HPlayerPrefs.HasKey(CUSTOMIZATION_ITEMS_SAVE_KEY))
			{
				string itemsSaveJson = HPlayerPrefs.GetString(CUSTOMIZATION_ITEMS_SAVE_KEY, string.Empty);
				CustomizationSave = JsonUtility.FromJson<CustomizationItemsSave>(itemsSaveJson);
			}
			else
			{
				CustomizationSave = new CustomizationItemsSave();
			}
		}
		
		/// <summary>
		/// Must run after InitializeSave, because the active-item check reads CustomizationSave.
		/// The item is unlocked first, so the activation that follows finds it unlocked and never
		/// charges its price.
		/// </summary>
		private void TryInitializeDefaultItems()
		{
			if (economyConfig == null)
			{
				return;
			}

			foreach (CustomizationCategoryData categoryData in economyConfig.itemCategories)
			{
				string activeCustomizationItemID = GetActiveCustomizationItemID(categoryData.id);

				// An out-of-range defaultItemIndex, for example 3 in a category of three items,
				// skips that category.
				if (string.IsNullOrEmpty(activeCustomizationItemID)
				    && categoryData.defaultItemIndex >= 0
				    && categoryData.defaultItemIndex < categoryData.items.Count)
				{
					CustomizationItemData itemData = categoryData.items[categoryData.defaultItemIndex];
					var identifier = new CustomizationID()
					{
						categoryID = categoryData.id,
						itemID = itemData.id
					};

					UnlockCustomizationItem(identifier);
					SetActiveCustomizationItem(identifier);
				}
			}
		}

		public bool HasCustomizationItems()
		{
			return economyConfig != null && economyConfig.itemCategories.Any(q => q.items.Count > 0);
		}

		public void SetActiveCustomizationItem(CustomizationID id)
		{
			// Nothing happens when the item is locked and cannot be bought; in that case
			// TryBuyItem has already dispatched the failure signal or found no config or item
			// data.
			if (IsCustomizationItemUnlocked(id) || TryBuyItem(id))
			{
				CustomizationSave.SetActiveItem(id);
				SaveCustomizationItems();
                    
				OnCustomizationActivated.Dispatch(id);
			}
		}

		public CustomizationItemData GetCustomizationItem(CustomizationID id)
		{
			return economyConfig == null ? null : economyConfig.GetItemData(id);
		}

		public Sprite GetCustomizationIcon(CustomizationID id)
		{
			if (economyAssetsConfig == null)
			{
				return null;
			}
			
			var itemAssets = economyAssetsConfig.itemsIcons.FirstOrDefault(q => q.id.Equals(id));
			return itemAssets != null ? itemAssets.icon : null;
		}

		public string GetActiveCustomizationItemID(string category)
		{
			CustomizationID itemId = CustomizationSave.GetActiveItem(category);
			// Returns an empty string when the category has no active item, and
			// TryInitializeDefaultItems treats that as unset.
			return itemId != null ? itemId.itemID : string.Empty;
		}

		private bool TryBuyItem(CustomizationID id)
		{
			if (economyConfig == null)
			{
				return false;
			}

			CustomizationItemData itemData = economyConfig.GetItemData(id);
			if (itemData == null)
			{
				return false;
			}

			int itemPrice = itemData.price;
			// Free items unlock at any balance. With price 50 and balance 80, the item unlocks and
			// the balance drops to 30, and the unlocked signal goes out before the currency
			// signal. With balance 40, only the failure signal goes out.
			if (itemPrice == 0 || SoftCurrency >= itemPrice)
			{
				UnlockCustomizationItem(id);
				SoftCurrency -= itemPrice;
				return true;
			}
			
			OnCustomizationUnlockFailed.Dispatch(id);
			return false;
		}

		public void UnlockCustomizationItem(CustomizationID id)
		{
			// Repeat calls for an item that is already unlocked do nothing, so the save is written
			// and the signal dispatched once per item.
			if (!CustomizationSave.HasItemUnlocked(id))
			{
				CustomizationSave.SetItemUnlocked(id);	
				SaveCustomizationItems();
				OnCustomizationUnlocked.Dispatch(id);
			}
		}
        
		public bool IsCustomizationItemUnlocked(CustomizationID id)
		{
			return CustomizationSave.HasItemUnlocked(id);
		}

		private void SaveCustomizationItems()
		{
			string json = JsonUtility.ToJson(CustomizationSave);
			HPlayerPrefs.SetString(CUSTOMIZATION_ITEMS_SAVE_KEY, json);
		}
	}
}
