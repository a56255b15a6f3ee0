/*
 * A signal that carries no data, for the app start event.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class AppStartSignal : HSignal
    {
    }
}
