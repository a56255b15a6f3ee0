/*
 * Picks aircraft prefabs and indicator icons from categories filled in the inspector, each tied to
 * an economy category ID and a landing-strip type. Every lookup goes through GetActiveItem, which
 * asks HApi.Economy for the active item ID of that category and takes the category's first item
 * when no item has that ID.
 */
using System;
using System.Collections.Generic;
using CalsaLio.API;
using Planes.Game.Aircrafts;
using Planes.Game.Landing;
using Planes.Utilities;
using UnityEngine;

namespace Planes.Game.Customisation
{
    // Maps the items of each aircraft customization category to their aircraft prefab and icon;
    // the active item (HApi.Economy) of a category decides what spawns and what indicators show.
    public class CustomisationController : PlanesSingleton<CustomisationController>
    {
        [SerializeField] private List<AircraftCategory> categories = new List<AircraftCategory>();

        public Aircraft GetRandom()
        {
            // Picks any category at random, not by strip type, and returns its active item's
            // aircraft; an empty categories list makes list[0] throw inside GetRandom.
            return GetActiveItem(categories.GetRandom()).aircraft;
        }

        public Sprite GetCurrentBigSprite()
        {
            // Find gives null when no category has this strip type, and GetActiveItem then throws
            // on category.categoryId.
            return GetActiveItem(categories.Find(x => x.stripType == LandStripType.PlaneBig)).icon;
        }

        public Sprite GetCurrentSmallSprite()
        {
            return GetActiveItem(categories.Find(x => x.stripType == LandStripType.PlaneSmall)).icon;
        }

        private static AircraftItem GetActiveItem(AircraftCategory category)
        {
            string itemId = HApi.Economy.GetActiveCustomizationItemID(category.categoryId);
            // A category with no items throws here, because Find gives null and items[0] is out of
            // range.
            return category.items.Find(x => x.itemId == itemId) ?? category.items[0];
        }

        [Serializable]
        public class AircraftCategory
        {
            public string categoryId;
            public LandStripType stripType;
            public List<AircraftItem> items = new List<AircraftItem>();
        }

        [Serializable]
        public class AircraftItem
        {
            public string itemId;
            public Aircraft aircraft;
            public Sprite icon;
        }
    }
}
