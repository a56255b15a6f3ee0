/*
 * Button for one customization item. It shows the icon, a price tag while the item is locked and
 * priced, an active-item marker, and a retention-bonus badge that replaces the description.
 * Initialize creates the item's ID and raises OnInitialization. The mediator handles that event
 * and fills the view.
 */
using CalsaLio.API;
using CalsaLio.Strange;
using CalsaLio.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationItemButton : HButton
    {
        [Header("Item description objects")]
        [SerializeField] private GameObject itemDescriptionParent = null;
        [SerializeField] private Image itemIcon = null;
        [SerializeField] private GameObject priceGroup = null;
        [SerializeField] private Text priceField = null;
        [SerializeField] private GameObject currentlyActiveSign = null;

        [Header("Retention bonus objects")]
        [SerializeField] private GameObject retentionBonusParent = null;


        public event UnityAction<CustomizationID> OnInitialization;

        public CustomizationID ID { get; private set; }
        
        int price = 0;
        /// <summary>
        /// Setting the price updates its text and whether the price tag shows.
        /// </summary>
        private int Price
        {
            get => price;
            set
            {
                price = value;
                priceField.text = price.ToString("0");
                RefreshPriceVisibility();
            }
        }

        bool isUnlocked = false;
        /// <summary>
        /// Any unlock-state change also clears the retention badge, because the badge never shows
        /// on unlocked items.
        /// </summary>
        public bool IsUnlocked
        {
            get => isUnlocked;
            set 
            { 
                isUnlocked = value;
                RefreshPriceVisibility();
                SetRetentionBonusStatus(false);
            }
        }

        public void Initialize(string categoryID, string itemID)
        {
            ID = new CustomizationID { categoryID = categoryID, itemID = itemID };
            // The mediator listens for this to load data for the new ID.
            OnInitialization.Dispatch(ID);
        }

        public void SetView(Sprite icon, int price, bool unlocked)
        {
            SetIcon(icon);
            Price = price;
            // IsUnlocked is set last and resets the badge. SetRetentionBonusStatus has to be
            // called after SetView, as the mediator does.
            IsUnlocked = unlocked;
        }

        private void RefreshPriceVisibility()
        {
            // A price of 0 or an unlocked item hides the tag.
            bool isVisible = Price > 0 && !IsUnlocked;
            priceGroup.SetActive(isVisible);
        }

        private void SetIcon(Sprite sprite)
        {
            itemIcon.sprite = sprite;
        }

        public void SetCurrentlyActive(bool isActive)
        {
            if (currentlyActiveSign != null)
            {
                currentlyActiveSign.SetActive(isActive);
            }
            else
            {
                Debug.LogErrorFormat("Can't show currentlyActiveSign for {0} - {1}. Sign is null.", ID.categoryID, ID.itemID);
            }
        }

        public void SetRetentionBonusStatus(bool isBonus)
        {
            // The badge and the description are shown in turn: one is visible when the other is
            // hidden.
            bool shouldShowBonus = isBonus && !IsUnlocked;
            retentionBonusParent.SetActive(shouldShowBonus);
            itemDescriptionParent.SetActive(!shouldShowBonus);
        }
    }
}
