using UnityEngine;

namespace Planes.Utilities
{
    public class PlanesSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        // Found lazily, and found again once the old one is destroyed (Unity null semantics).
        public static T Instance => instance != null ? instance : (instance = FindObjectOfType<T>());
    }
}
