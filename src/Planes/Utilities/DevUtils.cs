using UnityEngine;

namespace Planes.Utilities
{
    public static class DevUtils
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }

        // Z angle that turns an object's up axis (its flying direction) along the vector.
        public static float GetAngleByVector(Vector3 direction)
        {
            return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
        }
    }
}
