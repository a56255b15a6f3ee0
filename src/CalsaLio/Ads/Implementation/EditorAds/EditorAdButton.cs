/*
 * Editor test button that carries a placement and the result it will report. Setting Result also
 * updates its label.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Ads.Implementation.EditorAds
{
    public class EditorAdButton : HButton
    {
        [SerializeField]
        private Text resultName;
        
        /// <summary>
        /// EditorAdView.Show sets this placement, and the mediator reads it on click.
        /// </summary>
        public AdPlacement Placement { get; set; }

        private AdResult result;
        public AdResult Result
        {
            get => result;
            set
            {
                result = value;
                resultName.text = result.ToString();
            }
        }
    }
}
