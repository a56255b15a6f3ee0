/*
 * Declares a signal type with no payload that listeners subscribe to through injection.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class NewLevelSignal : HSignal { }
}
