/*
 * Gameplay UI context that binds the colour and font views to their mediators and, on the
 * map-bindings signal, runs the commands binding each UI area in a fixed order.
 */
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.GameplayUI.BottomMenu;
using CalsaLio.GameplayUI.Leaderboards;
using CalsaLio.GameplayUI.RedirectLinks;
using CalsaLio.GameplayUI.Score;
using CalsaLio.GameplayUI.TopBar;
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.GameplayUI
{
    public class GameplayUIContext : HContext
    {
        public GameplayUIContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            Debug.Log("[GameplayUIContext] mapBindings()");
            mediationBinder.BindView<UIColor>().ToMediator<UIColorMediator>();
            mediationBinder.BindView<UIFont>().ToMediator<UIFontMediator>();
            
            // The bind commands run one after another in the listed order rather than all at once.
            commandBinder.Bind<HMapContextBindingsSignal>()
                .To<BindBottomBarCommand>()
                .To<BindRedirectLinksCommand>()
                .To<BindScoreViewsCommand>()
                .To<BindCurrencyViewsCommand>()
                .To<BindLeaderboardsButtonCommand>()
                .To<BindTopBarCommand>()
                .InSequence();
        }
    }
}
