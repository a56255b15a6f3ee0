/*
 * Base for components that build a DOTween tween in InitTweener and control it: the tween is built
 * and paused in Awake, then on each enable it is rebuilt and played after the configured delay, or
 * left paused when playOnAwake is false.
 */
using DG.Tweening;
using UnityEngine;

namespace Planes.Animations
{
    public abstract class DoTweenAnimation : MonoBehaviour
    {
        [SerializeField]
        private float delay;
        
        [SerializeField]
        private bool playOnAwake = true;

        public  Tweener Tweener { get; private set; }

        private void Awake()
        {
            SetTweener();
            Pause();
        }

        private void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
            else
            {
                Pause();
            }
        }

        protected abstract Tweener InitTweener();

        private void SetTweener()
        {
            Tweener = InitTweener();
            Pause();
        }

        public Tweener UpdateTweener()
        {
            SetTweener();
            return Tweener;
        }

        protected virtual void SetUp()
        {
            
        }

        public void Play()
        {
            // Play rebuilds the tween first, so every call restarts from the subclass's start
            // value rather than resuming.
            SetTweener();
            Tweener.SetDelay(delay).Play();
        }

        public void Pause()
        {
            Tweener.Pause();
        }
    }
}
