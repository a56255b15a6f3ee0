/*
 * Saves any JsonUtility-serializable object as JSON in HPlayerPrefs under a key built from its
 * type name, and loads it back. When nothing is saved yet, it returns a new instance.
 */
using UnityEngine;
using JetBrains.Annotations;
using CalsaLio.Utils.PlayerPrefs;

namespace CalsaLio.Save
{
	[UsedImplicitly]
	public class CustomSaveModel : ICustomSaveModel
	{
		private const string PATH_PATTERN = "CalsaLio.CustomSave.{0}";
		
		public T GetCustom<T>() where T : new()
		{
			string savePath = GetSavePath<T>();
			
			if (HPlayerPrefs.HasKey(savePath))
			{
				string json = HPlayerPrefs.GetString(savePath);
				
				return JsonUtility.FromJson<T>(json);
			}
			else
				return new T();
		}
		
		public void SetCustom<T>(T obj)
		{
			string json = JsonUtility.ToJson(obj);
			string savePath = GetSavePath<T>();
			
			HPlayerPrefs.SetString(savePath, json);
		}
		
		private string GetSavePath<T>()
		{
			// A type named PlayerStats maps to "CalsaLio.CustomSave.PlayerStats"; the namespace is
			// not part of the key.
			return string.Format(PATH_PATTERN, typeof(T).Name);
		}
	}
}
