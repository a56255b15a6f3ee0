/*
 * Sets the toggle to the stored music setting before base registration, and passes each click's
 * value to the audio settings.
 */
using CalsaLio.Audio.API;
using CalsaLio.Strange;

namespace CalsaLio.Settings
{
	public class MusicToggleMediator : HToggleMediator<MusicToggle>
	{
		[Inject]
		private IAudioSettingsModel audioSettings;
		
		public override void OnRegister()
		{
			Setup(audioSettings.MusicEnabled);
			
			base.OnRegister();
		}
		
		protected override void OnClick(bool value)
		{
			audioSettings.SwitchMusic(value, true);
		}
	}
}
