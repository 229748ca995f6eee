// Small working replacement for DOTween's DOTween class, its hidden updater object and its extension methods (settings, control, Transform and Material shortcuts), written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> live = new List<Tween>();
        static DOTweenUpdater updater;

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Register(s);
            return s;
        }

        internal static void Register(Tween t)
        {
            if (updater == null)
            {
                // The previous updater went with its world (or never was): its tweens go too.
                live.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenUpdater>();
            }
            live.Add(t);
        }

        internal static void Detach(Tween t) { live.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (var t in live.ToArray())
            {
                try { t.Advance(dt); }
                catch (Exception e) { t.active = false; Debug.LogException(e); }
            }
            live.RemoveAll(t => !t.active);
        }

        internal static void Forget(DOTweenUpdater u)
        {
            if (u != updater) return;
            live.Clear();
            updater = null;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            var t = new Tweener(target, duration, capture, apply);
            Register(t);
            return t;
        }
    }

    /// <summary>The hidden "[DOTween]" object's component: advances every live tween by scaled game time.</summary>
    public class DOTweenUpdater : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
        void OnDestroy() { DOTween.Forget(this); }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Number of times to play; -1 plays for ever (loops restart).</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.started) t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = true;
            return t;
        }

        /// <summary>Stops the tween where it is and forgets it.</summary>
        public static void Kill(this Tween t)
        {
            if (t != null) t.active = false;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

        /// <summary>
        /// The snapping argument is ignored in this stub, here and in the other shortcuts that take
        /// it, so values are never rounded; in DOTween, snapping set to true rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.position,
                p => target.position = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.localPosition,
                p => target.localPosition = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.localPosition.x, p =>
            {
                var v = target.localPosition;
                v.x = from + (endValue - from) * p;
                target.localPosition = v;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.localPosition.y, p =>
            {
                var v = target.localPosition;
                v.y = from + (endValue - from) * p;
                target.localPosition = v;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = Vector3.one, to = new Vector3(endValue, endValue, endValue);
            return DOTween.To(target, duration, () => from = target.localScale,
                p => target.localScale = Lerp(from, to, p));
        }

        /// <summary>Rotates to the given Euler angles, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, to = endValue;
            return DOTween.To(target, duration, () =>
            {
                from = target.eulerAngles;
                to = new Vector3(from.x + Delta(from.x, endValue.x), from.y + Delta(from.y, endValue.y),
                    from.z + Delta(from.z, endValue.z));
            }, p => target.rotation = Quaternion.Euler(Lerp(from, to, p)));
        }

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Moves to endValue (world) in numJumps hops of height jumpPower, as a Sequence.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            if (numJumps < 1) numJumps = 1;
            Vector3 from = Vector3.zero;
            var move = DOTween.To(target, duration, () => from = target.position, p =>
            {
                float q = p * numJumps;
                q -= (float)Math.Floor(q);
                if (p >= 1f) q = 0f;
                target.position = Lerp(from, endValue, p) + new Vector3(0f, jumpPower * 4f * q * (1f - q), 0f);
            }).SetEase(Ease.Linear);
            return DOTween.Sequence().Append(move);
        }

        /// <summary>Fades the material's colour alpha.</summary>
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.color.a, p =>
            {
                var c = target.color;
                c.a = from + (endValue - from) * p;
                target.color = c;
            });
        }
    }
}
