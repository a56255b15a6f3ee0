/*
 * Base for binding commands that adds the mediation binder to the injection binder.
 */
using strange.extensions.mediation.api;

namespace CalsaLio.Strange
{
    public class HBindCommand : HCommand
    {
        [Inject] protected IMediationBinder mediationBinder = default;
    }
}
