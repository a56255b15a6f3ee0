/*
 * Landing strip that takes over an aircraft's path. When its child Snapper reports a finger, it
 * checks that the finger holds an aircraft bound for this strip's type. If so, it gives that
 * aircraft's autopilot the world positions of the landing start points and stops path drawing. On
 * Start it also places its indicator prefab as a child at a configured local position.
 */
using Planes.Game.Aircrafts;
using Planes.Game.Landing.Indicator;
using Planes.GameInput;
using Planes.Utilities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CoreModule = Planes.CoreModules.Core;

namespace Planes.Game.Landing
{
    public class LandingStrip : MonoBehaviour
    {
        [SerializeField]
        private AirportIndicator indicatorPrefab;
        [SerializeField]
        private Vector3 indicatorLocalPos;
        [SerializeField]
        private List<Transform> landingStart;
        [SerializeField]
        private LandStripType type;    
        
        public LandStripType Type
        {
            get { return type; }
        }

        private void Awake()
        {
            // Needs a Snapper among its children. The handler is attached once and never removed.
            Snapper snapper = GetComponentInChildren<Snapper>();
            snapper.onSnap += OnFingerInStrip;
        }

        private void Start()
        {
            SpawnIndicator();
        }

        private void OnFingerInStrip(Finger finger)
        {
            // The finger is tested with Unity's object check before use. Aircraft bound for
            // another strip type are ignored.
            if (finger && finger.HasAircraft() && IsCorrectType(finger.TouchedAircraft))
            {
                // Positions are passed in list order, as world coordinates.
                var positions = landingStart.Select(x => x.position).ToArray();
         
                finger.TouchedAircraft.AutoPilot.FinishLine(positions);

                // Ends drawing, so the path stops at this strip.
                CoreModule.GameInput.StopDrawing();
            }
        }        

        private bool IsCorrectType(Aircraft aircraft)
        {
            return type.Equals(aircraft.TargetStripType);
        }
    
        private void SpawnIndicator()
        {
            AirportIndicator indicator = Instantiate(indicatorPrefab, transform);
            // Identity local rotation makes the indicator follow the strip's own orientation.
            indicator.transform.localRotation = Quaternion.identity;
            indicator.transform.localPosition = indicatorLocalPos;
        }
    }
}
