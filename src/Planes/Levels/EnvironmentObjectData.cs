/*
 * Records one object's world-space position and rotation, from given values or a Transform, and
 * tells whether an entry was never set.
 */
namespace Planes.Levels
{
    using UnityEngine;

    [System.Serializable]
    public struct EnvironmentObjectData
    {
        [SerializeField]
        public Vector3 position;
        [SerializeField]
        public Quaternion rotation;

        public EnvironmentObjectData(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public EnvironmentObjectData(Transform transform)
        {
            position = transform.position;
            rotation = transform.rotation;
        }
        
        /// <summary>
        /// True only when both fields hold their defaults; a Transform's rotation is never all
        /// zeros, so copied entries test non-empty.
        /// </summary>
        public bool IsEmpty()
        {
            return Equals(default(EnvironmentObjectData));
        }
    }
}
