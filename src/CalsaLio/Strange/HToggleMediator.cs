/*
 * Base mediator for toggles, like HButtonMediator for buttons: OnClick gets each change the player
 * makes; Setup shows a state without counting as a click.
 */
namespace CalsaLio.Strange
{
    public abstract class HToggleMediator<T> : HMediator<T> where T : HToggle
    {
        public override void OnRegister()
        {
            View.OnClick += OnClick;
        }

        public override void OnRemove()
        {
            View.OnClick -= OnClick;
        }

        protected void Setup(bool value)
        {
            View.SetIsOn(value);
        }

        protected abstract void OnClick(bool value);
    }
}
