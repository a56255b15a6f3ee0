/*
 * Payload-free signal raised when a loss gets no continue offer.
 */
using CalsaLio.Strange;

namespace CalsaLio.Core.Signals
{
    public class GameEndSignal : HSignal
    {
    }
}
