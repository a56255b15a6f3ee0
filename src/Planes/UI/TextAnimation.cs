/*
 * SetUp writes the string into the Text found lazily on the same object. Play kills any running
 * scale tween, sets the scale to zero and tweens it to 1 with OutBack after the delay, so a second
 * Play starts over from zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Planes.UI
{
    // A result text that pops in (scale 0 -> 1, unscaled time) after a delay.
    public class TextAnimation : MonoBehaviour
    {
        [SerializeField] private float duration = 0.3f;

        private Text text;

        private Text Text => text != null ? text : text = GetComponent<Text>();

        public void SetUp(string value)
        {
            Text.text = value;
        }

        public void Play(float delay)
        {
            transform.DOKill();
            transform.localScale = Vector3.zero;
            transform.DOScale(1f, duration).SetDelay(delay).SetEase(Ease.OutBack).SetUpdate(true);
        }
    }
}
