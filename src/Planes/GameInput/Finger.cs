/*
 * Singleton marker that InputController moves to the drag point each frame while an aircraft is
 * held. The held aircraft is read from the input controller, not stored here.
 */
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Utilities;
using DG.Tweening;
using UnityEngine;

namespace Planes.GameInput
{
    public class Finger : PlanesSingleton<Finger>
    {
        public Aircraft TouchedAircraft => Core.GameInput.TouchedAircraft;

        public void SetPosition(Vector3 pos)
        {
            transform.position = pos;
        }

        public bool HasAircraft()
        {
            return TouchedAircraft != null;
        }
    }
}
