// Stand-in for the DOTween tweening library (not its code): tweens and sequences that advance each
// frame by Time.deltaTime, take their start values when they begin to play, and support the eases,
// loops, speed-based tweens, callbacks and kills that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, OutQuad, InOutQuad }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal bool nested;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased;
        internal TweenCallback onComplete;
        int completedLoops;
        bool complete;

        public bool active { get; private set; } = true;
        public bool playedOnce { get; private set; }
        public float position { get; private set; }

        public bool IsComplete() { return complete; }
        public int CompletedLoops() { return completedLoops; }
        public void Kill() { active = false; }

        internal abstract void Begin();
        internal abstract float Run(float dt);

        internal bool TargetGone
        {
            get { var o = target as UnityEngine.Object; return (object)o != null && o == null; }
        }

        /// <summary>Advances by dt; gives back the time left over once it completes, or -1.</summary>
        internal float Advance(float dt)
        {
            if (!playedOnce)
            {
                playedOnce = true;
                Begin();
            }
            float left = Run(dt);
            if (left < 0) return -1;
            complete = true;
            active = false;
            if (onComplete != null) onComplete();
            return left;
        }

        internal float Loop(float dt, Action<float> apply)
        {
            position += dt;
            while (position >= duration)
            {
                apply(1);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops) return position - duration;
                position -= duration;
                if (duration <= 0) return 0;
            }
            apply(Evaluate(ease, position / duration));
            return -1;
        }

        static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> setup;
        readonly Func<float> measure;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> setup, Func<float> measure = null)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            this.measure = measure;
            DOTween.tweens.Add(this);
        }

        internal override void Begin()
        {
            // A speed-based tween turns its value into a duration here, distance over speed, so a
            // move of 10 units at 5 per second lasts 2 seconds; rotations and fades pass no
            // measure, so once speed-based they get duration 0 and jump to their end on their
            // first frame, unlike DOTween, which reads the value as units or degrees per second
            // for them too.
            if (speedBased) duration = measure == null || duration <= 0 ? 0 : measure() / duration;
            apply = setup();
        }

        internal override float Run(float dt) { return Loop(dt, apply); }
    }

    public class Sequence : Tween
    {
        readonly List<object> items = new List<object>();
        int index;

        internal Sequence() { DOTween.tweens.Add(this); }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            DOTween.tweens.Remove(t);
            items.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(callback);
            return this;
        }

        internal override void Begin() { }

        /// <summary>
        /// The items play one after another and the sequence's own ease and loops are never read,
        /// so SetEase or SetLoops on a Sequence has no effect in this stub, unlike DOTween, which
        /// eases and loops the whole sequence.
        /// </summary>
        internal override float Run(float dt)
        {
            while (index < items.Count)
            {
                var item = items[index];
                if (item is TweenCallback)
                {
                    index++;
                    ((TweenCallback)item)();
                    continue;
                }
                var t = (Tween)item;
                if (t.active && !t.TargetGone)
                {
                    float left = t.Advance(dt);
                    if (left < 0) return -1;
                    dt = left;
                }
                index++;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.active && t.TargetGone) t.Kill();
                try
                {
                    if (t.active) t.Advance(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill();
                }
                if (!t.active) tweens.Remove(t);
            }
        }

        internal static void KillAll()
        {
            foreach (var t in tweens) t.Kill();
            tweens.Clear();
        }

        internal static int Kill(object target)
        {
            var found = tweens.Where(t => t.target == target && t.active).ToList();
            foreach (var t in found) t.Kill();
            return found.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                var from = get();
                var to = end(from);
                return k => set(Vector3.LerpUnclamped(from, to, k));
            }, () => Vector3.Distance(get(), end(get())));
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, () => t.position, v => t.position = v, v => endValue, duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Move(t, () => t.position, v => t.position = v, v => new Vector3(v.x, endValue, v.z), duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, () => t.localPosition, v => t.localPosition = v, v => endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Move(t, () => t.localPosition, v => t.localPosition = v, v => new Vector3(v.x, endValue, v.z), duration);
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return Move(t, () => t.localPosition, v => t.localPosition = v, v => new Vector3(v.x, v.y, endValue), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, () => t.localScale, v => t.localScale = v, v => endValue, duration);
        }

        static Tweener Rotate(Transform t, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Quaternion> get = () => local ? t.localRotation : t.rotation;
            Action<Quaternion> set = q => { if (local) t.localRotation = q; else t.rotation = q; };
            return new Tweener(t, duration, () =>
            {
                var from = get();
                var fromEuler = from.eulerAngles;
                var to = Quaternion.Euler(endValue);
                switch (mode)
                {
                    case RotateMode.FastBeyond360: return k => set(Quaternion.Euler(Vector3.LerpUnclamped(fromEuler, endValue, k)));
                    case RotateMode.LocalAxisAdd: return k => set(from * Quaternion.Euler(endValue * k));
                    default: return k => set(Quaternion.Slerp(from, to, k));
                }
            });
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, true, endValue, duration, mode);
        }

        static readonly System.Random shakeRandom = new System.Random(1);

        /// <summary>
        /// Each frame picks a fresh random offset within strength, scaled down linearly to zero
        /// when fadeOut is set; vibrato, randomness and snapping are ignored, unlike DOTween, which
        /// uses them for the number of shakes, the spread of directions and rounding to whole
        /// values.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener(t, duration, () =>
            {
                var from = t.localPosition;
                return k =>
                {
                    float f = k >= 1 ? 0 : fadeOut ? 1 - k : 1;
                    var r = new Vector3((float)shakeRandom.NextDouble() * 2 - 1, (float)shakeRandom.NextDouble() * 2 - 1, (float)shakeRandom.NextDouble() * 2 - 1);
                    t.localPosition = from + Vector3.Scale(r, strength) * f;
                };
            }).SetEase(Ease.Linear);
        }

        static Tweener Fade(object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = get().a;
                return k => { var c = get(); c.a = from + (endValue - from) * k; set(c); };
            });
        }

        public static Tweener DOFade(this Material m, float endValue, float duration)
        {
            return Fade(m, () => m.color, c => m.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return Fade(g, () => g.color, c => g.color = c, endValue, duration);
        }

        /// <summary>
        /// The complete argument is ignored, so the tweens only stop where they stand and get no
        /// OnComplete, whereas DOTween with complete set first sends them to their end values.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target); }
    }
}
