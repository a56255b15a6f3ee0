/*
 * Signal whose payload callback later receives whether the custom ad finished.
 */
using CalsaLio.Strange;
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Signals
{
	public class ShowCustomAdSignal : HSignal<UnityAction<bool>> { }
}
