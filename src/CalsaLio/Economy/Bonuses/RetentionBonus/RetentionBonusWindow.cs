/*
 * Popup window for a retention bonus reward. It shows the reward icon behind two decorative
 * rosettes. While the window is shown, the rosettes rotate in opposite directions. The sequence is
 * created in OnShow and killed in OnHide.
 */
using DG.Tweening;
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    [RequireComponent(typeof(CanvasGroup))]
    public class RetentionBonusWindow : Window
    {
        [SerializeField] private Image itemIcon;

        [SerializeField] private Transform rightRosetteTransform;
        [SerializeField] private Transform leftRosetteTransform;

        [SerializeField] private float rosettesAngularLoopDuration = 10f;
        
        private Sequence rosettesSequence;
        /// <summary>
        /// A full turn around Z, added relative to the current rotation on each loop.
        /// </summary>
        private readonly Vector3 fullLapRotationValue = new Vector3(0, 0, 360);

        public void SetIcon(Sprite icon)
        {
            itemIcon.sprite = icon;
            // Setting the icon also activates the window object.
            gameObject.SetActive(true);
        }        

        protected override void OnShow()
        {
            StartAnimations();
        }

        private void StartAnimations()
        {
            // A new sequence is built on each show. OnHide kills it, so shows and hides are
            // expected to alternate.
            rosettesSequence = DOTween.Sequence();

            //Right rosette has positive angular shift
            //Left rosette has negative angular shift
            rosettesSequence
                .Append(rightRosetteTransform
                    .DOBlendableLocalRotateBy(fullLapRotationValue, rosettesAngularLoopDuration, RotateMode.LocalAxisAdd)
                    .SetEase(Ease.Linear))
                .Join(leftRosetteTransform
                    .DOBlendableLocalRotateBy(-fullLapRotationValue, rosettesAngularLoopDuration, RotateMode.LocalAxisAdd)
                    .SetEase(Ease.Linear))
                .SetLoops(-1)
                .Play();
        }

        protected override void OnHide()
        {
            if(rosettesSequence != null)
            {
                // Kills without completing, so the rosettes stay at their current angle.
                DOTween.Kill(rosettesSequence, false);
                rosettesSequence = null;
            }
        }
    }
}
