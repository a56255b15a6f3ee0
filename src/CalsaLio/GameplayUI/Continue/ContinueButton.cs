/*
 * Continue button whose image fill shows the remaining share of the continue countdown.
 */
using CalsaLio.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.GameplayUI.Continue
{
    [RequireComponent(typeof(Button), typeof(Image))]
    public class ContinueButton : HButton
    {
        private Image image;

        protected override void Awake()
        {
            base.Awake();

            image = GetComponent<Image>();
        }

        /// <summary>
        /// Expects a fraction from 0 to 1, such as ContinueProgress.CountdownPercent.
        /// </summary>
        public void SetProgress(float fillPercent)
        {
            image.fillAmount = fillPercent;
        }
    }
}
