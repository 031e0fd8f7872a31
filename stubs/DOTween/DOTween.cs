// Stand-in for DOTween (DG.Tweening): tweens and sequences, advanced by the engine's frame loop through DOTween.ManualUpdate.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutSine, OutBack }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class DOTween
    {
        // Running top-level tweens in creation order; tweens inside a sequence are driven by it and are not listed.
        static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
                if (t.active) t.Update(deltaTime);
        }

        public static void KillAll()
        {
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }
        internal static void Detach(Tween t) => tweens.Remove(t);

        // Kills every running tween whose own target is target (a sequence has one only through SetTarget;
        // the tweens inside a sequence are not reached); complete = jump to the end first.
        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.Has(target)) continue;
                n++;
                if (complete) t.Complete(); else t.Kill();
            }
            return n;
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal UnityEngine.GameObject link;
        internal float duration, delay, elapsed;
        internal int loops = 1; // -1: forever
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true, done;

        internal abstract float Span { get; } // one loop, without the delay
        internal float Length => delay + Span * (loops < 0 ? 1 : loops);
        internal bool Has(object t) => target == t;
        internal abstract bool Dead { get; }
        // Shows the state at time (since creation, delay included); time >= Length (finite loops) is the end state.
        internal abstract void Render(float time);
        internal virtual void Rewind() => done = false;

        internal void Update(float dt)
        {
            if (Dead || (!(link is null) && link == null)) { Kill(); return; }
            elapsed += dt;
            if (loops >= 0 && elapsed >= Length) Complete();
            else Render(elapsed);
        }

        internal void Kill() { active = false; DOTween.Detach(this); }

        internal void Complete()
        {
            Kill();
            if (loops < 0 || Dead) return;
            Render(Length);
            done = true;
            Fire(onComplete);
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }

        internal static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutBack: { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
                default: return t * (2 - t); // OutQuad
            }
        }
    }

    // A tween of one target; startup reads the start value when the tween starts running and returns the
    // setter of the eased progress (0..1), so every loop restarts from that first start value.
    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override float Span => duration;
        internal override bool Dead => target is UnityEngine.Object o && o == null;

        internal override void Render(float time)
        {
            if (time < delay || Dead) return;
            if (apply == null) apply = startup();
            float p = duration <= 0 || (loops >= 0 && time >= Length) ? 1 : (time - delay) % duration / duration;
            apply(Evaluate(ease, p));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> entries = new List<(float, Tween)>();
        float lastStart;
        int iteration;

        internal Sequence() => ease = Ease.Linear;

        public Sequence Append(Tween t) => Insert(Span, t);
        public Sequence Join(Tween t) => Insert(lastStart, t);

        Sequence Insert(float at, Tween t)
        {
            DOTween.Detach(t);
            if (t.loops < 0) t.loops = 1; // no endless tween inside a sequence
            entries.Add((at, t));
            lastStart = at;
            return this;
        }

        internal override float Span
        {
            get
            {
                float d = 0;
                foreach (var e in entries) d = Math.Max(d, e.start + e.tween.Length);
                return d;
            }
        }

        internal override bool Dead => entries.Exists(e => e.tween.Dead);

        internal override void Rewind()
        {
            base.Rewind();
            iteration = 0;
            foreach (var e in entries) e.tween.Rewind();
        }

        internal override void Render(float time)
        {
            if (time < delay) return;
            float d = Span, pos = 0;
            int idx = 0;
            if (loops >= 0 && time >= Length) { idx = loops - 1; pos = d; }
            else if (d > 0)
            {
                idx = (int)((time - delay) / d);
                pos = time - delay - idx * d;
            }
            // Each loop that ended is finished first, then every child starts over from its captured start.
            for (; iteration < idx; iteration++)
            {
                RenderAt(d);
                foreach (var e in entries) e.tween.Rewind();
            }
            RenderAt(pos >= d ? d : d * Evaluate(ease, pos / d));
        }

        void RenderAt(float pos)
        {
            foreach (var (start, t) in entries)
            {
                if (pos < start || t.done) continue;
                bool end = pos >= start + t.Length;
                t.Render(end ? t.Length : pos - start);
                if (end) { t.done = true; Fire(t.onComplete); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        // Killed once the linked object is destroyed.
        public static T SetLink<T>(this T t, UnityEngine.GameObject gameObject) where T : Tween { t.link = gameObject; return t; }
    }
}
