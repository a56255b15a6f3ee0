/*
 * Fades a sprite in with an alarm sound, or fades it out, each over 0.2 seconds, acting only when
 * the shown state changes.
 */
using DG.Tweening;
using Planes.Sound;
using UnityEngine;

namespace Planes.Game.Aircrafts.Collisions
{
    public class CollisionIndicatorGraphic : MonoBehaviour
    {
        private SpriteRenderer graphic;

        /// <summary>
        /// Starts true so the first SetActive(false) really fades the sprite out; repeated calls
        /// with the same value do nothing, so the alarm plays once per appearance.
        /// </summary>
        private bool isShown = true;
        
        private void Awake()
        {
            graphic = GetComponent<SpriteRenderer>();
        }

        public void SetActive(bool isActive)
        {
            if (isActive)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        private void Show()
        {
            if (isShown)
            {
                return;
            }
            
            SoundController.Instance.PlaySound(SoundType.Alarm);
            
            isShown = true;
            graphic.DOFade(1f, 0.2f);
        }
        
        private void Hide()
        {
            if (!isShown)
            {
                return;
            }
            
            isShown = false;
            graphic.DOFade(0f, 0.2f);
        }
    }
}
