using CalsaLio.API;
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using UnityEngine;

namespace Planes.Game.SoftCurrency
{
    // A coin: a plane flying through it (a trigger collider) gives one soft currency; it goes back
    // to the pool then, or when the level is finished.
    public class Collectible : MonoBehaviour
    {
        private void OnEnable()
        {
            Core.Game.onLevelFinished += Despawn;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.GetComponentInParent<Aircraft>() != null)
            {
                HApi.Economy.AddSoftCurrency(1);
                Despawn();
            }
        }

        private void Despawn()
        {
            ObjectPool.ObjectPool.Instance.Despawn(gameObject);
        }

        private void OnDisable()
        {
            if (Core.Instance != null)
            {
                Core.Game.onLevelFinished -= Despawn;
            }
        }
    }
}
