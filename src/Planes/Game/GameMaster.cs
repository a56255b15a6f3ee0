/*
 * Runs one level at a time. Start restores the saved level index and loads either the current
 * level or the tutorial. Begin spawns aircraft in a coroutine, or hands the spawner to the
 * tutorial. Each landing adds to the score until it equals the level's landing target. On a crash,
 * every airborne aircraft is frozen and the loss is passed to Core. The failure view appears only
 * when the injected GameEndSignal fires. Continue unfreezes aircraft and restarts spawning.
 * MoveToNextLevel loads directly, or lets the travel map run first when the environment changes.
 */
using CalsaLio.API;
using CalsaLio.Core;
using CalsaLio.Core.Signals;
using CalsaLio.Strange;
using Planes.CoreModules;
using Planes.Levels;
using Planes.Save;
using Planes.Utilities;
using Sirenix.OdinInspector;
using strange.framework.api;
using UnityEngine;
using static CalsaLio.API.HApi;

namespace Planes.Game
{
    public class GameMaster : MonoBehaviour
    {
        public UnityEngine.Events.UnityAction onLevelFinished;
        public UnityEngine.Events.UnityAction onLevelStarted;
        public UnityEngine.Events.UnityAction onLevelFailed;

        Aircrafts.AirTrafficControll airTrafficControll;
        /// <summary>
        /// Created on first access, so ATC is never null when read through this property.
        /// </summary>
        public Aircrafts.AirTrafficControll ATC => airTrafficControll ?? (airTrafficControll = new Aircrafts.AirTrafficControll());
        public LevelController LevelController { get; private set; }

        [SerializeField] private Aircrafts.PlanesSpawner spawner;
        [SerializeField] private UI.LevelFinishedView levelFinishedView;
        [SerializeField] private UI.LevelFailedView levelFailedView;

        private bool isGameplayPaused;

        public bool isGodMode;

        /// <summary>
        /// Counts aircraft spawned this level, which Spawn compares with the landing target.
        /// LoadNextLevel resets it and ContinueGame reduces it.
        /// </summary>
        private int aircraftSpawned = 0;

        /// <summary>
        /// Static, so the count outlives any one GameMaster. Each game over adds one and each
        /// finished level sets it back to zero.
        /// </summary>
        public static int GamesLostInRow = 0;

        private bool IsTutorialCompleted
        {
            get
            {
                return HApi.Gameplay.GetCustomSave<Save.PlanesSave>().IsTutorialCompleted;
            }
        }

        private void Awake()
        {
            CoreContext coreContext = HContext.GetContext<CoreContext>();
            IInstanceProvider hInstanceProvider = coreContext.injectionBinder;
            // Failure handling listens to this signal rather than being called from GameOver.
            // OnDestroy removes the listener.
            hInstanceProvider.GetInstance<GameEndSignal>().AddListener(OnLevelFailed);
            
            // Spawn reads this flag, so no aircraft spawn while the game is paused.
            DevUtils.GetOrAddComponent<PauseListener>(this.gameObject).AddPauseAction((x) => isGameplayPaused = x);
            Core.OnFirstGameStart += OnFirstUserExperience;
            LevelController = new LevelController();
        }

        private void OnFirstUserExperience()
        {
            if (Core.CustomConfig.IsMapEnabled)
            {
                Map.TravelMap.Instance.ShowFirstUserExperience();
            }
        }

        private void Start()
        {
            // Copies the saved level index into the framework before either level is loaded.
            Gameplay.SetCurrentLevel(Gameplay.GetCustomSave<Save.PlanesSave>().CurrentLevelIndex);

            if (IsTutorialCompleted)
            {
                LevelController.LoadCurrentLevel();
            }
            else
            {
                LevelController.LoadTutorialLevel();
            }

        }

        public void Begin()
        {
            onLevelStarted();
            levelFinishedView.Hide();
            levelFailedView.Hide();

            if (IsTutorialCompleted)
            {
                // Only the normal game runs Spawn. In the tutorial, the tutorial controls spawning
                // through the spawner.
                StartCoroutine(Spawn());
            }
            else
            {               
                Core.Tutorial.Begin(spawner);
            }
            
            Core.Score.UpdateScore();
        }

        public void MoveToNextLevel()
        {
            EnvironmentType currentEnvironment = LevelController.LvlData.EnvironmentType;
            EnvironmentType nextEnvironment = LevelController.NextLvlData.EnvironmentType;

            // Map travel happens only when the next level's environment differs and the map is
            // enabled. Otherwise both steps run at once.
            if (currentEnvironment != nextEnvironment && Core.CustomConfig.IsMapEnabled)
            {                
                Save.PlanesSave saveParams = Gameplay.GetCustomSave<Save.PlanesSave>();                
                // Travel receives the load and notify steps as callbacks instead of them being
                // called here. It returns the new pin index, which is saved back.
                saveParams.CurrentMapPinIndex = Map.TravelMap.Instance.Travel(saveParams.CurrentMapPinIndex, nextEnvironment, LoadNextLevel, NotifyFrameworkNextLevelIsReady);
                Gameplay.SetCustomSave<Save.PlanesSave>(saveParams);
            }
            else
            {
                LoadNextLevel();
                NotifyFrameworkNextLevelIsReady();
            }
        }       
        
        /// <summary>
        /// Passes Begin to the framework, which starts the newly loaded level.
        /// </summary>
        void NotifyFrameworkNextLevelIsReady()
        {            
            HApi.Gameplay.NewLevel(Begin);
        }

        /// <summary>
        /// Increments the level index the same way FinishLevel does, then loads. It does not call
        /// Begin or notify the framework.
        /// </summary>
        public void SkipLevel()
        {
            LevelController.IncrementLevel();
            LoadNextLevel();
        }

        private void LoadNextLevel()
        {
            // Spawn count and score are reset together, because TryToFinishLevel compares the
            // score with the new level's target.
            aircraftSpawned = 0;
            LevelController.LoadNextLevel();
            Core.Score.Reset();
            if (CountCoinsText.instance != null)
            {
                CountCoinsText.instance.InitCoinCount();
            }
        }

        private System.Collections.IEnumerator Spawn()
        {
            // Runs while in gameplay until the level's landing target has been spawned. For
            // example, with a target of 10 and MaxPlanesInAir 3, it spawns up to three aircraft,
            // then polls each frame until one leaves the air, stopping after 10 spawns in total.
            while (Core.Instance.IsInGameplay && (aircraftSpawned < LevelController.LvlData.AircraftsToLandCount))
            {
                if (ATC.AircraftsInAirCount < LevelController.LvlData.MaxPlanesInAir && isGameplayPaused == false)
                {
                    spawner.SpawnOnRandomPosition();
                    aircraftSpawned++;
                    
                    // With SpawnInterval 2 and SpawnSpeed 0.5, the wait after each spawn is 1
                    // second.
                    yield return new WaitForSeconds(Core.CustomConfig.SpawnInterval * LevelController.LvlData.SpawnSpeed);
                }

                // Yields a frame on every pass, so a full sky or a pause is rechecked once per
                // frame.
                yield return null;
            }
        }

        public void AircraftLanded()
        {   
            Core.Score.Add();
            TryToFinishLevel();            
        }

        private void TryToFinishLevel()
        {
            // Uses exact equality, so the level ends on the landing that brings the score to the
            // target.
            if (Score.ScoreController.LevelScore == LevelController.LvlData.AircraftsToLandCount)
            {
                if (IsTutorialCompleted)
                {
                    FinishLevel();                    
                }
                else
                {
                    FinishTutorial();
                }
            }       
        }

        private void FinishTutorial()
        {
            Core.Tutorial.FinishTutorial();
            FinishLevel();
        }

        private void FinishLevel()
        {
            Gameplay.EndLevel();
            onLevelFinished();
            // The view is filled from the current level's data before IncrementLevel runs.
            levelFinishedView.SetUp(LevelController.LvlData.LevelNumber, Score.ScoreController.LevelScore, LevelController.LvlData.LevelBonus);
            levelFinishedView.Show();
            GamesLostInRow = 0;
            
            LevelController.IncrementLevel();
            // Stops the Spawn coroutine so no aircraft appear after the level ends.
            StopAllCoroutines();

            for (var i = 0; i < ATC.AircraftsInAir.Count; i++)
            {
                ATC.AircraftsInAir[i].AutoPilot.StopMovement();
            }
        }

        /// <summary>
        /// The collision details are not used, so any call ends the game.
        /// </summary>
        public void Collision(Collision2D collision)
        {
            GameOver();            
        }

        private void GameOver()
        {
            // Outside gameplay, a crash neither vibrates, counts a loss, nor calls LoseGame.
            if (!Core.Instance.IsInGameplay)
                return;

            Handheld.Vibrate();
            StopAllCoroutines();

            for (var i = 0; i < ATC.AircraftsInAir.Count; i++)
            {
                ATC.AircraftsInAir[i].AutoPilot.StopMovement();
            }

            Sound.SoundController.Instance.PlaySound(Sound.SoundType.Crash);
            GamesLostInRow++;
            Core.Instance.LoseGame();
        }

        public void Continue()
        {
            for (var i = 0; i < ATC.AircraftsInAir.Count; i++)
            {
                ATC.AircraftsInAir[i].AutoPilot.ResumeMovement();
            }

            if (IsTutorialCompleted)
            {
                ContinueGame();
            }
            else
            {
                Core.Tutorial.Continue();
            }
        }

        private void ContinueGame()
        {
            // Airborne aircraft are taken off the spawn count. For example, 7 spawned with 2 still
            // flying leaves 5, so with a target of 10 Spawn may spawn 5 more.
            aircraftSpawned -= ATC.AircraftsInAirCount;
            LevelController.RestartLevel();
            Begin();
        }

        void OnLevelFailed()
        {
            levelFailedView.SetUp(Score.ScoreController.LevelScore, LevelController.LvlData.AircraftsToLandCount);
            levelFailedView.Show();
            if(onLevelFailed != null)
            {
                onLevelFailed.Invoke();
            }
        }

        void OnDestroy()
        {
            Core.OnFirstGameStart -= OnFirstUserExperience;

            CoreContext coreContext = HContext.GetContext<CoreContext>();
            
            // The context may already be gone at teardown. The listener is removed only if the
            // context still exists.
            if (coreContext != null)
            {
                IInstanceProvider hInstanceProvider = coreContext.injectionBinder;
                hInstanceProvider.GetInstance<GameEndSignal>().RemoveListener(OnLevelFailed);
            }            
        }
    }   
}
