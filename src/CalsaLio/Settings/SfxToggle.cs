/*
 * A separate HToggle subtype, so SfxToggleMediator can target it; it adds no members.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings
{
    public class SfxToggle : HToggle
    {
    }
}
