/*
 * Payload-free signal, shared across contexts as a single instance.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameContinueSignal : HSignal
    {
    }
}
