/*
 * Switches the particles' start color to a gray gradient while the autopilot heads for a strip,
 * and back to the color captured in Awake otherwise. Refresh restores the default for pool reuse.
 */
using Planes.ObjectPool;
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    public class ParticlesColorChanger : MonoBehaviour, IPoolObject
    {
        [SerializeField] private ParticleSystem.MinMaxGradient grayColor;

        private ParticleSystem.MinMaxGradient defaultColor;
        /// <summary>
        /// MainModule is a handle onto the particle system, so setting startColor through this
        /// cached copy changes the live system.
        /// </summary>
        private ParticleSystem.MainModule particles;

        private void Awake()
        {
            particles = GetComponent<ParticleSystem>().main;
            
            defaultColor = particles.startColor; 

            var aircraft = GetComponentInParent<Aircraft>();
            aircraft.AutoPilot.OnFlyingToStrip += SetDirectPathColor;
            aircraft.AutoPilot.OnFlyingOffStrip += SetIndirectPathColor;
        }
        
        private void SetDirectPathColor()
        {
            particles.startColor = grayColor;
        }
        
        private void SetIndirectPathColor()
        {
            particles.startColor = defaultColor;
        }
        
        public void Refresh()
        {
            SetIndirectPathColor();
        }
    }
}
