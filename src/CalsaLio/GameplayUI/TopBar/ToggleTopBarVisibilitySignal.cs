using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.TopBar
{
    /// <summary>true shows the top bar, false hides it.</summary>
    public class ToggleTopBarVisibilitySignal : HSignal<bool>
    {
    }
}
