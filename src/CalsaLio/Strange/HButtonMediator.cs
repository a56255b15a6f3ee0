/*
 * Base mediator for HButton views. It subscribes the abstract OnClick handler to the view's click
 * event on register and removes it on remove. Show and Hide call the view's versions with default
 * arguments.
 */
using strange.extensions.mediation.impl;

namespace CalsaLio.Strange
{
    public abstract class HButtonMediator<T> : HMediator<T> where T : HButton
    {
        public override void OnRegister()
        {
            View.OnClick += OnClick;
        }

        public override void OnRemove()
        {
            View.OnClick -= OnClick;
        }

        protected virtual void Show()
        {
            View.Show();
        }

        protected virtual void Hide()
        {
            View.Hide();
        }

        protected abstract void OnClick();
    }
}
