/*
 * Fills a customization window with one category view for each economy-config category and one
 * item button for each item, spreading the work over several frames. Construct reads category and
 * item ids from the config into a dictionary, then hands Build to CoroutineManager. Build adds
 * separators and category views, BuildCategory walks the items, and CreateItemButton checks the
 * view before it creates and initializes each button.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CalsaLio.Config;
using CalsaLio.Utils;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationWindowConstructor : IWindowConstructor<CustomizationWindow>
    {
        [Inject]
        private IConfigService configService;

        public void Construct(CustomizationWindow window)
        {
            Dictionary<string, List<string>> customizationIds = GetCustomizationIds();
            
            CoroutineManager.StartCoroutine(Build(window, customizationIds));
        }

        /// <summary>
        /// Maps each category id to its item ids in item order; ToDictionary throws
        /// ArgumentException if two categories share an id.
        /// </summary>
        private Dictionary<string, List<string>> GetCustomizationIds()
        {
            var economyConfig = configService.GetConfig<EconomyConfig>();
            List<CustomizationCategoryData> itemCategories = economyConfig.itemCategories;

            return itemCategories.ToDictionary(q => q.id, q => GetItemsIds(q.items));
        }

        private List<string> GetItemsIds(IEnumerable<CustomizationItemData> itemsData) => itemsData.Select(q => q.id).ToList();

        private IEnumerator Build(CustomizationWindow window, Dictionary<string, List<string>> customizationIds)
        {
            // Separators go only between categories: three categories give two breaking lines, and
            // none comes before the first.
            bool isFirstCategory = true;
            foreach (KeyValuePair<string, List<string>> categoryEntry in customizationIds)
            {
                if (isFirstCategory)
                {
                    isFirstCategory = false;
                    
                }
                else
                {
                    GameObject.Instantiate(window.breakingLinePrefab, window.listTransform);
                }
                
                // Waits a frame after each optional separator, so a long list is not instantiated
                // in a single frame.
                yield return null;

                CustomizationCategoryView categoryView = Object.Instantiate(window.itemsCategoryPrefab, window.listTransform);

                string categoryId = categoryEntry.Key;
                List<string> itemIds = categoryEntry.Value;

                // Yielding the nested enumerator lets this coroutine create the category's buttons
                // before the loop moves to the next category.
                yield return BuildCategory(categoryView, categoryId, itemIds);
            }
        }

        private IEnumerator BuildCategory(CustomizationCategoryView categoryView, string categoryId, IEnumerable<string> itemIds)
        {
            yield return null;

            foreach (string itemId in itemIds)
            {
                yield return CreateItemButton(categoryView, categoryId, itemId);
            }
        }

        private IEnumerator CreateItemButton(CustomizationCategoryView categoryView, string categoryId, string itemId)
        {
            // An invalid view skips the button with a logged error, and the enumerator ends
            // without yielding.
            if (IsDataItemToInstantiateValid(categoryView, categoryId, itemId))
            {
                CustomizationItemButton itemButton =
                    Object.Instantiate(categoryView.itemButtonPrefab, categoryView.transform);

                // Initialize runs one frame after instantiation, not in the same frame.
                yield return null;
                
                itemButton.Initialize(categoryId, itemId);
            }
        }

        private static bool IsDataItemToInstantiateValid
            (CustomizationCategoryView categoryView, string categoryId, string itemId)
        {
            // Uses Unity's null check, so destroyed objects also count as null; the message shows
            // which of the references failed.
            if (categoryView == null || categoryView.itemButtonPrefab == null || categoryView.transform == null)
            {
                string errorMessage =
                    $"Customisation cant create item: {categoryId} - {itemId}. One of elements is null\n";

                string categoryErrorMessage = categoryView == null
                    ? "categoryView is null"
                    : $"categoryView.itemButtonPrefab - {categoryView.itemButtonPrefab}, categoryView.transform - {categoryView.transform}";

                Debug.LogErrorFormat(errorMessage + categoryErrorMessage);
                return false;
            }
            
            return true;
        }
    }
}
