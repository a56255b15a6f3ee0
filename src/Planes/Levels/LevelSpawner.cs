/*
 * Builds a level's environment from pooled prefabs and tracks what it spawned. SetupLevel finds
 * the prefab set for the environment type, places the background at the origin and every other
 * piece where the layout puts it. Each spawned object is recorded so DestroyLevel can animate it
 * out, and each landing strip's type is recorded for HasStripOnLevel. Calling SetupLevel again
 * without DestroyLevel in between adds to the existing pieces.
 */
using Planes.Game.Landing;
using Planes.ObjectPool;
using Planes.Utilities;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planes.Levels
{
    public class LevelSpawner : MonoBehaviour
    {
        [SerializeField]
        private List<LevelPrefabs> levelPrefabs;

        private List<EnvironmentObject> environment = new List<EnvironmentObject>();
        private List<LandStripType> currentStrips = new List<LandStripType>();

        public void SetupLevel(LevelEnvironmentData environmentData, EnvironmentType envType)
        {
            // Every environment type used by a level needs an entry here. With no match, Find
            // returns null and the next line throws.
            LevelPrefabs prefab = levelPrefabs.Find(x => x.environmentType == envType);
            Spawn(prefab.background, new EnvironmentObjectData(Vector3.zero, Quaternion.identity));
            Spawn(prefab.bigLanding, environmentData.bigLanding);
            Spawn(prefab.smallLanding, environmentData.smallLanding);
            Spawn(prefab.heliPad, environmentData.heliPad);
            Spawn(prefab.tower, environmentData.towerPosition);

            for (int i = 0; i < environmentData.trees.Count; i++)
            {
                Spawn(prefab.trees.GetRandom(), environmentData.trees[i]);
            }
        }


        private void Spawn(EnvironmentObject prefab, EnvironmentObjectData objData)
        {
            // Layout entries that report empty are skipped, so a layout can leave a piece out.
            if (objData.IsEmpty())
            {
                return;
            }

            EnvironmentObject obj = ObjectPool.ObjectPool.Instance.Spawn<EnvironmentObject>(prefab.gameObject);
            obj.transform.SetPositionAndRotation(objData.position, objData.rotation);
            environment.Add(obj);

            LandingStrip strip = obj.GetComponent<LandingStrip>();
            if (strip)
            {
                // A type can be added more than once; HasStripOnLevel needs only one match.
                currentStrips.Add(strip.Type);
            }
        }

        public void DestroyLevel()
        {
            environment.ForEach(x => x.Destroy());
            environment.Clear();
            currentStrips.Clear();
        }

        public bool HasStripOnLevel(LandStripType type)
        {
            return currentStrips.Contains(type);
        }
    }
}
