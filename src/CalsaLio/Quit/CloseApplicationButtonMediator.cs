/*
 * Quits the application when the close button is clicked.
 */
using UnityEngine;
using CalsaLio.Strange;

namespace CalsaLio.Quit
{
	public class CloseApplicationButtonMediator : HButtonMediator<CloseApplicationButton>
	{
		protected override void OnClick()
		{
			Application.Quit();
		}
	}
}
