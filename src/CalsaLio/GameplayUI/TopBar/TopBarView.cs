/*
 * Top bar whose visibility is its game object's active state.
 */
using strange.extensions.mediation.impl;

namespace CalsaLio.GameplayUI.TopBar
{
    public class TopBarView : View
    {
        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }
    }
}
