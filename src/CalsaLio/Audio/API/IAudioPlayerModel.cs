/*
 * Plays sound effects by clip or by type and music by clip, each call returning an AudioSource.
 */
using UnityEngine;

namespace CalsaLio.Audio.API
{
    public interface IAudioPlayerModel
    {
        AudioSource PlaySfx(AudioClip clip);
        AudioSource PlaySfx(SfxType sfxType);
        AudioSource PlayMusic(AudioClip clip);
    }
}
