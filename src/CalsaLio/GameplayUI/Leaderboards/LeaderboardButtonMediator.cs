/*
 * Mediates the leaderboard button, hiding it while play is running and showing it when the game
 * ends, restarts or pauses. A click opens the leaderboard window.
 */
using CalsaLio.Core.Signals;
using CalsaLio.Leaderboards.Implementation.Views;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.GameplayUI.Leaderboards
{
    public class LeaderboardButtonMediator : HButtonMediator<LeaderboardButton>
    {
        [Inject] private GameRestartSignal gameRestartSignal;
        [Inject] private GameEndSignal gameEndSignal;
        [Inject] private GameStartSignal gameStartSignal;
        [Inject] private GamePauseSignal gamePauseSignal;
        [Inject] private GameResumeSignal gameResumeSignal;
        [Inject] private WindowFactory windowFactory;

        public override void OnRegister()
        {
            base.OnRegister();
            // Start and resume mean active play, so the button is hidden then.
            gameStartSignal.AddListener(Hide);
            gameResumeSignal.AddListener(Hide);
            gameEndSignal.AddListener(Show);
            gameRestartSignal.AddListener(Show);
            gamePauseSignal.AddListener(Show);
        }

        /// <summary>
        /// Each click creates and shows a new leaderboard window.
        /// </summary>
        protected override void OnClick() =>
            windowFactory.CreateWindow<LeaderboardWindow>().Show();


        public override void OnRemove()
        {
            base.OnRemove();
            // Mirrors every subscription from OnRegister.
            gameStartSignal.RemoveListener(Hide);
            gameResumeSignal.RemoveListener(Hide);
            gameEndSignal.RemoveListener(Show);
            gameRestartSignal.RemoveListener(Show);
            gamePauseSignal.RemoveListener(Show);
        }
    }
}
