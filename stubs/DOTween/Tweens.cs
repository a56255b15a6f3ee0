// Stand-in for DG.Tweening (DOTween): tweens, sequences, eases and loops, driven by the simulated frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only these ten eases exist here, while DOTween's Ease has many more curves (Cubic, Expo,
    /// Elastic, Bounce and others). Eval gives Unset and any value it does not list the OutQuad
    /// curve.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal float delay, duration, elapsed, seqPos = -1f;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, active = true, playing = true, started, doneInSeq;
        internal object id, target;
        internal Sequence parent;
        internal TweenCallback onComplete, onStart;

        // A tween is live from creation (autoplay); sequences take their nested tweens off the root list.
        protected Tween() { DOTween.all.Add(this); }

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal bool Dead => target is UnityEngine.Object o && o == null;

        internal void Advance(float dt)
        {
            if (!playing) return;
            if (Dead) { Kill(); return; }
            elapsed += dt;
            if (elapsed < delay) return;
            float p = elapsed - delay;
            if (p >= Full) Finish(); else Render(p);
        }

        // Renders position p (0..Full, delay excluded).
        internal void Render(float p)
        {
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            int li = 0;
            float e = 1f;
            if (p >= Full && loops > 0) li = loops - 1;
            else if (duration > 0)
            {
                li = (int)(p / duration);
                e = (p - li * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && li % 2 == 1) e = 1f - e;
            Apply(e, li);
        }

        internal void Finish()
        {
            Render(Full);
            Kill();
            onComplete?.Invoke();
        }

        internal void Complete()
        {
            if (active && loops >= 0 && parent == null) Finish();
        }

        internal void Kill()
        {
            active = false;
            DOTween.all.Remove(this);
        }

        internal abstract void Startup();
        internal abstract void Apply(float t, int loop);

        internal static float Eval(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void DoFrom();
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> get;
        private readonly DOSetter<T> set;
        private readonly Func<T, T, float, T> lerp;
        private T start, end;
        private bool from;

        public TweenerCore(object target, DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        // From(): the current value becomes the end, the given end value is applied at once.
        internal override void DoFrom()
        {
            start = end;
            end = get();
            from = true;
            set(start);
        }

        internal override void Startup()
        {
            if (!from) start = get();
        }

        internal override void Apply(float t, int loop)
        {
            float e = Eval(ease, t);
            set(lerp(start, end, loopType == LoopType.Incremental ? loop + e : e));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(Tween t, float at)> items = new List<(Tween, float)>();
        private float lastAt;
        private int lastLoop;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(lastAt, t);

        public Sequence Insert(float at, Tween t)
        {
            if (t == null) return this;
            DOTween.all.Remove(t);
            t.parent = this;
            items.Add((t, at));
            lastAt = at;
            duration = Math.Max(duration, at + t.delay + t.Full);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float t, int loop)
        {
            if (loop != lastLoop)
            {
                if (loop > lastLoop) Drive(duration, false);
                foreach (var it in items) it.t.doneInSeq = false;
                if (loopType != LoopType.Yoyo) Drive(0f, true);
                lastLoop = loop;
            }
            Drive(Eval(ease, t) * duration, false);
        }

        // Nested tweens are rendered at their local time (their delays are part of their slots),
        // only when that time changes; a rewind renders them in reverse order.
        private void Drive(float pos, bool reverse)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var (t, at) = items[reverse ? items.Count - 1 - i : i];
                float local = pos - at - t.delay, full = t.Full;
                float c = Math.Max(0f, Math.Min(local, full));
                if (local < 0 && !t.started || t.started && c == t.seqPos || t.Dead) continue;
                t.Render(c);
                t.seqPos = c;
                if (local >= full && !t.doneInSeq)
                {
                    t.doneInSeq = true;
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> all = new List<Tween>();

        /// <summary>
        /// DOTween steps its tweens from the Update of its own hidden component. Here they advance
        /// only when the engine raises TweenStep, and each tween takes the unscaled or the scaled
        /// delta, as chosen by SetUpdate.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            UnityEngine.Engine.TweenStep += (scaled, unscaled) =>
            {
                foreach (var t in all.ToArray())
                    if (t.active) t.Advance(t.unscaled ? unscaled : scaled);
            };
            UnityEngine.Engine.Resetting += () =>
            {
                foreach (var t in all) t.active = false;
                all.Clear();
            };
        }

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in all.ToArray())
            {
                if (!t.active || !(t == targetOrId || Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) continue;
                if (complete) t.Complete();
                t.Kill();
                n++;
            }
            return n;
        }

        internal static int Complete(object targetOrId)
        {
            int n = 0;
            foreach (var t in all.ToArray())
                if (t.active && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) { t.Complete(); n++; }
            return n;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static Tweener ToAlpha(DOGetter<UnityEngine.Color> getter, DOSetter<UnityEngine.Color> setter, float endValue, float duration) =>
            To(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.DoFrom(); return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Complete();
            t.Kill();
        }

        public static void Complete(this Tween t) => t?.Complete();
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;
        public static float Duration(this Tween t, bool includeLoops = true) =>
            !includeLoops ? t.duration : t.Full;
    }
}
