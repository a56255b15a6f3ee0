/*
 * Central singleton that holds the scene's main game modules and exposes them through static
 * accessors. On Start it resets and loads the score and fires a one-time first-launch event.
 * StartGame, LoseGame and the continue handler switch IsInGameplay and input locking and make the
 * matching HApi calls, while level start and finish events keep IsInGameplay in step. The static
 * UnityActions are broadcast hooks for other code.
 */
using CalsaLio.API;
using Planes.Game;
using Planes.Game.Score;
using Planes.GameInput;
using Planes.Levels;
using Planes.Save;
using Planes.Trajectory;
using Planes.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Planes.CoreModules
{
    public class Core : PlanesSingleton<Core>
    {
        #region PublicFields

        /// <summary>
        /// Starting as empty lambdas lets them be invoked without null checks even when nothing has
        /// subscribed.
        /// </summary>
        public static UnityAction OnGameplayStart = () => { };
        public static UnityAction OnGameplayLost = () => { };
        public static UnityAction OnFirstGameStart = () => { };

        #endregion


        #region PrivateFields

        [SerializeField]
        private InputController inputController;
        [SerializeField]
        private GameMaster gameMaster;

        private ScoreController scoreController;

        [SerializeField]
        private LevelSpawner levelSpawner;

        [SerializeField]
        private PathData pathData;
        
        [SerializeField]
        private LevelsAsset levelsAsset;

        [SerializeField]
        private Planes.Game.Tutorial tutorial;

        #endregion

        #region PublicProperties

        public bool IsInGameplay { get; private set; }
        public static InputController GameInput => Instance.inputController;
        public static GameMaster Game => Instance.gameMaster;
        /// <summary>
        /// The ScoreController is not serialized; it is created on first access and then reused.
        /// </summary>
        public static ScoreController Score => Instance.scoreController ?? (Instance.scoreController = new ScoreController());
        public static LevelSpawner LevelSpawner => Instance.levelSpawner;
        public static PathData PathData => Instance.pathData;
        public static LevelsAsset LevelsAsset => Instance.levelsAsset;

        /// <summary>
        /// This config, like CustomConfig, is fetched from HApi on every access rather than stored.
        /// </summary>
        public static LevelDataAsset LevelDataAsset => HApi.Utils.GetConfig<LevelDataAsset>();

        public static Planes.Game.Tutorial Tutorial => Instance.tutorial;
        
        public static CustomConfig CustomConfig => HApi.Utils.GetConfig<CustomConfig>();

        #endregion

        private void Awake()
        {
            // Keeps the device screen from dimming or sleeping while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        private void OnEnable()
        {
            HApi.Gameplay.OnGameContinue += OnGameContinue;
            Game.onLevelFinished += StopGameplay;
            Game.onLevelStarted += StartGameplay;
        }

        private void StartGameplay()
        {
            IsInGameplay = true;
        }

        private void StopGameplay()
        {
            IsInGameplay = false;
        }
        
        private void Start()
        {
            PrepareGame();
            HandleFirstUserExperience();
        }

        private void PrepareGame()
        {
            // The score is reset before the save is loaded, so the loaded values are not wiped
            // afterwards.
            Score.Reset();
            GameInput.UnlockInput();
            Score.LoadSave();
        }

        private void HandleFirstUserExperience()
        {
            var save = HApi.Gameplay.GetCustomSave<PlanesSave>();

            // The flag is cleared and saved at once, so OnFirstGameStart fires only on the very
            // first launch.
            if (save.IsFirstGameStart)
            {
                OnFirstGameStart();

                save.IsFirstGameStart = false;
                HApi.Gameplay.SetCustomSave(save);
            }
        }

        public void StartGame()
        {
            IsInGameplay = true;
            Game.Begin();
            HApi.Gameplay.StartGame();
            OnGameplayStart();
            // The coin counter is optional and is initialised only when its instance exists.
            if (CountCoinsText.instance!=null)
                CountCoinsText.instance.InitCoinCount();
        }

        private void OnGameContinue()
        {
            IsInGameplay = true;
            GameInput.UnlockInput();
            Game.Continue();
        }

        public void LoseGame()
        {
            IsInGameplay = false;
            HApi.Gameplay.LoseGame();
            // Input stays locked after a loss until OnGameContinue unlocks it.
            GameInput.LockInput();
            OnGameplayLost();
        }

        /// <summary>
        /// Mirrors OnEnable, so a disabled Core leaves no handlers on the game master or on HApi.
        /// </summary>
        private void OnDisable()
        {
            HApi.Gameplay.OnGameContinue -= OnGameContinue;
            Game.onLevelFinished -= StopGameplay;
            Game.onLevelStarted -= StartGameplay;
        }
    }
}
