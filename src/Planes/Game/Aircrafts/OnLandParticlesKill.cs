/*
 * Stops the particle system when the parent aircraft lands and starts it again when the pooled
 * object is refreshed, subscribing to the aircraft's OnLand in Awake.
 */
using DG.Tweening;
using Planes.ObjectPool;
using Planes.Utilities;
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    [RequireComponent(typeof(ParticleSystem))]
    public class OnLandParticlesKill : MonoBehaviour, IPoolObject
    {
        private ParticleSystem particles;

        private void Awake()
        {
            particles = GetComponent<ParticleSystem>();

            var aircraft = GetComponentInParent<Aircraft>();
            aircraft.OnLand += StopParticles;
        }

        private void StopParticles()
        {
            particles.Stop();
        }
        
        public void Refresh()
        {
            particles.Play();
        }
    }
}
