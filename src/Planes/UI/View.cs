/*
 * A screen shown and hidden by switching its GameObject's active state.
 */
using UnityEngine;

namespace Planes.UI
{
    public class View : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
