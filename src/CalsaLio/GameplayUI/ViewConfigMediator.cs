/*
 * Applies the gameplay UI view config to the view, and again when the config changes.
 */
using CalsaLio.Config;
using CalsaLio.GameplayUI.Config;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI
{
    public abstract class ViewConfigMediator<T> : HMediator<T>
    {
        [Inject] private IConfigService configService;

        /// <summary>
        /// Kept so that OnRemove unsubscribes from the same config instance that OnRegister
        /// subscribed to.
        /// </summary>
        private GameplayUIViewConfig config;

        protected abstract void Apply(GameplayUIViewConfig viewConfig);

        public override void OnRegister()
        {
            config = configService.GetConfig<GameplayUIViewConfig>();
            if (config != null)
            {
                // When no config is found, the view is left untouched and nothing is subscribed.
                config.OnChanged += OnConfigChanged;
                Apply(config);
            }
        }

        private void OnConfigChanged(AbstractConfig changedConfig)
        {
            // Re-applies the stored config instead of using the argument passed with the event.
            Apply(config);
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
