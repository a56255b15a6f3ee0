/*
 * Shows a world map and moves a marker from one pin to the next pin of a given environment, then
 * hides the map after a real-time delay. Travel clamps the given pin index, searches forward in a
 * circle for a pin with the wanted environment, tweens the marker there on unscaled time, calls
 * onArrived, starts the closing coroutine and returns the index it chose. ShowFirstUserExperience
 * only puts the marker on the first pin and shows the map until the close delay passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Planes.Levels;
using Planes.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Planes.Game.Map
{
    // A map of pins, each in one environment; travelling moves the marker to the next pin of the next environment.
    public class TravelMap : PlanesSingleton<TravelMap>
    {
        [SerializeField] private GameObject map;
        [SerializeField] private Transform marker;
        [SerializeField] private List<MapPin> pins = new List<MapPin>();
        [SerializeField] private float travelTime = 1.5f;
        [SerializeField] private float closeDelay = 1f;

        public void ShowFirstUserExperience()
        {
            marker.position = pins[0].pin.position;
            map.SetActive(true);
            StartCoroutine(Close(null));
        }

        public int Travel(int pinIndex, EnvironmentType next, UnityAction onArrived, UnityAction onClosed)
        {
            pinIndex = Mathf.Clamp(pinIndex, 0, pins.Count - 1);
            int nextIndex = pinIndex;
            // Starting at i = 1 checks every other pin first and the current pin last: with 4
            // pins, pinIndex 2 and the match at index 1, it checks 3, 0, then 1 and returns 1. If
            // no pin matches, nextIndex stays pinIndex and the marker does not move.
            for (int i = 1; i <= pins.Count; i++)
            {
                if (pins[(pinIndex + i) % pins.Count].environment == next)
                {
                    nextIndex = (pinIndex + i) % pins.Count;
                    break;
                }
            }

            marker.position = pins[pinIndex].pin.position;
            map.SetActive(true);
            // Killing earlier tweens on the marker stops an unfinished trip from moving it further
            // or calling its OnComplete.
            marker.DOKill();
            marker.DOMove(pins[nextIndex].pin.position, travelTime).SetUpdate(true).OnComplete(() =>
            {
                // onArrived is called without a null check, so callers must pass one; onClosed may
                // be null.
                onArrived();
                StartCoroutine(Close(onClosed));
            });
            return nextIndex;
        }

        private IEnumerator Close(UnityAction onClosed)
        {
            // Real-time waiting and SetUpdate(true) keep the map working while Time.timeScale is
            // 0.
            yield return new WaitForSecondsRealtime(closeDelay);
            map.SetActive(false);
            onClosed?.Invoke();
        }

        [Serializable]
        public class MapPin
        {
            public EnvironmentType environment;
            public Transform pin;
        }
    }
}
