/*
 * Freezes and resumes the sibling Animator by toggling its enabled flag, switching it on or off
 * with pause events and only off on game over.
 */
using Planes.Utilities;
using UnityEngine;

namespace Planes.Animations
{
    [RequireComponent(typeof(Animator))]
    public class AnimatorPauser : MonoBehaviour
    {
        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            gameObject.GetOrAddComponent<PauseListener>().AddPauseAction(OnPause);
            // Game over has no matching resume, so the Animator stays disabled until a later
            // unpause event re-enables it.
            gameObject.GetOrAddComponent<GameOverListener>().AddGameOverAction(PauseAnimation);
        }

        private void OnPause(bool isGameplayPaused)
        {
            if (isGameplayPaused)
            {
                PauseAnimation();
            }
            else
            {
                PlayAnimation();
            }
        }

        private void PlayAnimation()
        {
            animator.enabled = true;
        }

        private void PauseAnimation()
        {
            animator.enabled = false;
        }
    }
}
