/*
 * Opens the clear-data window on click. It hides the button when the clear-data config marks the
 * feature unavailable, both at registration and when the config reports a change.
 */
using UnityEngine;
using CalsaLio.Config;
using CalsaLio.Strange;
using CalsaLio.Windows.Factory;

namespace CalsaLio.Settings.ClearData
{
	public class ClearDataButtonMediator : HButtonMediator<ClearDataButton>
	{
		[Inject]
		private WindowFactory windowFactory;
		[Inject]
		private IConfigService configService;
		
		/// <summary>
		/// Fetched from the config service on each access; a null result skips both the
		/// subscription and the check.
		/// </summary>
		private ClearDataConfig Config
		{
			get { return configService.GetConfig<ClearDataConfig>(); }
		}
		
		public override void OnRegister()
		{
			base.OnRegister();
			if (Config != null)
			{
				Config.OnChanged += OnConfigChanged;
				if (!Config.IsAvailable)
					View.Hide(false);
			}
		}
		
		public override void OnRemove()
		{
			if (Config != null)
				Config.OnChanged -= OnConfigChanged;
		}
		
		private void OnConfigChanged(AbstractConfig abstractConfig)
		{
			ClearDataConfig clearDataConfig = (ClearDataConfig)abstractConfig;
			
			// This only hides the button; nothing in this mediator shows it again.
			if (!clearDataConfig.IsAvailable)
				View.Hide(false);
		}
		
		protected override void OnClick()
		{
			var window = windowFactory.CreateWindow<ClearDataWindow>();
			window.Show();
		}
	}
}
