/*
 * Connects a sound-effects toggle to the audio settings. On register it passes the current
 * SfxEnabled value to Setup before running the base registration, and each click forwards the new
 * value to SwitchSfx.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Audio.API;
using CalsaLio.Strange;

namespace CalsaLio.Settings
{
    public class SfxToggleMediator : HToggleMediator<SfxToggle>
    {
        [Inject] private IAudioSettingsModel audioSettings = default;

        public override void OnRegister()
        {
            Setup(audioSettings.SfxEnabled);

            base.OnRegister();
        }

        protected override void OnClick(bool value)
        {
            audioSettings.SwitchSfx(value, true);
        }
    }
}
