/*
 * Payload-free signal, bound as a cross-context singleton with no commands.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GamePauseSignal : HSignal
    {
        
    }
}
