/*
 * Runway lights for one strip. Touching an aircraft bound for the parent strip starts an endless
 * loop of sweeps. Each sweep turns the lights on in groups, in list order. Releasing the aircraft
 * stops every running sweep. An aircraft reaching its target turns all lights on at once. Lights
 * are turned off only in Start, so lights reached by a sweep stay lit.
 */
using Planes.Game.Aircrafts;
using Planes.GameInput;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreModule = Planes.CoreModules.Core;

namespace Planes.Game.Landing
{
    public class Lights : MonoBehaviour
    {
        private LandingStrip targetLandingStrip;

        [SerializeField]
        private float lightsOffset = .05f;
        [SerializeField]
        private int lightsAtOnce = 2;
        /// <summary>
        /// Sweeps follow this list's order. AddChildsToComponent fills it in hierarchy order.
        /// </summary>
        [SerializeField]
        private List<LandingLight> lights = new List<LandingLight>();        
                
        private void Awake()
        {
            targetLandingStrip = GetComponentInParent<LandingStrip>();
        }

        private void OnEnable()
        {
            CoreModule.GameInput.OnAircraftTouched += TryToLightPath;
            CoreModule.GameInput.OnAircraftUntouched += StopLights;
            CoreModule.GameInput.OnAircraftOnTarget += OnAircraftOnTarget;
        }

        private void OnDisable()
        {
            if (CoreModules.Core.Instance != null)
            {
                CoreModule.GameInput.OnAircraftTouched -= TryToLightPath;
                CoreModule.GameInput.OnAircraftUntouched -= StopLights;
                CoreModule.GameInput.OnAircraftOnTarget -= OnAircraftOnTarget;
            }
        }       


        private void OnAircraftOnTarget(Aircraft aircraft)
        {
            if(aircraft.TargetStripType == targetLandingStrip.Type)
            {
                LightAll();
            }
        }

        private void Start()
        {
            for (int i = 0; i < lights.Count; i++)
            {
                lights[i].TurnOff();
            }
        }

        private void LightAll()
        {
            for (int i = 0; i < lights.Count; i++)
            {
                lights[i].TurnOn();
            }
        }

        private void TryToLightPath(Aircraft aircraft)
        {
            if (aircraft.TargetStripType == targetLandingStrip.Type)
            {
                // Each matching touch starts another LightPath, so repeated touches without a
                // release run several loops. StopLights ends them all.
                StartCoroutine(LightPath());
            }
        }

        private IEnumerator LightPath()
        {
            while (true)
            {
                // Sweeps start at 0 s and 0.5 s, then the cycle repeats every 2.5 s, so two sweeps
                // can overlap.
                StartCoroutine(LightPathCoroutine());
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(LightPathCoroutine());
                yield return new WaitForSeconds(2f);
            }
        }

        private IEnumerator LightPathCoroutine()
        {
            for (int i = 0; i < lights.Count;)
            {
                // The inner bound stops at the list end. For example, 5 lights two at a time light
                // {0,1}, {2,3}, then {4}, waiting lightsOffset after each group.
                for (int j = 0; j < lightsAtOnce && i + j < lights.Count; j++)
                {
                    lights[i + j].TurnOn();
                }

                yield return new WaitForSeconds(lightsOffset);
                i += lightsAtOnce;
            }
        }

        private void StopLights()
        {
            // Stops both the LightPath loops and any sweep in progress, but leaves lit lights on.
            StopAllCoroutines();
        }

        [ContextMenu("AddChildsToComponent")]
        private void AddChildsToComponent()
        {
            // Editor menu action that replaces the list with every LandingLight in this object and
            // its children.
            lights.Clear();
            lights.AddRange(GetComponentsInChildren<LandingLight>()); //this will ensure correct order hierarchy
        }
    }
}
