/*
 * Applies the view config's default font, and again when the config changes.
 */
using CalsaLio.Config;
using CalsaLio.GameplayUI.Config;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public class UIFontMediator : HMediator<UIFont>
    {
        [Inject] private IConfigService configService;

        private GameplayUIViewConfig config;

        public override void OnRegister()
        {
            config = configService.GetConfig<GameplayUIViewConfig>();
            if (config != null)
            {
                config.OnChanged += OnConfigChanged;
                View.SetFont(config.defaultFont);
            }
        }

        private void OnConfigChanged(AbstractConfig changedConfig)
        {
            View.SetFont(config.defaultFont);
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
