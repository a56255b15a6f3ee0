/*
 * Applies the view config's colour for the view's colour type.
 */
using CalsaLio.GameplayUI.Config;

namespace CalsaLio.GameplayUI
{
    public class UIColorMediator : ViewConfigMediator<UIColor>
    {
        protected override void Apply(GameplayUIViewConfig viewConfig)
        {
            View.SetColor(viewConfig.GetColor(View.ColorType));
        }
    }
}
