/*
 * Context view whose generic base is given CoreContext as its context type.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core
{
    public class CoreContextView : HContextView<CoreContext>
    {
    }
}
