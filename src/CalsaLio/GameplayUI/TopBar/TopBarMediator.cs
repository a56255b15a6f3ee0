/*
 * Connects the top bar view to the visibility toggle signal only while the mediator is registered,
 * and removes the listener on removal.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.TopBar
{
    public class TopBarMediator : HMediator<TopBarView>
    {
        [Inject] private ToggleTopBarVisibilitySignal toggleVisibility;

        public override void OnRegister()
        {
            toggleVisibility.AddListener(View.SetVisible);
        }

        public override void OnRemove()
        {
            toggleVisibility.RemoveListener(View.SetVisible);
        }
    }
}
