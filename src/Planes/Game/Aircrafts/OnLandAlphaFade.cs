/*
 * Halves the sprite's alpha over half a second when the parent aircraft lands, and restores full
 * alpha at once when the pooled object is refreshed. A parent Aircraft must exist when Awake
 * subscribes.
 */
using DG.Tweening;
using Planes.ObjectPool;
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class OnLandAlphaFade : MonoBehaviour, IPoolObject
    {
        private SpriteRenderer spriteRenderer;

        private void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();

            var aircraft = GetComponentInParent<Aircraft>();
            aircraft.OnLand += FadeAlpha;
        }

        private void FadeAlpha()
        {
            spriteRenderer.DOFade(0.5f, 0.5f);
        }
        
        public void Refresh()
        {
            spriteRenderer.DOFade(1f, 0f);
        }
    }
}
