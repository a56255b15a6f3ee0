/*
 * Pooled aircraft that flies under its AutoPilot, begins landing once the pilot reports it can
 * land, and scores and returns to the pool when the pilot reports it has landed. Refresh registers
 * it for air traffic and resets scale, landing flag and collider, while OnDisable unregisters it
 * and spawns destruction particles. A collision with another aircraft is reported to the game
 * master. AircraftData and PilotData are the serialized per-type settings read from the custom
 * config.
 */
using System;
using DG.Tweening;
using Planes.CoreModules;
using Planes.Game.Landing;
using Planes.ObjectPool;
using Planes.Sound;
using UnityEngine;
using UnityEngine.Events;

namespace Planes.Game.Aircrafts
{
    public class Aircraft : MonoBehaviour, IPoolObject
    {
        public UnityAction OnLand = () => { };

        private AutoPilot autoPilot;
        
        [SerializeField]
        private GameObject destroyParticles;

        [SerializeField]
        private LandStripType targetLandstrip;

        /// <summary>
        /// Looked up lazily and cached, so it works from Awake onward without a separate lookup
        /// step.
        /// </summary>
        public AutoPilot AutoPilot
        {
            get
            {
                if (autoPilot == null)
                {
                    autoPilot = GetComponent<AutoPilot>();
                }
                return autoPilot;
            }
        }

        public LandStripType TargetStripType => targetLandstrip;

        public bool IsLanding { get; private set; }

        private void Awake()
        {
            // Pilot settings come from the config entry that matches this aircraft's strip type.
            AircraftData data = Core.CustomConfig.GetAircraftByType(targetLandstrip);
            AutoPilot.SetupData(data.PilotData);
        }

        private void OnEnable()
        {
            AutoPilot.HasLanded += LandedAction;
        }

        /// <summary>
        /// Resets a reused instance: kills any shrink tween left from a previous landing, restores
        /// full scale at once and re-enables the collider.
        /// </summary>
        public void Refresh()
        {
            Core.Game.ATC.RegisterAircraft(this);
            transform.DOKill();
            transform.DOScale(Vector3.one, 0);
            IsLanding = false;
            GetComponent<Collider2D>().enabled = true; 
        }

        private void Update()
        {
            // Uses the autoPilot field directly, which is set only after the AutoPilot property
            // has been read, as Awake does.
            if (!IsLanding && autoPilot.CanLand)
            {
                Land();
            }
        }

        private void Land()
        {
            // Shrinks to half size over 3 seconds and disables the collider, so a landing aircraft
            // no longer collides with others.
            transform.DOScale(Vector3.one*0.5f, 3);
            IsLanding = true;
            GetComponent<Collider2D>().enabled = false;
            OnLand();
            VisualiseLandingState();
            PlayLandingSound();
        }

        private void VisualiseLandingState()
        {
        }

        private void PlayLandingSound()
        {
            // Each strip type has its own landing sound, and any other value throws.
            switch (TargetStripType)
            {
                case LandStripType.Hellicopter:
                    SoundController.Instance.PlaySound(SoundType.HeliLand);
                    break;
                case LandStripType.PlaneSmall:
                    SoundController.Instance.PlaySound(SoundType.SmallPlaneLand);
                    break;
                case LandStripType.PlaneBig:
                    SoundController.Instance.PlaySound(SoundType.BigPlaneLand);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void PlayScoreSound()
        {
            switch (TargetStripType)
            {
                case LandStripType.Hellicopter:
                    SoundController.Instance.PlaySound(SoundType.HeliScore);
                    break;
                case LandStripType.PlaneSmall:
                    SoundController.Instance.PlaySound(SoundType.SmallPlaneScore);
                    break;
                case LandStripType.PlaneBig:
                    SoundController.Instance.PlaySound(SoundType.BigPlaneScore);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reached through AutoPilot.HasLanded: counts the landing, plays the score sound and
        /// returns the object to the pool.
        /// </summary>
        private void LandedAction()
        {
            Core.Game.AircraftLanded();
            PlayScoreSound();
            Despawn();
        }

        public void Despawn()
        {
            ObjectPool.ObjectPool.Instance.Despawn(gameObject);
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            Aircraft aircraft = collision.gameObject.GetComponent<Aircraft>();
            // Only collisions with another aircraft are reported; other colliders are ignored
            // here.
            if (aircraft)
            {
                Core.Game.Collision(collision);
            }
        }

        private void OnDisable()
        {
            // Particles spawn on every disable while Core exists, including the despawn after a
            // normal landing.
            if (Core.Instance != null)
            {
                Core.Game.ATC.UnregisterAircraft(this);
                var particle = ObjectPool.ObjectPool.Instance.Spawn<ParticleSystem>(destroyParticles);
                particle.transform.position = transform.position;
            }
            AutoPilot.HasLanded -= LandedAction;
        }
    }

    [Serializable]
    public class AircraftData
    {
        [SerializeField]
        private LandStripType landingStripType;
        
        [SerializeField]
        private PilotData pilotData;
        
        public LandStripType LandingStripType => landingStripType;

        public PilotData PilotData => pilotData;
    }

    [Serializable]
    public class PilotData
    {
        [SerializeField]
        private float speed;
        public float Speed => speed;
    }
}
