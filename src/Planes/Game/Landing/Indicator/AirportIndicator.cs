/*
 * Base class for the overlay on a landing strip. It fades in when the player touches an aircraft
 * whose target type matches the parent strip. It fades out on any release and then calls the
 * subclass's ResetIndicator. Subclasses add their own animation when shown and undo it in
 * ResetIndicator. The input subscriptions live only between OnEnable and OnDisable.
 */
using Planes.CoreModules;
using UnityEngine;
using DG.Tweening;
using Planes.Game.Aircrafts;
using Planes.GameInput;
using Planes.Utilities;

namespace Planes.Game.Landing.Indicator
{
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class AirportIndicator : MonoBehaviour
    {
        private CanvasGroup canvas;
        private LandingStrip targetLandingStrip;

        protected LandStripType TargetStripType => targetLandingStrip.Type;

        protected virtual void Awake()
        {
            canvas = GetComponent<CanvasGroup>();
            // Found once, and TargetStripType reads through it for subclasses.
            targetLandingStrip = GetComponentInParent<Landing.LandingStrip>();
        }

        private void OnEnable()
        {
            Core.GameInput.OnAircraftTouched += TryToShowIndicator;
            // Hides on every release, whatever the aircraft's type.
            Core.GameInput.OnAircraftUntouched += HideIndicator;
        }

        private void Start()
        {
            // Starts hidden, which also runs ResetIndicator once the 0.2 s fade finishes.
            HideIndicator();
        }

        private void TryToShowIndicator(Planes.Game.Aircrafts.Aircraft aircraft)
        {
            if(aircraft.TargetStripType.Equals(targetLandingStrip.Type))
            {
                ShowIndicator();
            }
        }

        protected virtual void ShowIndicator()
        {
            canvas.DOFade(1f, 0.2f);
        }

        private void HideIndicator()
        {
            // SetUpdate(true) runs the fade on unscaled time, so it completes and calls
            // ResetIndicator even while the time scale is zero.
            canvas.DOFade(0, 0.2f).OnComplete(ResetIndicator).SetUpdate(true);
        }

        protected abstract void ResetIndicator();

        private void OnDisable()
        {
            // Skips unsubscribing when Core is already gone, such as during shutdown.
            if (Core.Instance != null)
            {
                Core.GameInput.OnAircraftTouched -= TryToShowIndicator;
                Core.GameInput.OnAircraftUntouched -= HideIndicator;
            }
        } 
    }
}
