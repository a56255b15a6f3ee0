/*
 * Moves this object to follow the mouse, scaling screen pixels by xSens and ySens, and publishes
 * the result as VRInputModule's cursor position. Trigger enter and exit calls track the collider
 * under the cursor and forward pointer enter and exit to VRInputModule. A left click submits
 * whichever collider is currently tracked.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        public float xSens, ySens;
        Collider currentCollider;

        // Update is called once per frame
        void Update()
        {
            Vector3 localPos = new Vector3();
            localPos.x = (Input.mousePosition.x * xSens);
            localPos.y = (Input.mousePosition.y * ySens) - 1;
            // Keeps the object's own depth, so only x and y follow the mouse.
            localPos.z = transform.position.z;
            transform.position = localPos;
            VRInputModule.cursorPosition = transform.position;
            if (Input.GetMouseButtonDown(0))
            {
                // A click with no tracked collider does nothing.
                if (currentCollider)
                    VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }
        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }
        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            if (currentCollider == other)
                currentCollider = null;
        }

    }
}
