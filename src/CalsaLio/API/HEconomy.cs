/*
 * Game-facing wrapper over the economy model for soft currency and active customization items. It
 * also forwards the customization-activated signal to its own OnCustomizationItemActivated event
 * until it is disposed.
 */
using System;
using CalsaLio.Economy;
using CalsaLio.Economy.Customization;
using CalsaLio.Utils.Extensions;
using JetBrains.Annotations;
using strange.framework.api;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.API
{
    public class HEconomy : IDisposable
    {
        [PublicAPI]
        public event UnityAction<CustomizationID> OnCustomizationItemActivated;

        private readonly IEconomyModel economyModel;
        private readonly OnCustomizationActivatedSignal onCustomizationActivatedSignal;

        /// <summary>
        /// Subscribes in the constructor, so every instance listens until Dispose. HApi.Init
        /// disposes the old instance before building a new one.
        /// </summary>
        public HEconomy(IInstanceProvider instanceProvider)
        {
            economyModel = instanceProvider.GetInstance<IEconomyModel>();

            onCustomizationActivatedSignal = instanceProvider.GetInstance<OnCustomizationActivatedSignal>();
            onCustomizationActivatedSignal.AddListener(ActivateCustomizationItem);
        }
        /// <summary>
        /// Implemented explicitly, so it is reachable only through IDisposable, as HApi.TryDispose
        /// calls it.
        /// </summary>
        void IDisposable.Dispose()
        {
            Debug.Log("[HEconomy] Dispose");

            if (onCustomizationActivatedSignal != null)
                onCustomizationActivatedSignal.RemoveListener(ActivateCustomizationItem);
        }

        [PublicAPI]
        public void AddSoftCurrency(int amount)
        {
            economyModel.SoftCurrency += amount;
        }

        /// <summary>
        /// Deducts only when the balance covers the whole amount. A balance of 50 with 80 requested
        /// returns false and leaves 50; 80 requested from 120 leaves 40.
        /// </summary>
        [PublicAPI]
        public bool TryRemoveSoftCurrency(int amount)
        {
            if (economyModel.SoftCurrency >= amount)
            {
                economyModel.SoftCurrency -= amount;
                return true;
            }

            return false;
        }

        [PublicAPI]
        public int GetSoftCurrency()
        {
            return economyModel.SoftCurrency;
        }

        [PublicAPI]
        public string GetActiveCustomizationItemID(string category)
        {
            return economyModel.GetActiveCustomizationItemID(category);
        }

        /// <summary>
        /// Listener exceptions are logged so they do not reach the signal dispatcher.
        /// </summary>
        private void ActivateCustomizationItem(CustomizationID customizationID)
        {
            try
            {
                OnCustomizationItemActivated.Dispatch(customizationID);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
