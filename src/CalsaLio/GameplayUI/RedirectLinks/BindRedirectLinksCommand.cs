/*
 * Binds the redirect links view to its mediator.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.RedirectLinks
{
    public class BindRedirectLinksCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.BindView<RedirectLinksView>().ToMediator<RedirectLinksMediator>();
        }
    }
}
