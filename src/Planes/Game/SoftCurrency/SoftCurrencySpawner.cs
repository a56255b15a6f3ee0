/*
 * Spawns pooled collectibles at random on-screen points during a level. A coroutine started on
 * level start counts down a randomized interval each frame, spawns a coin when it runs out and
 * stops at the per-level cap. Pausing suspends the countdown through isSpawning, and level finish
 * or failure stops the coroutine.
 */
using System.Collections;
using System.Linq;
using Planes.CoreModules;
using Planes.ObjectPool;
using Planes.Utilities;
using Planes.Utilities.ScreenBounds;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planes.Game.SoftCurrency
{
    public class SoftCurrencySpawner : MonoBehaviour
    {

        [SerializeField]
        private Collectible collectible;
        
        [SerializeField]
        private float boundsOffset;

        /// <summary>
        /// Cleared by a pause and set again by an unpause or a level start.
        /// </summary>
        private bool isSpawning;
        private int spawnedInLvlCount;

        private void Awake()
        {
            gameObject.GetOrAddComponent<PauseListener>().AddPauseAction(OnPause);
            
            Core.Game.onLevelStarted += StartSpawning;
            Core.Game.onLevelFinished += StopSpawning;
            Core.Game.onLevelFailed += StopSpawning;
        }

        private void StopSpawning()
        {
            StopAllCoroutines();
        }
        
        private void StartSpawning()
        {
            isSpawning = true;
            StartCoroutine(SpawnOnRandomPosition());
        }

        private void OnPause(bool isPaused)
        {
            isSpawning = !isPaused;
        }

        private IEnumerator SpawnOnRandomPosition()
        {
            // The count restarts with each coroutine, so the cap applies per level.
            spawnedInLvlCount = 0;
            var timeToSpawnNext = Core.CustomConfig.SoftCurrencySpawnInterval.Randomize();
            while (true)
            {
                if (!isSpawning)
                {
                    // Waits here while paused, so no time is counted down during a pause.
                    yield return new WaitUntil(() => isSpawning);
                }
                // Once the count reaches MaxCurrencyPerLevel the coroutine ends; with a cap of 3
                // it stops right after the third coin.
                if(spawnedInLvlCount >= Core.CustomConfig.MaxCurrencyPerLevel) yield break;
                if (timeToSpawnNext <= 0)
                {
                    Spawn();
                    spawnedInLvlCount++;
                    timeToSpawnNext = Core.CustomConfig.SoftCurrencySpawnInterval.Randomize();
                }
                else
                {
                    // Counts down scaled frame time, one decrement for each yielded frame.
                    timeToSpawnNext -= Time.deltaTime;
                }
                yield return null;
            }
        }

        private void Spawn()
        {
            var coin = ObjectPool.ObjectPool.Instance.Spawn<Collectible>(collectible.gameObject);
            coin.transform.position = GetPointToSpawn();
        }

        private Vector3 GetPointToSpawn()
        {
            Vector3 pointToSpawn = ScreenWorldPoints.GetPointInside(boundsOffset);
            // A point closer than 2 units to any airborne aircraft is rejected, and a new point is
            // drawn recursively.
            if (Core.Game.ATC.AircraftsInAir.Any(x => Vector2.Distance(pointToSpawn, x.transform.position) < 2))
            {
                return GetPointToSpawn();
            }
            return pointToSpawn;
        }

        private void OnDestroy()
        {
            if (Core.Instance != null)
            {
                Core.Game.onLevelStarted -= StartSpawning;
                Core.Game.onLevelFinished -= StopSpawning;
                Core.Game.onLevelFailed -= StopSpawning;
            }
        }
    }
}
