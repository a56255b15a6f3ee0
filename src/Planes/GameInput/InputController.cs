/*
 * Turns single-touch input into aircraft flight paths. On pointer down, while unlocked and in
 * gameplay, it casts at the touch's world point on the Touchable layer, takes the closest aircraft
 * that is not landing, starts a new path for it and raises OnAircraftTouched. While the pointer is
 * down, Update adds the current point to that path and moves Finger. Pointer up ends the path at
 * the release point and clears the held aircraft. Input starts locked until UnlockInput is called,
 * and pausing locks or unlocks it.
 */
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Utilities;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Planes.GameInput
{
    public class InputController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UnityAction<Aircraft> OnAircraftTouched;
        public UnityAction OnAircraftUntouched;
        public UnityAction<Aircraft> OnAircraftOnTarget;

        public Aircraft TouchedAircraft { get; private set; }

        private bool isPointerDown;
        private bool isLocked = true;

        private void Awake()
        {
            // With multi-touch off, only touches[0] is read anywhere in this class.
            Input.multiTouchEnabled = false;
            PauseListener pauseListener = gameObject.GetOrAddComponent<PauseListener>();
            pauseListener.AddPauseAction(OnGamePaused);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (isLocked || !Core.Instance.IsInGameplay)
            {
                return;
            }

            isPointerDown = true;
            Raycast();

            if (TouchedAircraft != null)
            {
                TouchedAircraft.AutoPilot.StartNewPath();
                TouchedAircraft.AutoPilot.TryAddPointToPath(CalculateMousePos());
                // Invoked without a null check, so a handler must be subscribed before input is
                // unlocked.
                OnAircraftTouched(TouchedAircraft);
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            // Not gated by isLocked, so a release that happens while locked still ends the current
            // path.
            isPointerDown = false;
            if (TouchedAircraft != null)
            {
                TouchedAircraft.AutoPilot.EndPath(CalculateMousePos());
                OnAircraftUntouched();
                TouchedAircraft = null;
            }
        }

        private void Update()
        {
            if (isLocked)
            {
                return;
            }

            if (isPointerDown)
            {
                // Input.touches is empty when there is no active touch, so indexing [0] throws.
                // The catch skips that frame.
                try
                {
                    Vector3 mousePos = CalculateMousePos();
                    if (TouchedAircraft != null)
                    {
                        TouchedAircraft.AutoPilot.TryAddPointToPath(mousePos);
                        Finger.Instance.SetPosition(mousePos);
                    }
                }
                catch (System.Exception)
                {

                }
            }
        }

        private void OnGamePaused(bool isGamePaused)
        {
            if (isGamePaused)
            {
                LockInput();
            }
            else
            {
                UnlockInput();
            }
        }

        public void StopDrawing()
        {
            // OnAircraftOnTarget is raised before OnAircraftUntouched, so a listener that
            // unsubscribes from the release event there (as Tutorial does) does not react to the
            // release that follows.
            OnAircraftOnTarget(TouchedAircraft);
            OnAircraftUntouched();
            TouchedAircraft = null;
        }

        private void Raycast()
        {
            Vector2 mousePos = CalculateMousePos();
            // A zero direction makes this return every Touchable collider that overlaps the touch
            // point.
            var hits = Physics2D.RaycastAll(mousePos, Vector2.zero, Mathf.Infinity, LayerMask.GetMask("Touchable"));
            if (hits.Length > 0)
            {
                RaycastHit2D hit = GetClosest(hits, mousePos);
                Aircraft aircraft = hit.transform.gameObject.GetComponent<Aircraft>();
                if (aircraft && !aircraft.IsLanding)
                {
                    TouchedAircraft = aircraft;
                }
            }
        }
        private static RaycastHit2D GetClosest(System.Collections.Generic.IEnumerable<RaycastHit2D> list, Vector2 pos)
        {
            // Picks the hit whose transform lies nearest the touch. Hits at 0.3 and 1.1 units away
            // give the 0.3 one.
            return list.OrderBy(x => Mathf.Abs((x.transform.position - (Vector3)pos).magnitude)).First();
        }

        private static Vector3 CalculateMousePos()
        {
            Vector3 mousePos = GetInputPosition();
            // Setting z to the camera's distance makes ScreenToWorldPoint land on the world plane
            // at z 0 when the camera looks along z.
            mousePos.z = Mathf.Abs(Camera.main.transform.position.z);
            return Camera.main.ScreenToWorldPoint(mousePos);
        }

        private static Vector3 GetInputPosition()
        {
            return Input.touches[0].position;
        }

        public void UnlockInput()
        {
            isLocked = false;
        }

        public void LockInput()
        {
            isLocked = true;
        }
    }
}
