/*
 * Pauses and resumes the tween of a sibling DoTweenAnimation on pause events, and pauses it on
 * game over.
 */
using DG.Tweening;
using Planes.Utilities;
using UnityEngine;

namespace Planes.Animations
{
    [RequireComponent(typeof(DoTweenAnimation))]
    public class DoTweenPauser : MonoBehaviour
    {
        private DoTweenAnimation doTweenAnimation;

        private void Awake()
        {
            doTweenAnimation = GetComponent<DoTweenAnimation>();
            gameObject.GetOrAddComponent<PauseListener>().AddPauseAction(OnPause);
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
            // Resumes the existing tweener directly, because DoTweenAnimation.Play would rebuild
            // it and restart from the start value.
            doTweenAnimation.Tweener.Play();
        }

        private void PauseAnimation()
        {
            doTweenAnimation.Pause();
        }
    }
}
