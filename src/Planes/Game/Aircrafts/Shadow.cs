/*
 * Keeps this object at the target's position plus an offset scaled by the target's x scale, in
 * edit mode too.
 */
using UnityEngine;

namespace Planes.Game.Aircrafts
{
    [ExecuteInEditMode]
    public class Shadow : MonoBehaviour
    {
        [SerializeField] private Vector3 offset;
        [SerializeField] private Transform target;

        [SerializeField] private float zeroOffsetScale = 0.5f;
        
        private void LateUpdate()
        {
            transform.position = target.position + GetOffsetByScale();
        }

        private Vector3 GetOffsetByScale()
        {
            // Both lerps clamp. With zeroOffsetScale 0.5, t runs from -1.5 at scale 0 to 1 at
            // scale 1, so the offset is zero up to scale 0.6 and reaches full size at scale 1.
            var offsetFactorAtZeroScale = -1f - zeroOffsetScale;
            
            var t = Mathf.Lerp(offsetFactorAtZeroScale, 1f, target.localScale.x);
            return Vector3.Lerp(Vector3.zero, offset, t);
        }

        private void OnValidate()
        {
            if (target == null)
            {
                Debug.LogError("Target null");
            }
        }
    }
}
