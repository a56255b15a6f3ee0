/*
 * Keeps the list of aircraft in the air and notifies subscribers whenever one is registered.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace Planes.Game.Aircrafts
{
    public class AirTrafficControll
    {
        public UnityAction<Aircraft> OnNewAircraft;
         
        private readonly List<Aircraft> aircraftsInAir = new List<Aircraft>();

        public List<Aircraft> AircraftsInAir => aircraftsInAir;

        public int AircraftsInAirCount => aircraftsInAir.Count;

        public void RegisterAircraft(Aircraft aircraft)
        {
            // Registering the same aircraft twice adds it twice, and UnregisterAircraft removes
            // only one entry.
            aircraftsInAir.Add(aircraft);
            OnNewAircraft?.Invoke(aircraft);
        }
        
        public void UnregisterAircraft(Aircraft aircraft)
        {
            aircraftsInAir.Remove(aircraft);
        }
    }
}
