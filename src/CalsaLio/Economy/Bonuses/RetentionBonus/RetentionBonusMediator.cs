/*
 * Connects the retention bonus button to the bonus model. It rebuilds the view whenever the model
 * reports a new bonus. Timer ticks are forwarded straight to the button, and clicks turn into
 * collect requests. The initial build in OnRegister covers a bonus restored from saved progress,
 * before any signal has fired.
 */
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusMediator : HButtonMediator<RetentionBonusButton>
    {
        [Inject] private IEconomyModel economy;
        [Inject] private IRetentionBonusModel retentionModel;

        public override void OnRegister()
        {
            base.OnRegister();
            
            // Each tick passes the whole seconds left; a tick of 0 flips the button to ready.
            retentionModel.OnTimerUpdate.AddListener(View.SetSecondsToCollect);
            retentionModel.OnChangeBonus.AddListener(InitializeView);

            // First initialiation for loaded game
            var bonusData = retentionModel.GetBonusData();
            InitializeView(bonusData);
        }

        /// <summary>
        /// A null bonus means nothing is left to give, so the button is hidden. Otherwise it is
        /// shown if needed and rebuilt with the icon, amount and remaining seconds.
        /// </summary>
        private void InitializeView(IBonusData bonusData)
        {
            if(bonusData == null)
            {
                View.Hide(false);
            }
            else
            {
                var sprite = bonusData.GetIcon(economy);
                var amount = bonusData.Amount;
                var secondsToCollect = retentionModel.SecondsToCollect;

                // Show is called only when the object is inactive, so an already visible button
                // isn't re-shown on every bonus change.
                if (!View.gameObject.activeSelf)
                    View.Show();

                View.BuildView(sprite, secondsToCollect, amount);
            }
        }

        protected override void OnClick()
        {
            // No readiness check here: CollectItem ignores the call unless the timer has run out.
            retentionModel.CollectItem();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Detaches the same handlers attached in OnRegister, so a removed view no longer
            // receives model signals.
            retentionModel.OnTimerUpdate.RemoveListener(View.SetSecondsToCollect);
            retentionModel.OnChangeBonus.RemoveListener(InitializeView);
        }
    }
}
