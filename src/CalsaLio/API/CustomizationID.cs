/*
 * Serializable pair of category and item IDs naming a customization item, compared by value
 * through its own Equals.
 */
using System;

namespace CalsaLio.API
{
    [Serializable]
    public class CustomizationID
    {
        public string categoryID;
        public string itemID;

        public CustomizationID()
        {
        }

        public CustomizationID(string categoryID, string itemID)
        {
            this.categoryID = categoryID;
            this.itemID = itemID;
        }

        /// <summary>
        /// An overload, not an override: == and hash collections still compare references. other
        /// must not be null.
        /// </summary>
        public bool Equals(CustomizationID other)
        {
            return categoryID == other.categoryID && itemID == other.itemID;
        }

        public override string ToString()
        {
            return $"Category: {categoryID}; Item: {itemID}";
        }
    }
}
