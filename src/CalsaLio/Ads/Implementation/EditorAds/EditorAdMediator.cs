/*
 * Shows the editor ad view only for shows from the "editor" provider. Any completion hides it,
 * whatever the provider. Listeners attach on register and detach on remove.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Signals;
using CalsaLio.Strange;

namespace CalsaLio.Ads.Implementation.EditorAds
{
	public class EditorAdMediator : HMediator<EditorAdView>
	{
		[Inject]
		private OnAdShowSignal onAdShowSignal;
		[Inject]
		private OnAdCompleteSignal onAdCompleteSignal;

		public override void OnRegister()
		{
			onAdShowSignal.AddListener(ShowAd);
			onAdCompleteSignal.AddListener(OnAdComplete);

			// The view starts hidden until a matching show arrives.
			View.Hide();
		}

		private void ShowAd(AdShowData data)
		{
			if (data.provider == "editor")
			{
				View.Show(data.placement);
			}
		}

		private void OnAdComplete(AdResultData data)
		{
			View.Hide();
		}

		public override void OnRemove()
		{
			onAdShowSignal.RemoveListener(ShowAd);
			onAdCompleteSignal.RemoveListener(OnAdComplete);
		}
	}
}
