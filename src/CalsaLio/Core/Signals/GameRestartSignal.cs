/*
 * Payload-free signal that reloads gameplay and resets score, timer and deaths.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameRestartSignal : HSignal
    {
    }
}
