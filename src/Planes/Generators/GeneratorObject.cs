/*
 * Generator component that, when GeneratorAction is called, instantiates a randomly chosen prefab
 * from its target list at its own position and rotation. In the editor, OnValidate logs an error
 * while the list is null or empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Planes.Utilities;

namespace Planes.Generators
{
    [RequireComponent(typeof(Collider2D))]
    public class GeneratorObject : MonoBehaviour, IGeneratorObject
    {
        [SerializeField]
        private List<GameObject> target;

        public void GeneratorAction()
        {
            Spawn();
        }

        private GameObject GetRandomTarget()
        {
            return target.GetRandom();
        }

        private void SetTarget()
        {
            GetRandomTarget().transform.SetPositionAndRotation(transform.position, transform.rotation);
        }

        private void Spawn()
        {
            Instantiate(GetRandomTarget(), transform.position, transform.rotation);
        }

        private void OnValidate()
        {
            if(target == null || target.Count == 0)
            {
                Debug.LogError("No targets in Generator");
            }
        }
    }
}
