/*
 * Plays a one-shot pop-and-fade on the sprite each time the object is enabled, then deactivates
 * the object, so re-enabling it replays the blink.
 */
using DG.Tweening;
using Planes.Utilities;
using UnityEngine;

namespace Planes.Animations
{
    public class BlinkAnimation : MonoBehaviour
    {
        private SpriteRenderer sprite;

        [SerializeField]
        private float showTime = 0.1f;

        [SerializeField]
        private float hideTime = 1f;

        [SerializeField]
        private float finishScale = 0.2f;

        [SerializeField]
        private float startScale = 0.4f;

        private Sequence seq;
        
        private void Awake()
        {
            sprite = GetComponent<SpriteRenderer>();
        }

        void OnEnable()
        {
            Show();
        }
        
        private void Show()
        {
            if (seq != null)
            {
                seq.Complete();
            }
            transform.localScale = Vector3.zero;
            sprite.color = sprite.color.SetAlpha(0);
            
                
             // With the defaults, scale grows from 0 to 0.4 while alpha rises to 1 over 0.1 s,
             // then alpha falls to 0 while scale shrinks to 0.2 over 1 s; after the 1.1 s total
             // the object is deactivated.
             seq = DOTween.Sequence()
                .Append(transform.DOScale(startScale, showTime)).Join(sprite.DOFade(1f, showTime))
                .Append(sprite.DOFade(0f, hideTime))
                .Join(transform.DOScale(finishScale, hideTime))
                .OnComplete(() => gameObject.SetActive(false));
        }
    }
}
