/*
 * On Awake, instantiates each listed prefab as a child of this object, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CalsaLio.Settings
{
	public class SettingsButtonsCreator : MonoBehaviour
	{
		[SerializeField]
		private List<Transform> buttonsPrefabs;

		private void Awake()
		{
			foreach (var buttonPrefab in buttonsPrefabs)
			{
				Instantiate(buttonPrefab, transform);
			}
		}
	}
}
