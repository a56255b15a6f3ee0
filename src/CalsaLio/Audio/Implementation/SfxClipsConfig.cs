/*
 * Lists sound-effect presets set in the editor and serves them as a dictionary keyed by effect
 * type. The dictionary is built on first access and then cached, so later changes to the list are
 * not picked up.
 */
using System.Collections.Generic;
using CalsaLio.Audio.API;
using UnityEngine;

namespace CalsaLio.Audio.Implementation
{
    [CreateAssetMenu(fileName = "SfxClipsConfig", menuName = "CalsaLio/Audio/SfxClipsConfig", order = 1)]
    public class SfxClipsConfig : ScriptableObject
    {
        [SerializeField]
        private List<SfxData> sfxClips = null;

        private Dictionary<SfxType, SfxData> sfxDictionary;

        public Dictionary<SfxType, SfxData> SfxDictionary
        {
            get
            {
                if (sfxDictionary == null)
                {
                    sfxDictionary = new Dictionary<SfxType, SfxData>();

                    foreach (SfxData sfxData in sfxClips)
                    {
                        // For a duplicate type, the first entry in list order is kept and each
                        // later one only logs a warning.
                        if (sfxDictionary.ContainsKey(sfxData.type))
                        {
                            Debug.LogWarningFormat(this, "Sfx: {0} is already loaded", sfxData.type);
                            continue;
                        }
                        
                        sfxDictionary.Add(sfxData.type, sfxData);
                    }
                }
                
                return sfxDictionary;
            }
        }
    }
}
