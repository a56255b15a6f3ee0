/*
 * Applies the view config's colour for the view's colour type, and again when the config changes.
 */
using CalsaLio.Config;
using CalsaLio.GameplayUI.Config;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class UIColorMediator : HMediator<UIColor>
    {
        [Inject] private IConfigService configService;

        private GameplayUIViewConfig config;

        public override void OnRegister()
        {
            config = configService.GetConfig<GameplayUIViewConfig>();
            if (config != null)
            {
                config.OnChanged += OnConfigChanged;
                View.SetColor(config.GetColor(View.ColorType));
            }
        }

        private void OnConfigChanged(AbstractConfig changedConfig)
        {
            View.SetColor(config.GetColor(View.ColorType));
        }

        public override void OnRemove()
        {
            if (config != null)
            {
                config.OnChanged -= OnConfigChanged;
            }
        }
    }
}
