/*
 * Calls onSnap when a Finger enters this trigger, but only if it enters within maxSnapAngle
 * degrees of the object's up direction, measured from the object's position.
 */
using Planes.GameInput;
using UnityEngine;

namespace Planes.Game.Landing
{
    [RequireComponent(typeof(Collider2D))]
    public class Snapper : MonoBehaviour
    {            
        [SerializeField, Range(0f, 180f)] 
        private float maxSnapAngle;        

        public UnityEngine.Events.UnityAction<Finger> onSnap;

        private void OnTriggerEnter2D(Collider2D other)
        {
            Finger finger = other.GetComponent<Finger>();
            if (finger != null && CanSnap(finger))
            {
                // onSnap is called with no subscriber check, so a listener must be attached before
                // a finger can enter.
                onSnap(finger);
            }
        }

        private bool CanSnap(Finger finger)
        {
            var location = finger.transform.position - this.transform.position;           

            // Vector3.Angle gives 0 to 180 degrees. 90 accepts fingers on the up side of the
            // object, and 180 accepts any side.
            return Vector3.Angle(location, transform.up) <= maxSnapAngle;
        }
    }
}
