/*
 * Lowers the sprite's sorting order by one each time the parent aircraft lands, and resets it to
 * defaultOrder on Refresh for pool reuse.
 */
using Planes.ObjectPool;
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    public class SkinOrderChanger : MonoBehaviour, IPoolObject
    {
        [SerializeField] private int defaultOrder;

        private SpriteRenderer spriteRenderer;

        private void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();

            var aircraft = GetComponentInParent<Aircraft>();
            aircraft.OnLand += MoveOrderDown;
        }

        private void MoveOrderDown()
        {
            spriteRenderer.sortingOrder--;
        }

        public void Refresh()
        {
            spriteRenderer.sortingOrder = defaultOrder;
        }

        /// <summary>
        /// defaultOrder follows the renderer's order as set in the editor, so Refresh undoes each
        /// landing's decrement.
        /// </summary>
        private void OnValidate()
        {
            defaultOrder = GetComponent<SpriteRenderer>().sortingOrder;
        }
    }
}
