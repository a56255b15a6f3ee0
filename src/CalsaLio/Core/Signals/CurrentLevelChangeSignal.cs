/*
 * Declares a signal type that dispatches a single int value to its listeners.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class CurrentLevelChangeSignal : HSignal<int> { }
}
