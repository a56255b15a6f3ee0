/*
 * Plays text animations one after another by starting each at the running sum of the configured
 * delays.
 */
using System.Collections.Generic;
using System;

namespace Planes.UI
{
    [Serializable]
    public class AnimationSequence
    {
        public List<Animation> animations;

        public void Play()
        {
            float delay = 0f;
            for (int i = 0; i < animations.Count; i++)
            {
                // Example: delays 0, 0.3 and 0.5 start the animations at 0, 0.3 and 0.8.
                delay += animations[i].delay;
                animations[i].animation.Play(delay);
            }
        }

        [Serializable]
        public struct Animation
        {
            public float delay;
            public TextAnimation animation;

            public Animation(float delay, TextAnimation animation)
            {
                this.delay = delay;
                this.animation = animation;
            }
        }
    }
}
