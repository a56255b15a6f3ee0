/*
 * Shows a warning graphic while another collider stays inside this trigger, and turns the trigger
 * off once the parent aircraft is landing. Trigger callbacks set or clear a flag, and Update
 * passes it to the indicator each frame. Refresh clears the flag and re-enables the collider for
 * pool reuse.
 */
using Planes.ObjectPool;
using UnityEngine;

namespace Planes.Game.Aircrafts.Collisions
{
    [RequireComponent(typeof(Collider2D))]
    public class CollisionIncidator : MonoBehaviour, IPoolObject
    {
        [SerializeField] private CollisionIndicatorGraphic indicator;

        private bool isInCollisionRange;

        private Aircraft targetAircraft;
        private Collider2D col;

        private void Awake()
        {
            targetAircraft = GetComponentInParent<Aircraft>();
            col = GetComponent<Collider2D>();
        }

        private void Start()
        {
            indicator.SetActive(false);
        }

        public void Refresh()
        {
            isInCollisionRange = false;
            col.enabled = true;
        }

        private void OnTriggerStay2D(Collider2D other)
        {
            isInCollisionRange = true;
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            // Any exit clears the flag; a collider still inside sets it again on its next stay
            // callback.
            isInCollisionRange = false;
        }

        private void Update()
        {
            if (targetAircraft.IsLanding)
            {
                col.enabled = false;
            }
            
            indicator.SetActive(isInCollisionRange);
        }
    }
}
