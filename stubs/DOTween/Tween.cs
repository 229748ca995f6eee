// Small working replacement for DOTween's Tween, Tweener, Sequence, TweenCallback and Ease, written from the game's calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The easing curves the game asks for; Tweeners default to OutQuad.</summary>
    public enum Ease { Linear, OutQuad, InCubic, InOutBack }

    /// <summary>
    /// A timed change. Tweens play by themselves from the next update on, loop as many times
    /// as set (-1: for ever), and are killed when they end or when their target was destroyed.
    /// </summary>
    public abstract class Tween
    {
        internal bool active = true;   // false once killed or completed
        internal bool playing = true;  // autoplay
        internal bool started;         // start values captured
        internal float duration;       // one loop
        internal int loops = 1;
        internal int loopIndex;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Sequence parent;

        internal float FullDuration
        {
            get
            {
                if (duration <= 0f) return 0f;
                return loops < 0 ? float.PositiveInfinity : duration * loops;
            }
        }

        internal Tween Root
        {
            get { Tween t = this; while (t.parent != null) t = t.parent; return t; }
        }

        internal virtual bool TargetLost() { return false; }
        internal abstract void Startup();
        /// <summary>Shows the state at time t (0..duration) of the current loop.</summary>
        internal abstract void Render(float t);
        /// <summary>Goes back to the state at the start of a loop.</summary>
        internal abstract void Rewind();

        /// <summary>Called by the updater (top-level tweens only).</summary>
        internal void Advance(float dt)
        {
            if (!active || !playing) return;
            if (TargetLost()) { active = false; return; }
            elapsed += dt;
            float full = FullDuration;
            bool done = elapsed >= full;
            GotoTime(done ? full : elapsed);
            if (done) active = false;
        }

        /// <summary>Moves to time t since the start, loops included.</summary>
        internal void GotoTime(float t)
        {
            if (!started) { started = true; Startup(); }
            int loop = 0;
            float lt = 0f;
            if (duration > 0f)
            {
                loop = (int)(t / duration);
                lt = t - loop * duration;
                if (loops >= 0 && loop >= loops) { loop = loops - 1; lt = duration; }
            }
            while (loopIndex < loop)
            {
                Render(duration);
                if (!Root.active) return;
                Rewind();
                loopIndex++;
            }
            Render(lt);
        }

        internal static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InCubic: return x * x * x;
                case Ease.InOutBack:
                    {
                        const float s = 1.70158f * 1.525f;
                        if (x < 0.5f) { float u = 2f * x; return 0.5f * u * u * ((s + 1f) * u - s); }
                        float v = 2f * x - 2f;
                        return 0.5f * (v * v * ((s + 1f) * v + s) + 2f);
                    }
                default: return x * (2f - x); // OutQuad
            }
        }
    }

    /// <summary>A tween of one value of one target, made by the shortcuts.</summary>
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Action capture;
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.capture = capture;
            this.apply = apply;
        }

        internal override bool TargetLost() { return target == null; }
        internal override void Startup() { capture(); }
        internal override void Render(float t)
        {
            float x = duration > 0f ? Math.Min(1f, t / duration) : 1f;
            apply(Evaluate(ease, x));
        }
        internal override void Rewind() { if (started) apply(0f); }
    }

    /// <summary>A timeline of tweens, intervals and callbacks; plays by itself like a tween.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            DOTween.Detach(t);
            t.parent = this;
            items.Add(new Item { at = duration, tween = t });
            float d = t.FullDuration;
            duration += float.IsInfinity(d) ? t.duration : d;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            if (callback != null) items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (var it in items) it.at += interval;
            duration += interval;
            return this;
        }

        internal override void Startup() { }

        internal override void Render(float t)
        {
            Tween root = Root;
            foreach (var it in items)
            {
                if (it.done || t < it.at) continue;
                if (it.callback != null)
                {
                    it.done = true;
                    it.callback();
                }
                else
                {
                    if (it.tween.TargetLost()) { root.active = false; return; }
                    float local = t - it.at, full = it.tween.FullDuration;
                    if (local >= full) { it.tween.GotoTime(full); it.done = true; }
                    else it.tween.GotoTime(local);
                }
                if (!root.active) return;
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var it = items[i];
                it.done = false;
                if (it.tween != null && it.tween.started)
                {
                    it.tween.loopIndex = 0;
                    it.tween.Rewind();
                }
            }
        }
    }
}
