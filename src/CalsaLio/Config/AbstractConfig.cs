/*
 * Base of every config asset loaded from Resources by the config service. The ID defaults to the
 * config's type name when the asset leaves it empty. Validation (run by the config service on each
 * load) tells the OnChanged listeners that the config may hold new values.
 */
using CalsaLio.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Config
{
    public abstract class AbstractConfig : ScriptableObject
    {
        [SerializeField, ConfigID]
        private string configID;

        public string ConfigID => configID;

        public event UnityAction<AbstractConfig> OnChanged;

        public void ResetOnChanged()
        {
            OnChanged = null;
        }

        public virtual void ValidateConfig()
        {
            if (string.IsNullOrEmpty(configID))
            {
                configID = GetType().Name;
            }

            OnChanged.Dispatch(this);
        }
    }
}
