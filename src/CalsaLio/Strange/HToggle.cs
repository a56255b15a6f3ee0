/*
 * Strange view over a UI Toggle: a change made by the player raises OnClick with the new state,
 * while SetIsOn changes the state without raising it.
 */
using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Strange
{
    [RequireComponent(typeof(Toggle))]
    public class HToggle : View
    {
        public event UnityAction<bool> OnClick;

        private Toggle myToggle;
        private bool isSilent;

        public Toggle MyToggle => myToggle == null ? (myToggle = GetComponent<Toggle>()) : myToggle;

        protected virtual void OnEnable()
        {
            MyToggle.onValueChanged.AddListener(OnValueChanged);
        }

        protected virtual void OnDisable()
        {
            MyToggle.onValueChanged.RemoveListener(OnValueChanged);
        }

        public void SetIsOn(bool value)
        {
            isSilent = true;
            MyToggle.isOn = value;
            isSilent = false;
        }

        private void OnValueChanged(bool value)
        {
            if (!isSilent)
            {
                OnClick.Dispatch(value);
            }
        }
    }
}
