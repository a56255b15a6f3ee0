/*
 * A click reports the button's placement and result as a completed ad from the "editor" provider.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Signals;
using CalsaLio.Strange;

namespace CalsaLio.Ads.Implementation.EditorAds
{
	public class EditorAdButtonMediator : HButtonMediator<EditorAdButton>
	{
		[Inject]
		private OnAdCompleteSignal onAdComplete;

		protected override void OnClick()
		{
			var result = new AdResultData(View.Placement, View.Result, "editor");
			onAdComplete.Dispatch(result);
		}
	}
}
