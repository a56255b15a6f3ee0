/*
 * Loads every config asset under Resources at Init, groups the assets by exact runtime type,
 * validates each one, then dispatches the change signal. A lookup by type returns the first asset
 * of that type, or the asset whose config ID matches; a miss logs an error and returns null. Init
 * must run before any lookup or reset, because the map and the array are built only there.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Config
{
    [UsedImplicitly]
    public class ConfigService : IConfigService
    {
        private AbstractConfig[] configs;
        
        private Dictionary<Type, List<AbstractConfig>> configMap;

        [Inject]
        public OnConfigChangeSignal OnChanged { get; private set; }

        public void Init()
        {
            Debug.Log("[Config] Initializing...");
            BuildConfigMap(Resources.LoadAll<AbstractConfig>(string.Empty));
            OnChanged.Dispatch();
        }

        public T GetConfig<T>() where T : AbstractConfig
        {
            var type = typeof(T);
            // Keys are exact runtime types, so asking for a base type does not find assets of a
            // subclass.
            if (!configMap.ContainsKey(type))
            {
                Debug.LogErrorFormat("Config of type: {0} not found.", type.Name);
                return null;
            }
            // When several assets share a type, which one comes first depends on the order in
            // which LoadAll returned them.
            return configMap[type][0] as T;
        }
        
        public T GetConfig<T>(string configID) where T : AbstractConfig
        {
            var type = typeof(T);
            if (!configMap.ContainsKey(type))
            {
                Debug.LogErrorFormat("Config of type: {0} not found.", type.Name);
                return null;
            }
            // The list holds only this type, so null here means that no config ID matched.
            var result = configMap[type].Find(x => x.ConfigID == configID) as T;
            if (result == null)
            {
                Debug.LogErrorFormat("Config with configID: {0} not found.", configID);
                return null;
            }
            return result;
        }

        public void ResetConfigs()
        {
            foreach (var config in configs)
            {
                config.ResetOnChanged();
            }
        }

        private void BuildConfigMap(AbstractConfig[] configs)
        {
            Debug.LogFormat("[Config] Found {0} configs inside 'Resources/' folder.", configs.Length);
            this.configs = configs;
            configMap = new Dictionary<Type, List<AbstractConfig>>();
            foreach (var config in configs)
            {
                var type = config.GetType();
                if (!configMap.ContainsKey(type))
                {
                    configMap[type] = new List<AbstractConfig>();
                }
                configMap[type].Add(config);
                config.ValidateConfig();
            }
        }
    }
}
