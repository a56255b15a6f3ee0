/*
 * Lets an aircraft cross into the play area through the bounds and then keeps it inside by
 * bouncing it. After Refresh the collider is a trigger, so the aircraft passes through everything.
 * The first trigger exit, or an outside call to SetAsInsideObject, marks it inside and makes the
 * collider solid. From then on, contacts with Bound objects go to the parent aircraft's
 * AutoPilot.Bounce. Enter contacts bounce without force. Stay contacts bounce with force, after a
 * short timer.
 */
using Planes.Game.Aircrafts;
using UnityEngine;

namespace Planes.Game.Bounduary
{
    [RequireComponent(typeof(Collider2D))]
    public class BounduaryBouncer : MonoBehaviour, Planes.ObjectPool.IPoolObject
    {
        private Collider2D col;
        private Aircraft targetAircraft;

        /// <summary>
        /// Stays false until the first trigger exit or SetAsInsideObject. While it is false, Bounce
        /// does nothing.
        /// </summary>
        private bool isInsideGameplayArea;

        /// <summary>
        /// Counts the seconds spent in a collision. OnCollisionExit2D sets it back to zero.
        /// </summary>
        private float boundStayTime;


        private void Awake()
        {
            col = GetComponent<Collider2D>();
            targetAircraft = GetComponentInParent<Aircraft>();
        }

        /// <summary>
        /// Resets the object when it is reused. Making the collider a trigger again lets the
        /// aircraft re-enter through the bounds.
        /// </summary>
        public void Refresh()
        {
            isInsideGameplayArea = false;
            SetTrigger(true);
        }

        /// <summary>
        /// Any collider leaving the trigger counts, whether or not it is a Bound.
        /// </summary>
        private void OnTriggerExit2D(Collider2D other)
        {
            SetAsInsideObject();
        }

        public void SetAsInsideObject()
        {
            isInsideGameplayArea = true;
            SetTrigger(false);
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            Bounduary.Bound bound = other.gameObject.GetComponent<Bounduary.Bound>();
            if (bound)
            {
                Bounce(other, false);
            }                
        }

        private void OnCollisionStay2D(Collision2D other)
        {
            boundStayTime += Time.deltaTime;
            // With a single contact point, forced bounces wait until the contact has lasted 0.2
            // seconds. Two or more contact points bounce at once. With a 0.02 s physics step,
            // about ten stay callbacks pass first.
            if (other.contacts.Length == 1 && boundStayTime < 0.2f) return;

            Bounduary.Bound bound = other.gameObject.GetComponent<Bounduary.Bound>();
            if (bound)
            {
                Bounce(other, true);
            }
        }

        private void OnCollisionExit2D(Collision2D other)
        {
            boundStayTime = 0;
        }

        private void Bounce(Collision2D other, bool force = false)
        {
            if (isInsideGameplayArea)
            {
                targetAircraft.AutoPilot.Bounce(other.contacts, force);
            }
        }

        private void SetTrigger(bool isTrigger)
        {
            col.isTrigger = isTrigger;
        }

        private void OnDrawGizmos()
        {
            if(isInsideGameplayArea && col.isTrigger == false)
                Gizmos.DrawWireSphere(this.transform.position, 2f);
        }
    }
}
