/*
 * Dispatches the clear-data signal, then disables the button so the request cannot be sent twice.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
	public class ConfirmClearDataButtonMediator : HButtonMediator<ConfirmClearDataButton> 
	{
		[Inject]
		private ClearDataSignal clearDataSignal;

		protected override void OnClick()
		{
			clearDataSignal.Dispatch();
			View.DisableButton();
		}
	}
}
