/*
 * Dispatches the game resume signal when the resume button is clicked.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class ResumeButtonMediator : HButtonMediator<ResumeButton>
    {
        [Inject] private GameResumeSignal gameResume;

        protected override void OnClick() =>
            gameResume.Dispatch();
    }
}
