/*
 * Mediator base that looks up its view of type T on the same GameObject on first access, then
 * caches it.
 */
using strange.extensions.mediation.impl;

namespace CalsaLio.Strange
{
    public class HMediator<T> : Mediator
    {
        private T view;
        protected T View
        {
            get
            {
                if (view == null)
                {
                    view = GetComponent<T>();
                }

                return view;
            }
        }
    }
}
