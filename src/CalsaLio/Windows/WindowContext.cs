/*
 * Context of the windows (its view sits in the Core scene). It shares the window factory and the
 * window model with every context, and binds the mediators of the views that live in windows:
 * settings, quit, avatars, customization, currency bonus, the loader overlay and the leaderboard.
 * It is not started by its view but by StartWindowContextCommand, once the core context is bound.
 */
using CalsaLio.AsyncLoader.Commands;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.Leaderboards.ContextBinding;
using CalsaLio.Profile.Avatars;
using CalsaLio.Quit;
using CalsaLio.Settings;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;
using UnityEngine;

namespace CalsaLio.Windows
{
    public class WindowContext : HContext
    {
        private readonly WindowContextView windowContextView;

        public WindowContext(MonoBehaviour view) : base(view)
        {
            windowContextView = (WindowContextView)view;
        }

        protected override void mapBindings()
        {
            Debug.Log("[WindowContext] mapBindings()");

            injectionBinder.Bind<IWindowModel>().To<WindowModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<WindowFactory>().ToValue(new WindowFactory(windowContextView, injectionBinder)).CrossContext();

            commandBinder.Bind<HMapContextBindingsSignal>()
                .To<BindSettingsWindowCommand>()
                .To<BindQuitWindowCommand>()
                .To<BindAvatarsWindowCommand>()
                .To<BindCustomizationWindowCommand>()
                .To<BindCurrencyBonusWindowCommand>()
                .To<BindAsyncLoaderCommand>()
                .To<BindLeaderboardWindowCommand>()
                .InSequence();
        }
    }
}
