using CalsaLio.Ads.API.Data;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CalsaLio.Ads.Implementation.EditorAds
{
	public class EditorAdView : View
	{
		[SerializeField]
		private EditorAdButton buttonPrefab;
		[SerializeField]
		private Transform buttonsContainer;

		protected override void Awake()
		{
			// The editor test ads exist only in the editor; a player build removes the view.
			if (Application.isEditor)
			{
				base.Awake();
				return;
			}
			Destroy(gameObject);
		}

		public void Show(AdPlacement placement)
		{
			// This runs first because GetComponentsInChildren skips inactive objects by default.
			gameObject.SetActive(true);

			var buttons = buttonsContainer.GetComponentsInChildren<EditorAdButton>();
			foreach (var button in buttons)
			{
				button.Placement = placement;
			}
		}
		
		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
