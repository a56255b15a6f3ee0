/*
 * Asset listing the customization categories and their items; GetItemData resolves a
 * CustomizationID against it, and AddEmptyCategory appends a placeholder category.
 */
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.Economy.Customization;
using CalsaLio.Config;
using UnityEngine;
using System.Linq;

namespace CalsaLio.Economy
{
    [CreateAssetMenu(fileName = "EconomyConfig", menuName = "CalsaLio/Economy/EconomyConfig")]
    public class EconomyConfig : AbstractConfig
    {
        public bool shouldHideSoftCurrency;
        public List<CustomizationCategoryData> itemCategories = new List<CustomizationCategoryData>();

        /// <summary>
        /// Returns null when either the category or the item id is missing; with duplicate ids, the
        /// first match wins.
        /// </summary>
        public CustomizationItemData GetItemData(CustomizationID identifier)
        {
            CustomizationCategoryData categoryData =
                itemCategories.FirstOrDefault(q => q.id == identifier.categoryID);

            return categoryData?.items.FirstOrDefault(q => q.id == identifier.itemID);
        }

        /// <summary>
        /// With no items, defaultItemIndex 0 fails EconomyModel's 0 &lt; Count check, so no default
        /// item is unlocked for this category.
        /// </summary>
        public void AddEmptyCategory()
        {
            var emptyCategory = new CustomizationCategoryData()
            {
                defaultItemIndex = 0,
                id = "New Category",
                items = new List<CustomizationItemData>()
            };
            
            itemCategories.Add(emptyCategory);
        }
    }
}
