/*
 * Signals raised by the continue timer when the countdown starts, on each update with the current
 * progress, and on completion.
 */
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue
{
    public class OnContinueStartSignal : HSignal { }

    public class OnContinueUpdateSignal : HSignal<ContinueProgress> { }
    
    public class OnContinueCompleteSignal : HSignal { }
}
