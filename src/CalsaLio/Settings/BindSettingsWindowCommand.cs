/*
 * Binds the settings window views to their mediators. The music and sound-effect toggles and the
 * about button also get the sound mediators. The two clear-data buttons are bound to their own
 * mediators only.
 */
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;
using CalsaLio.Settings.ClearData;

namespace CalsaLio.Settings
{
	public class BindSettingsWindowCommand : HBindCommand
	{
		public override void Execute()
		{
			mediationBinder.BindView<SfxToggle>().ToMediator<SfxToggleMediator>().ToMediator<HToggleSoundMediator>();
			mediationBinder.BindView<MusicToggle>().ToMediator<MusicToggleMediator>().ToMediator<HToggleSoundMediator>();
			mediationBinder.BindView<AboutButton>().ToMediator<AboutButtonMediator>().ToMediator<HButtonSoundMediator>();
			mediationBinder.BindView<ClearDataButton>().ToMediator<ClearDataButtonMediator>();
			mediationBinder.BindView<ConfirmClearDataButton>().ToMediator<ConfirmClearDataButtonMediator>();
		}
	}
}
