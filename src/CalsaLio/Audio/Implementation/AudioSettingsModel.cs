/*
 * Tracks whether sound effects and music are on and pushes every change to the mixer. Init must
 * run before any other call: it loads the mixer config, reads the saved switches and applies them.
 * Each setter then updates the switch and refreshes the mixer snapshot, writing to preferences
 * only when save is true.
 */
using CalsaLio.Audio.API;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Audio;

namespace CalsaLio.Audio.Implementation
{
    [UsedImplicitly]
    public class AudioSettingsModel : IAudioSettingsModel
    {
        private AudioMixerConfig audioMixerConfig;
        private AudioSwitch audioSwitch;

        public void Init()
        {
            audioMixerConfig = Resources.Load<AudioMixerConfig>("AudioMixerConfig");
            audioSwitch = new AudioSwitch();
            RefreshMixer();
        }

        private void RefreshMixer()
        {
            audioMixerConfig.Refresh(audioSwitch.GetSfxEnabled(), audioSwitch.GetMusicEnabled());
        }
        
        void IAudioSettingsModel.SwitchSfx(bool mode, bool save)
        {
            SetSfxEnabled(mode, save);
        }

        void IAudioSettingsModel.SwitchMusic(bool mode, bool save)
        {
            SetMusicEnabled(mode, save);
        }

        bool IAudioSettingsModel.SfxEnabled => GetSfxEnabled();

        bool IAudioSettingsModel.MusicEnabled => GetMusicEnabled();

        private bool GetSfxEnabled()
        {
            return audioSwitch.GetSfxEnabled();
        }

        private void SetSfxEnabled(bool value, bool save)
        {
            // Refreshing after every change keeps the mixer snapshot in step with both flags,
            // whether the change was saved or not.
            audioSwitch.SetSfxEnabled(value, save);
            RefreshMixer();
        }

        private bool GetMusicEnabled()
        {
            return audioSwitch.GetMusicEnabled();
        }

        private void SetMusicEnabled(bool value, bool save)
        {
            audioSwitch.SetMusicEnabled(value, save);
            RefreshMixer();
        }
    }
}
