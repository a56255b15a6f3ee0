/*
 * Pauses and resumes the sibling ParticleSystem on pause events, and pauses it on game over.
 */
using Planes.Utilities;
using UnityEngine;

namespace Planes.Animations
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticlesPauser : MonoBehaviour
    {
        private ParticleSystem particles;

        private ParticleSystem Particles
        {
            // Awake never looks the system up, so it is fetched on first use and cached; Unity's
            // null check fetches it again if the cached component has been destroyed.
            get => particles == null ? particles = GetComponent<ParticleSystem>() : particles;
        }

        private void Awake()
        {
            gameObject.GetOrAddComponent<PauseListener>().AddPauseAction(OnPause);
            gameObject.GetOrAddComponent<GameOverListener>().AddGameOverAction(PauseEmmiter);
        }

        private void OnPause(bool isGameplayPaused)
        {
            if (isGameplayPaused)
            {
                PauseEmmiter();
            }
            else
            {
                PlayEmmiter();
            }
        }

        private void PlayEmmiter()
        {
            // Play on a paused system resumes it from where it stopped.
            Particles.Play();
        }

        private void PauseEmmiter()
        {
            Particles.Pause();
        }
    }
}
