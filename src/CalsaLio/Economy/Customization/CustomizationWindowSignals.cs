/*
 * Signals carrying the CustomizationID that EconomyModel dispatches when an item is unlocked,
 * activated or cannot be bought.
 */
using CalsaLio.API;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Customization
{
    public class OnCustomizationUnlockedSignal : HSignal<CustomizationID> { }
    
    public class OnCustomizationActivatedSignal : HSignal<CustomizationID> { }
    
    public class OnCustomizationUnlockFailedSignal : HSignal<CustomizationID>{ }
}
