/*
 * Pairs every TopBarView with a TopBarMediator when this binding command runs.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.TopBar
{
    public class BindTopBarCommand : HBindCommand
    {
        public override void Execute()
        {
            mediationBinder.BindView<TopBarView>().ToMediator<TopBarMediator>();
        }
    }
}
