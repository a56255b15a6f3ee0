// Stand-in for DG.Tweening (DOTween): the shortcut extensions (transform, camera, UI and sprite modules).
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly Func<float, float, float, float> LF = (a, b, t) => a + (b - a) * t;
        private static readonly Func<Vector3, Vector3, float, Vector3> LV = (a, b, t) => a + (b - a) * t;

        private static Tweener F(object target, DOGetter<float> g, DOSetter<float> s, float end, float d) =>
            new TweenerCore<float>(target, g, s, end, d, LF);

        private static Tweener V(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float d) =>
            new TweenerCore<Vector3>(target, g, s, end, d, LV);

        private static float Wrap(float a, float b)
        {
            float d = (b - a) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        private static Tweener Rotate(Transform t, Vector3 end, float d, RotateMode mode, bool local)
        {
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) return t.DOBlendableLocalRotateBy(end, d, mode);
            DOGetter<Vector3> g = () => local ? t.localEulerAngles : t.eulerAngles;
            DOSetter<Vector3> s = v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; };
            if (mode == RotateMode.FastBeyond360) return V(t, g, s, end, d);
            // Fast: the shortest way to the end angles.
            return new TweenerCore<Vector3>(t, g, s, end, d, (a, b, k) =>
                new Vector3(a.x + Wrap(a.x, b.x) * k, a.y + Wrap(a.y, b.y) * k, a.z + Wrap(a.z, b.z) * k));
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float d) => V(t, () => t.localScale, v => t.localScale = v, end, d);
        public static Tweener DOScale(this Transform t, float end, float d) => t.DOScale(new Vector3(end, end, end), d);

        public static Tweener DOMove(this Transform t, Vector3 end, float d, bool snapping = false) =>
            V(t, () => t.position, v => t.position = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, end, d);

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d) => V(t, () => t.localPosition, v => t.localPosition = v, end, d);

        public static Tweener DOLocalMoveY(this Transform t, float end, float d) =>
            F(t, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, end, d);

        public static Tweener DORotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) => Rotate(t, end, d, mode, false);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) => Rotate(t, end, d, mode, true);

        // Blendable tweens add their change since the last render, so several can act on one target.
        public static Tweener DOBlendableLocalRotateBy(this Transform t, Vector3 by, float d, RotateMode mode = RotateMode.Fast)
        {
            var last = Vector3.zero;
            return V(t, () => last, v =>
            {
                var q = Quaternion.Euler(v - last);
                if (mode == RotateMode.WorldAxisAdd) t.rotation = q * t.rotation;
                else t.localRotation = t.localRotation * q;
                last = v;
            }, by, d);
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 by, float d)
        {
            var last = Vector3.zero;
            return V(t, () => last, v => { t.localPosition = t.localPosition + (v - last); last = v; }, by, d);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float end, float d) =>
            F(t, () => t.anchoredPosition.y, y => { var p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, end, d);

        public static Tweener DOOrthoSize(this Camera c, float end, float d) => F(c, () => c.orthographicSize, v => c.orthographicSize = v, end, d);
        public static Tweener DOFade(this CanvasGroup c, float end, float d) => F(c, () => c.alpha, v => c.alpha = v, end, d);
        public static Tweener DOFade(this Graphic g, float end, float d) => Alpha(g, () => g.color, c => g.color = c, end, d);
        public static Tweener DOFade(this SpriteRenderer r, float end, float d) => Alpha(r, () => r.color, c => r.color = c, end, d);

        private static Tweener Alpha(object target, DOGetter<Color> g, DOSetter<Color> s, float end, float d) =>
            F(target, () => g().a, a => { var c = g(); c.a = a; s(c); }, end, d);

        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
        public static int DOComplete(this Component c) => DOTween.Complete(c);
    }
}
