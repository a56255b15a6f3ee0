/*
 * Opens the view's link on click; a view without a link does nothing.
 */
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.GameplayUI.RedirectLinks
{
    public class RedirectLinksMediator : HButtonMediator<RedirectLinksView>
    {
        protected override void OnClick()
        {
            if (!string.IsNullOrEmpty(View.Url))
            {
                Application.OpenURL(View.Url);
            }
        }
    }
}
