/*
 * Payload-free signal, shared across contexts, with no commands bound to it.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameResumeSignal : HSignal
    {
    }
}
