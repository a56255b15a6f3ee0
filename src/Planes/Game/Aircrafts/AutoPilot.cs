/*
 * Steers a pooled aircraft along a drawn AirPath or, with no path, straight ahead along its
 * facing. StartNewPath opens a path, TryAddPointToPath extends it, and FinishLine or EndPath
 * closes it, with FinishLine marking the path as leading to a strip. Each Update either moves the
 * body along the path by speed times frame time or sets velocity along transform.up, then eases
 * rotation toward a target and recomputes CanLand. The isMoving flag is set by pause, StopMovement
 * and ResumeMovement, and while it is off speed is zero and rotation is frozen.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using Planes.CoreModules;
using Planes.Game.Aircrafts.Collisions;
using Planes.Game.Landing;
using Planes.ObjectPool;
using Planes.Sound;
using Planes.Trajectory;
using Planes.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Planes.Game.Aircrafts
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class AutoPilot : MonoBehaviour, IPoolObject
    {
        [SerializeField] private AirPath airPath;

        private Rigidbody2D rb;
        private PilotData data;
        private Quaternion targetRotation;
        /// <summary>
        /// Starting these events as empty delegates lets Invoke run without a null check.
        /// </summary>
        public UnityAction OnFlyingToStrip = () => { };
        public UnityAction OnFlyingOffStrip = () => { };
        /// <summary>
        /// Remaining path distance below which CanLand is true on a strip-bound path.
        /// </summary>
        [SerializeField] private float landingDistance;
        public UnityAction HasLanded = () => { };
        private bool IsFlyingToStrip { get; set; } = false;
        private bool isMoving = true;

        private void Awake()
        {
            rb = GetComponent<Rigidbody2D>();
            var listener = gameObject.GetOrAddComponent<PauseListener>();
            listener.AddPauseAction(OnPause);
        }

        public void SetupData(PilotData d)
        {
            data = d;
        }

        public void Refresh()
        {
            // Waiting a frame means the angle is measured from the position held a frame later,
            // such as the one PlanesSpawner sets after taking the aircraft from the pool; the
            // target is the world origin.
            StartCoroutine(UpdateLookAtRotationNextFrame());
            IsFlyingToStrip = false;
            ResumeMovement();
        }

        private IEnumerator UpdateLookAtRotationNextFrame()
        {
            yield return null;
            UpdateLookAtRotation(Vector3.zero);
        }

        public void StartNewPath()
        {
            airPath.StartNewPath();

            // Seeds the path just ahead of the nose: the unit velocity direction times frame time,
            // about 0.017 units at 60 fps.
            var velocity = rb.velocity.normalized * Time.deltaTime;
            airPath.UpdatePath(transform.position + new Vector3(velocity.x, velocity.y));

            IsFlyingToStrip = false;
            OnFlyingOffStrip.Invoke();

            SoundController.Instance.PlaySound(SoundType.TouchStart);
        }

        public bool CanLand { get; private set; }

        private void ResetPath()
        {
            airPath.StartNewPath();
            IsFlyingToStrip = false;
            OnFlyingOffStrip.Invoke();
        }

        public void TryAddPointToPath(Vector3 point)
        {
            airPath.UpdatePath(point);
        }

        private void Update()
        {
            if (airPath.Exists)
            {
                // Position comes from MovePosition along the path, so any velocity left over would
                // push the body off it.
                rb.velocity = Vector2.zero;

                airPath.UpdatePosition();

                UpdateLookAtRotation(airPath.CurrentPosition);
                SetLookAtRotation();

                rb.MovePosition(airPath.CurrentPosition);

                // Path progress matches free flight: speed 3 at 0.02 s per frame adds 0.06, and
                // while stopped it adds nothing.
                var delta = GetVelocityVector().magnitude * Time.deltaTime;
                airPath.IncrementDistance(delta);

                
                airPath.UpdateLine();
            }
            else
            {
                FlyForward();
                SetLookAtRotation();
                
                // A strip-bound path that has run out means arrival, so HasLanded fires on every
                // such frame.
                if (IsFlyingToStrip)
                {
                    HasLanded.Invoke();
                }
            }
            
            CanLand = IsFlyingToStrip
                      && airPath.Exists
                      && airPath.DistanceToEnd < landingDistance;
        }

        private void UpdateLookAtRotation(Vector3 target)
        {
            if (!isMoving)
            {
                return;
            }
            
            var angle = DevUtils.GetAngleByVector(target - transform.position);
            targetRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
        }

        private void SetLookAtRotation()
        {
            if (isMoving)
            { 
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 6f);
            }
        }

        private void FlyForward()
        {
            rb.velocity = GetVelocityVector();
        }

        private Vector3 GetVelocityVector()
        {
            if (isMoving)
            {
                // Example: speed 2 and level factor 1.5 give 3 units per second along the nose.
                return transform.up * data.Speed * Core.Game.LevelController.LvlData.FlightSpeedFactor;
            }

            return Vector3.zero;
        }

        public void FinishLine(Vector3[] points)
        {
            EndPath(points);

            IsFlyingToStrip = true;
            OnFlyingToStrip.Invoke();

            SoundController.Instance.PlaySound(SoundType.TouchEnd);
        }

        public void Bounce(ContactPoint2D[] contacts, bool forceZeroBounce = false)
        {
            Vector2 target;

            // With several contacts, or when forced, the target is the world origin, so the
            // aircraft turns toward the centre instead of reflecting.
            if (forceZeroBounce || contacts.Length > 1)
            {
                target = Vector2.zero;
            }
            else
            {
                var reflectedDirection = Vector3
                    .Reflect(GetVelocityVector().normalized, contacts.LastOrDefault().normal);

                // Aims 3 units along the velocity mirrored about the last contact's normal.
                target = transform.position + reflectedDirection * 3f;
            }

            ResetPath();

            UpdateLookAtRotation(target);

            OnFlyingOffStrip.Invoke();
        }

        private void OnPause(bool isGameplayPaused)
        {
            if (isGameplayPaused)
            {
                StopMovement();
            }
            else
            {
                ResumeMovement();
            }
        }

        public void StopMovement()
        {
            isMoving = false;
            rb.isKinematic = true;
        }

        public void ResumeMovement()
        {
            isMoving = true;
            rb.isKinematic = false;
        }

        public void EndPath(Vector3[] points)
        {
            airPath.EndPath(points);
        }

        public void EndPath(Vector3 point)
        {
            if (airPath.Exists)
            {
                // An open path is closed with no extra points; otherwise a one-point path to the
                // given point is made.
                airPath.EndPath(new Vector3[0]);
            }
            else
            {
                var points = new[] {point};

                airPath.EndPath(points);
            }
        }

        private void OnDisable()
        {
            if (Core.Instance != null)
            {
                CanLand = false;
                ResetPath();

                airPath.ResetLine(true);
            }
        }
    }
}
