/*
 * Pools instances per prefab, keyed by the prefab reference. Spawn activates a free copy, calls
 * Refresh on every IPoolObject in it and returns the requested component; Despawn only
 * deactivates, which is what marks a copy free again.
 */
using System.Collections.Generic;
using Planes.Utilities;
using UnityEngine;

namespace Planes.ObjectPool
{
    // Keeps the copies of each prefab; an inactive copy is reused before a new one is made.
    public class ObjectPool : PlanesSingleton<ObjectPool>
    {
        private readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

        public T Spawn<T>(GameObject prefab)
        {
            if (!pools.TryGetValue(prefab, out List<GameObject> copies))
            {
                pools[prefab] = copies = new List<GameObject>();
            }

            // Copies destroyed outside the pool are pruned so Find never reads activeSelf on a
            // destroyed object.
            copies.RemoveAll(x => x == null);
            GameObject copy = copies.Find(x => !x.activeSelf);
            if (copy == null)
            {
                copy = Instantiate(prefab, transform);
                copies.Add(copy);
            }

            copy.SetActive(true);
            foreach (IPoolObject poolObject in copy.GetComponentsInChildren<IPoolObject>())
            {
                poolObject.Refresh();
            }

            // Gives null when the copy has no T component, yet the copy stays active and counts as
            // used.
            return copy.GetComponent<T>();
        }

        public void Despawn(GameObject copy)
        {
            copy.SetActive(false);
        }
    }
}
