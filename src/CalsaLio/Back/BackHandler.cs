/*
 * Lets the device back key press a button. Enabled handlers register with BackManager and disabled
 * ones are removed, while Compare sorts handlers so the one on the highest canvas, then at the
 * greatest depth, comes first.
 */
using CalsaLio.Strange;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace CalsaLio.Back
{
    [RequireComponent(typeof(HButton))]
    public class BackHandler : View
    {
        public void Back()
        {
            GetComponent<HButton>().TriggerClick();
        }

        private void OnEnable()
        {
            BackManager.RegisterHandler(this);
        }

        private void OnDisable()
        {
            BackManager.RemoveHandler(this);
        }

        private int GetRelativeDepth()
        {
            return GetComponent<CanvasRenderer>().relativeDepth;
        }

        private Canvas GetParentCanvas()
        {
            return GetComponent<RectTransform>().GetParentCanvas();
        }

        public static int Compare(BackHandler h1, BackHandler h2)
        {
            Canvas canvas1 = h1.GetParentCanvas();
            Canvas canvas2 = h2.GetParentCanvas();

            if (canvas1.renderOrder != canvas2.renderOrder)
            {
                // Sorts in descending order: with h1 at 3 and h2 at 5 this returns 2, so h2 comes
                // first.
                return canvas2.renderOrder - canvas1.renderOrder;
            }
            
            // Within the same canvas order, the greater relative depth comes first.
            return h2.GetRelativeDepth() - h1.GetRelativeDepth();
        }
    }
}
