/*
 * Places pooled aircraft at random points outside the screen. SpawnOnRandomPosition chooses a
 * screen side different from the previous one and asks the customisation controller for a random
 * aircraft. It draws again if the level has no strip of that aircraft's type, and then picks a
 * point in the matching SpawnArea on that side. Spawn areas are computed in Awake and can be
 * recomputed from an inspector button.
 */
using System.Collections.Generic;
using System.Linq;
using Planes.CoreModules;
using Planes.Game.Landing;
using Planes.ObjectPool;
using Planes.Utilities;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Planes.Game.Aircrafts
{
    using Sirenix.OdinInspector;

    public class PlanesSpawner : MonoBehaviour
    {
        [SerializeField] private List<SpawnArea> spawnAreas = new List<SpawnArea>();

        private int currentSpawnSide;

        private void Awake()
        {
            RefreshSpawns();
        }

        public void SpawnOnRandomPosition()
        {
            currentSpawnSide = RandomizeNextSpawn();

            var aircraft = Customisation.CustomisationController.Instance.GetRandom();
            
            if (!Core.LevelSpawner.HasStripOnLevel(aircraft.TargetStripType))
            {
                // Draws again, including a new side, until the level has a strip for the drawn
                // aircraft.
                SpawnOnRandomPosition();
                return;
            }
            
            var point = GetRandomPoint(aircraft.TargetStripType);
            SpawnOnPosition(point, aircraft);
        }

        public Aircraft SpawnOnPosition(Vector3 position, Aircraft prefab)
        {
            return Spawn(prefab, position);
        }

        private static Aircraft Spawn(Aircraft aircraft, Vector3 position)
        {
            var t = ObjectPool.ObjectPool.Instance.Spawn<Aircraft>(aircraft.gameObject);
            t.transform.position = position;
            return t;
        }

        private int RandomizeNextSpawn()
        {
            // Never repeats the last side: with previous side 2, a roll of 2 becomes 3, so side 3
            // comes up half the time and sides 0 and 1 a quarter each.
            var curSpawn = Random.Range(0, 4);

            if (curSpawn == currentSpawnSide)
            {
                curSpawn = (curSpawn + 1) % 4;
            }

            return curSpawn;
        }
        
        private Vector3 GetRandomPoint(LandStripType type)
        {
            // First throws if no area is set up for the strip type.
            var area = spawnAreas.First(x => x.LandstripType.Equals(type));
            var point = (Vector3) area.GetRandomPointBySide((ScreenSide)currentSpawnSide);
            return point;
        }

        [Button]
        private void RefreshSpawns()
        {
            foreach (var zone in spawnAreas)
            {
                zone.Recalculate();
            }
        }

        private void OnDrawGizmosSelected()
        {
            foreach (var zone in spawnAreas)
            {
                Gizmos.color = zone.Color;
                foreach (var kvp in zone.spawnBoudns)
                {
                    Gizmos.DrawCube(kvp.Value.center, kvp.Value.size);
                }
            }
        }
    }
}
