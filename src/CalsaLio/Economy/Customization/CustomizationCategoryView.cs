/*
 * View that holds the button prefab used for customization items.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationCategoryView : View
    {
        public CustomizationItemButton itemButtonPrefab;
    }
}
