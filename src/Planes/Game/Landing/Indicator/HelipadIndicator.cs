/*
 * Helipad overlay that animates several images at once. When shown, each listed image fades in and
 * moves in an endless yoyo along the line from the indicator's centre through the image. On reset,
 * those move tweens are killed and each image returns to the local position recorded in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using Planes.CoreModules;
using DG.Tweening;
using UnityEngine.UI;

namespace Planes.Game.Landing.Indicator
{
    public class HelipadIndicator : AirportIndicator
    {
        [SerializeField]
        private List<Image> indicatorGraphics;

        private Vector3[] savedPositions;

        protected override void Awake()
        {
            base.Awake();
            // Index i here matches index i in indicatorGraphics. The list must not change size
            // after Awake.
            savedPositions = new Vector3[indicatorGraphics.Count];

            for (int i = 0; i < indicatorGraphics.Count; i++)
            {
                savedPositions[i] = indicatorGraphics[i].transform.localPosition;
            }
        }
        protected override void ShowIndicator()
        {
            base.ShowIndicator();

            for (int i = 0; i < indicatorGraphics.Count; i++)
            {
                ShowAndAnimate(indicatorGraphics[i]);
            }
        }

        private void ShowAndAnimate(Image indicatorGraphic)
        {
            indicatorGraphic.DOFade(1f, 0.2f).SetUpdate(true);

            var direction = GetDirection(indicatorGraphic);
            // Targets the current local position minus 0.35 times the unit direction from the
            // centre. The move takes half a second each way, repeats forever, and runs on unscaled
            // time.
            indicatorGraphic.transform.DOLocalMove(indicatorGraphic.transform.localPosition - (direction * .35f), .5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
        }

        private Vector3 GetDirection(Image indicatorGraphic)
        {
            var location = indicatorGraphic.transform.position - this.transform.position;
            // Dividing by the magnitude gives a unit vector, so every image moves the same 0.35
            // distance whatever its distance from the centre.
            var normalized = location / location.magnitude;

            return normalized;
        }

        protected override void ResetIndicator()
        {
            for (int i = 0; i < indicatorGraphics.Count; i++)
            {
                // The looping tween is killed first, otherwise it would keep overwriting the
                // restored position.
                indicatorGraphics[i].transform.DOKill();
                indicatorGraphics[i].transform.localPosition = savedPositions[i];
            }
        }
    }
}
