/*
 * Shows a Custom rewarded ad and reports success to the injected callback. While the ad runs, the
 * command retains itself; the completion handler releases it.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Strange;
using CalsaLio.Utils.Extensions;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Commands
{
	public class ShowCustomAdCommand : HCommand
	{
		[Inject]
		private UnityAction<bool> customAction;

		[Inject]
		private IFullscreenAdsModel fullscreenAdsModel;

		public override void Execute()
		{
			// The listener is attached before the show request because a completion can be
			// dispatched inside TryShowAd itself, either in the editor or when ads are disabled.
			fullscreenAdsModel.OnAdComplete.AddListener(OnAdComplete);

			if (fullscreenAdsModel.TryShowAd(AdPlacement.Custom))
			{
				Retain();
			}
			else
			{
				customAction.Dispatch(false);
				Clean();
			}
		}

		private void OnAdComplete(AdResultData resultData)
		{
			// Other placements' completions pass through, leaving the command waiting.
			if (resultData.placement == AdPlacement.Custom)
			{
				// Only Finished counts as success; any other result reports false.
				var isSuccess = resultData.result == AdResult.Finished;
				customAction.Dispatch(isSuccess);
				Clean();
				Release();
			}
		}

		private void Clean()
		{
			customAction = null;
			fullscreenAdsModel.OnAdComplete.RemoveListener(OnAdComplete);
		}
	}
}
