/*
 * Each LateUpdate projects the target's world position to screen pixels through Camera.main. The
 * images are enabled only when that point lies outside the screen; then the indicator is clamped
 * edgeOffset pixels inside the edges and its background is turned to point from the screen centre
 * towards the target. SetTarget runs one update at once, so the indicator has its place before the
 * first frame; SetGraphics applies an IndicatorSet's colour and sprite.
 */
using Planes.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Planes.UI
{
    // Screen-space arrow for a plane out of view: kept at the screen edge towards it, hidden while
    // the plane is on screen, back to the pool (inactive) once the plane is gone.
    public class OffscreenIndicator : MonoBehaviour
    {
        [SerializeField] private Image background;
        [SerializeField] private Image foreground;
        [SerializeField] private float edgeOffset = 60f;

        private GameObject target;

        public void SetTarget(GameObject target)
        {
            this.target = target;
            LateUpdate();
        }

        public void SetGraphics(IndicatorSet set)
        {
            background.color = set.BackgroundColor;
            foreground.sprite = set.Foreground;
        }

        private void LateUpdate()
        {
            if (target == null || !target.activeInHierarchy)
            {
                // Once inactive, LateUpdate no longer runs until something activates the object
                // again.
                gameObject.SetActive(false);
                return;
            }

            Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
            bool isOffscreen = point.x < 0f || point.x > Screen.width || point.y < 0f || point.y > Screen.height;
            background.enabled = isOffscreen;
            foreground.enabled = isOffscreen;
            if (!isOffscreen)
            {
                return;
            }

            Vector3 center = new Vector3(Screen.width, Screen.height) / 2f;
            // The position is in screen pixels. For example, on a 1080x1920 screen with offset 60,
            // a point at (-300, 2500) is placed at (60, 1860).
            transform.position = new Vector3(Mathf.Clamp(point.x, edgeOffset, Screen.width - edgeOffset), Mathf.Clamp(point.y, edgeOffset, Screen.height - edgeOffset), 0f);
            // GetAngleByVector subtracts 90 from the atan2 angle, so a target straight right of
            // centre gives -90 degrees and the background's up axis points right.
            background.transform.rotation = Quaternion.Euler(0f, 0f, DevUtils.GetAngleByVector(point - center));
        }
    }
}
