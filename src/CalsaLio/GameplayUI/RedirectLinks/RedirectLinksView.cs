/*
 * Button that carries a link URL set in the editor; an empty URL means no link.
 */
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.GameplayUI.RedirectLinks
{
    public class RedirectLinksView : HButton
    {
        [SerializeField] private string url;

        public string Url => url;
    }
}
