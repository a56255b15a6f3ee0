/*
 * Base for commands that mute music for an ad and later restore it; the changes go through the
 * settings model without saving to preferences.
 */
using CalsaLio.Audio.API;
using CalsaLio.Strange;

namespace CalsaLio.Audio.Commands
{
    public abstract class HAdSoundCommand : HCommand
    {
        [Inject]
        protected IAudioSettingsModel audioSettingsModel;
        
        /// <summary>
        /// Static, so a later restore command sees the value the mute command stored; null until
        /// music is first muted.
        /// </summary>
        private static bool? lastMusicSetting;

        protected void DisableMusic()
        {
            lastMusicSetting = audioSettingsModel.MusicEnabled;
            SwitchMusic(false);
        }
        
        protected void RestoreMusic()
        {
            if (lastMusicSetting.HasValue)
            {
                SwitchMusic(lastMusicSetting.Value);
            }
        }

        private void SwitchMusic(bool value)
        {
            audioSettingsModel.SwitchMusic(value, false);
        }
    }
}
