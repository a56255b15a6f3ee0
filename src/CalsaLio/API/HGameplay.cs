/*
 * Game-facing gameplay API that turns calls into signals and model writes, and turns pause, resume
 * and continue signals into its own C# events. The constructor resolves every model and signal
 * once from the instance provider. The three incoming signals stay subscribed until the explicit
 * Dispose that HApi.Init triggers on re-init. NewLevel routes through the interstitial gate, so a
 * new level starts only after an ad finishes or is skipped. Score, save, audio and stage calls go
 * straight to their models.
 */
using System;
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.Implementation.Models;
using CalsaLio.Audio.API;
using CalsaLio.Core.Models;
using CalsaLio.Core.Signals;
using CalsaLio.Save;
using CalsaLio.Score;
using CalsaLio.Statistics.API;
using CalsaLio.Utils.Extensions;
using JetBrains.Annotations;
using strange.framework.api;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace CalsaLio.API
{
    public class HGameplay : IDisposable
    {
        [PublicAPI]
        public event UnityAction<bool> OnGamePause;

        [PublicAPI]
        public event UnityAction OnGameContinue;

        private readonly IAudioPlayerModel audioPlayer;
        private readonly ICustomSaveModel customSaveModel;
        private readonly IScoreModel scoreModel;
        private readonly IGameEndModel gameEndModel;
        private readonly ISessionStatistics sessionStatistics;
        private readonly InterstitialsDisplayModel interstitialsDisplayModel;
        private readonly GameStartSignal gameStartSignal;
        private readonly UpdateBestScoreSignal updateBestScoreSignal;
        private readonly GameContinueSignal gameContinueSignal;
        private readonly GamePauseSignal gamePauseSignal;
        private readonly GameResumeSignal gameResumeSignal;
        private readonly NewLevelSignal newLevelSignal;
        private readonly EndLevelSignal endLevelSignal;
        private readonly CurrentLevelChangeSignal currentLevelChangeSignal;
        
        public HGameplay(IInstanceProvider instanceProvider)
        {
            audioPlayer = instanceProvider.GetInstance<IAudioPlayerModel>();
            customSaveModel = instanceProvider.GetInstance<ICustomSaveModel>();
            scoreModel = instanceProvider.GetInstance<IScoreModel>();
            gameEndModel = instanceProvider.GetInstance<IGameEndModel>();
            sessionStatistics = instanceProvider.GetInstance<ISessionStatistics>();
            interstitialsDisplayModel = instanceProvider.GetInstance<InterstitialsDisplayModel>();
            gameStartSignal = instanceProvider.GetInstance<GameStartSignal>();
            updateBestScoreSignal = instanceProvider.GetInstance<UpdateBestScoreSignal>();
            newLevelSignal = instanceProvider.GetInstance<NewLevelSignal>();
            endLevelSignal = instanceProvider.GetInstance<EndLevelSignal>();
            currentLevelChangeSignal = instanceProvider.GetInstance<CurrentLevelChangeSignal>();

            gameContinueSignal = instanceProvider.GetInstance<GameContinueSignal>();
            gameContinueSignal.AddListener(ContinueGame);

            gamePauseSignal = instanceProvider.GetInstance<GamePauseSignal>();
            gamePauseSignal.AddListener(PauseGame);

            gameResumeSignal = instanceProvider.GetInstance<GameResumeSignal>();
            gameResumeSignal.AddListener(ResumeGame);
        }

        /// <summary>
        /// Removes only the three listeners the constructor added; the other signals were never
        /// subscribed.
        /// </summary>
        void IDisposable.Dispose()
        {
            Debug.Log("[HGameplay] Dispose");

            if (gameContinueSignal != null)
                gameContinueSignal.RemoveListener(ContinueGame);

            if (gamePauseSignal != null)
                gamePauseSignal.RemoveListener(PauseGame);

            if (gameResumeSignal != null)
                gameResumeSignal.RemoveListener(ResumeGame);
        }

        [PublicAPI]
        public void StartGame()
        {
            gameStartSignal.Dispatch();
        }

        [PublicAPI]
        public void LoseGame(string reason = null)
        {
            gameEndModel.TryEndGame(reason);
        }

        /// <summary>
        /// Falls back to a fresh default T when no custom save model was resolved, so callers
        /// always get an object.
        /// </summary>
        [PublicAPI]
        public T GetCustomSave<T>() where T : new()
        {
            return customSaveModel == null ? new T() : customSaveModel.GetCustom<T>();
        }

        [PublicAPI]
        public void SetCustomSave<T>(T save)
        {
            if (customSaveModel != null)
                customSaveModel.SetCustom(save);
        }

        [PublicAPI]
        public void SetCurrentScore(int score)
        {
            scoreModel.CurrentScore = score;
        }

        [PublicAPI]
        public void UpdateBestScore()
        {
            updateBestScoreSignal.Dispatch();
        }

        /// <summary>
        /// Returns 0 when no custom save model was resolved; otherwise it reads the score model's
        /// best score.
        /// </summary>
        [PublicAPI]
        public int GetBestScore()
        {
            return customSaveModel == null ? 0 : scoreModel.BestScore;
        }

        [PublicAPI]
        public AudioSource PlaySfx(AudioClip clip)
        {
            return audioPlayer.PlaySfx(clip);
        }

        [PublicAPI]
        public AudioSource PlayMusic(AudioClip clip)
        {
            return audioPlayer.PlayMusic(clip);
        }

        /// <summary>
        /// Always sets letterObject to null and returns false; parent is not used.
        /// </summary>
        [PublicAPI]
        public bool TryGetLetter(out GameObject letterObject, Transform parent)
        {
            letterObject = null;
            return false;
        }

        [PublicAPI]
        public void CollectLetter(char letter)
        {
        }

        /// <summary>
        /// Pause and resume share OnGamePause: true for pause, false for resume. A throwing
        /// listener is logged instead of propagating.
        /// </summary>
        private void PauseGame()
        {
            try
            {
                OnGamePause.Dispatch(true);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        private void ResumeGame()
        {
            try
            {
                OnGamePause.Dispatch(false);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        private void ContinueGame()
        {
            try
            {
                OnGameContinue.Dispatch();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// startNewLevelAction runs either after the ad completes or immediately when the gate
        /// declines or the show fails.
        /// </summary>
        public void NewLevel(UnityAction startNewLevelAction)
        {
            interstitialsDisplayModel.TryShowAd(AdPlacement.Restart, () => StartNewLevel(startNewLevelAction));
        }

        private void StartNewLevel(UnityAction startNewLevelAction)
        {
            // The framework's new-level signal fires before the caller's own action.
            newLevelSignal.Dispatch();
            startNewLevelAction.Dispatch();
        }

        public void EndLevel()
        {
            endLevelSignal.Dispatch();
        }
        
        [PublicAPI]
        public void SetCurrentLevel(int level)
        {
            currentLevelChangeSignal.Dispatch(level);
        }
        
        /// <summary>
        /// Writes session statistics directly, without a signal.
        /// </summary>
        public void SetCurrentStage(int stage)
        {
            sessionStatistics.CurrentStage = stage;
        }
    }
}
