/*
 * Decides when the currency bonus is available and how much it pays, and announces both through
 * injected signals. Init must run first to load the config. RefreshStatus dispatches readiness.
 * Collect dispatches the payout and then stores the lifetime game count. That stored count, kept
 * in player prefs across sessions, makes the next bonus wait until gameplaysBetweenBonus more
 * games have been played.
 */
using CalsaLio.Config;
using CalsaLio.Statistics.API;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;

namespace CalsaLio.Economy.Bonuses.Currency
{
    [UsedImplicitly]
    public class CurrencyBonusModel : ICurrencyBonusModel
    {
        [Inject] 
        public CollectCurrencyBonusSignal OnCollect { get; private set; }

        [Inject]
        public OnCurrencyBonusStatusSignal OnStatusChanged { get; private set; }
        
        [Inject]
        private IConfigService configService;
        
        [Inject]
        private ILifetimeStatistics lifetimeStatistics;
        
        [Inject]
        private IGameplayStatistics gameplayStatistics;

        private CurrencyBonusConfig config;
        /// <summary>
        /// Persisted under a fixed key, with a default of 0 for new players.
        /// </summary>
        private readonly IntPP lastBonusGamesPlayed = new IntPP("CalsaLio.Game.LastBonusGamesPlayed", 0);
        
        public int LastBonusGamesPlayed
        {
            get => lastBonusGamesPlayed;
            set => lastBonusGamesPlayed.Value = value;
        }

        public int Amount => config == null ? 0 : config.amount;
        
        /// <summary>
        /// The game-count test is strict. If the last bonus was at 10 games and the gap is 3,
        /// GamesPlayed must reach 14. The last game must also have lasted at least
        /// minGameplayDuration.
        /// </summary>
        private bool IsReady => config != null && config.isEnabled
                                               && Amount > 0
                                               && lifetimeStatistics.GamesPlayed > LastBonusGamesPlayed + config.gameplaysBetweenBonus
                                               && gameplayStatistics.LastGameDuration >= config.minGameplayDuration;
        
        public void Init() => 
            config = configService.GetConfig<CurrencyBonusConfig>();

        public void RefreshStatus() => 
            OnStatusChanged.Dispatch(IsReady);

        public void Collect()
        {
            // Does nothing when the bonus is not ready. After a payout, readiness fails until
            // GamesPlayed exceeds the newly stored count plus the gap.
            if (IsReady)
            {
                if (config.IsDoubleModeEnabled)
                {
                    // Double mode pays whichever is larger. With Amount 50, earning 80 in the game
                    // pays 80, while earning 30 pays 50.
                    if (gameplayStatistics.AddedGameplayCurrency > Amount)
                        OnCollect.Dispatch(gameplayStatistics.AddedGameplayCurrency);
                    else 
                        OnCollect.Dispatch(Amount);
                }
                else
                {
                    OnCollect.Dispatch(Amount);
                }
                
                LastBonusGamesPlayed = lifetimeStatistics.GamesPlayed;
            }
        }
    }
}
