/*
 * Holds the on/off state of sound effects and music in memory. Both are read from player
 * preferences once, at construction, and default to on. Setters change memory at once and write to
 * preferences only when save is true, so an unsaved change is lost when a new switch is built.
 */
using CalsaLio.Utils.PlayerPrefs;

namespace CalsaLio.Audio.Implementation
{
    internal class AudioSwitch
    {
        private const string MUSIC_PLAYER_PREF = "CalsaLio.Audio.Music";
        private const string SFX_PLAYER_PREF = "CalsaLio.Audio.Sfx";

        private bool sfxEnabled;
        private bool musicEnabled;

        public AudioSwitch()
        {
            sfxEnabled = HPlayerPrefs.GetBool(SFX_PLAYER_PREF, true);
            musicEnabled = HPlayerPrefs.GetBool(MUSIC_PLAYER_PREF, true);
        }

        public bool GetSfxEnabled()
        {
            return sfxEnabled;
        }

        public void SetSfxEnabled(bool value, bool save)
        {
            sfxEnabled = value;
            if (save)
            {
                HPlayerPrefs.SetBool(SFX_PLAYER_PREF, value);
            }
        }
        
        public bool GetMusicEnabled()
        {
            return musicEnabled;
        }

        public void SetMusicEnabled(bool value, bool save)
        {
            musicEnabled = value;
            if (save)
            {
                HPlayerPrefs.SetBool(MUSIC_PLAYER_PREF, value);
            }
        }
    }
}
