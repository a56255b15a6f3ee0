/*
 * Continue timer contract: it tries to start, stops, continues, skips or resets the timer, and
 * signals the start and each update.
 */
namespace CalsaLio.GameplayUI.Continue
{
    public interface IContinueTimerModel
    {
        OnContinueStartSignal OnStart { get; }
        OnContinueUpdateSignal OnUpdate { get; }
        bool IsOn { get; }
        void Init();
        bool TryStartTimer();
        void StopTimer();
        void Continue();
        void Skip();
        void Reset();
    }
}
