/*
 * Applies the view config's default font.
 */
using CalsaLio.GameplayUI.Config;

namespace CalsaLio.GameplayUI
{
    public class UIFontMediator : ViewConfigMediator<UIFont>
    {
        protected override void Apply(GameplayUIViewConfig viewConfig)
        {
            View.SetFont(viewConfig.defaultFont);
        }
    }
}
