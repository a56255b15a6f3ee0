/*
 * Gives every new aircraft an offscreen indicator. On Awake it subscribes to the ATC's
 * new-aircraft event. Each event spawns an indicator from the object pool, parents it here, points
 * it at the aircraft and styles it with the IndicatorSet matching the aircraft's target strip
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using Planes.Game.Aircrafts;
using Planes.Game.Landing;
using Planes.ObjectPool;
using Sirenix.OdinInspector;
using UnityEngine;
using Core = Planes.CoreModules.Core;

namespace Planes.UI
{
    public class IndicatorsController : SerializedMonoBehaviour
    {
        [SerializeField] OffscreenIndicator indicatorPrefab;
        [SerializeField] List<IndicatorSet> indicatorSetList = new List<IndicatorSet>();

        void Awake()
        {
            Core.Game.ATC.OnNewAircraft += AddIndicatorToNewAircraft;
        }

        private void AddIndicatorToNewAircraft(Aircraft aircraft)
        {
            OffscreenIndicator indicator =
                ObjectPool.ObjectPool.Instance.Spawn<OffscreenIndicator>(indicatorPrefab.gameObject);

            indicator.transform.SetParent(transform);
            indicator.SetTarget(aircraft.gameObject);
            IndicatorSet set = GetSetByType(aircraft.TargetStripType);
            indicator.SetGraphics(set);
        }

        private IndicatorSet GetSetByType(LandStripType type)
        {
            // First throws if no set matches the type; if several match, the earliest in the list
            // wins.
            return indicatorSetList.First(x => x.LandstripType.Equals(type));
        }
    }
}
