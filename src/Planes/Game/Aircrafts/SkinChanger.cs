/*
 * Shows one sprite while the parent autopilot heads for a strip and another once it leaves it,
 * subscribing to both autopilot events in Awake. Refresh puts back the off-strip sprite for pool
 * reuse.
 */
using Planes.ObjectPool;
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    public class SkinChanger : MonoBehaviour, IPoolObject
    {
        [SerializeField] private Sprite directPathSkin;
        [SerializeField] private Sprite indirectPathSkin;

        private SpriteRenderer spriteRenderer;

        private void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();

            var aircraft = GetComponentInParent<Aircraft>();
            aircraft.AutoPilot.OnFlyingToStrip += SetDirectSkin;
            aircraft.AutoPilot.OnFlyingOffStrip += SetIndirectSkin;
        }
        
        private void SetDirectSkin()
        {
            spriteRenderer.sprite = directPathSkin;
        }
        
        private void SetIndirectSkin()
        {
            spriteRenderer.sprite = indirectPathSkin;
        }


        public void Refresh()
        {
            SetIndirectSkin();
        }
    }
}
