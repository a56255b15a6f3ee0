/*
 * Opens the retention bonus window and passes it the icon that the injected bonus data resolves
 * through the economy model. Icon is virtual, so a subclass that overrides it changes only the
 * sprite and keeps the same window creation and Show call.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Economy.Bonuses.Commands
{
    public class OpenBonusWindowCommand : HCommand
    {
        [Inject]
        protected WindowFactory windowFactory;
        
        [Inject]
        protected IBonusData bonusData;
        
        [Inject]
        protected IEconomyModel economyModel;

        protected virtual UnityEngine.Sprite Icon => bonusData.GetIcon(economyModel);
        
        public override void Execute()
        {
            var constructor = new RetentionBonusWindowConstructor(Icon);
            windowFactory.CreateWindow<RetentionBonusWindow, RetentionBonusWindowConstructor>(constructor).Show();
        }
    }
}
