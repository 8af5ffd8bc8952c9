// Stand-in for DOTween (tweening library): tweens the game starts move their value from start to end
// (linearly) over their duration, advanced each frame by a hidden runner object in the stand-in engine.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum TweenType { Tweener, Sequence, Callback }
    public enum UpdateType { Normal, Late, Fixed }
    public enum AxisConstraint { None, X, Y, Z, W }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal bool started;
        internal abstract void Startup();
        internal abstract void Apply(float t);
    }

    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        public static TweenerCore<float, float, NoOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => To(getter, setter, endValue, duration, (a, b) => a - b, (a, c, t) => a + c * t);

        // Whole numbers: the value is rounded at each step.
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => To(getter, setter, endValue, duration, (a, b) => a - b, (a, c, t) => (int)Math.Round(a + c * (double)t));

        public static TweenerCore<Color, Color, NoOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => To(getter, setter, endValue, duration, (a, b) => a - b, (a, c, t) => a + c * t);

        static TweenerCore<T, T, NoOptions> To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, T> sub, Func<T, T, float, T> eval)
        {
            var t = new TweenerCore<T, T, NoOptions> { getter = getter, setter = setter, endValue = endValue, duration = duration, from = v => v, sub = sub, eval = eval };
            Play(t);
            return t;
        }

        internal static void Play(Tween t)
        {
            if (!runner) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            if (!tweens.Contains(t)) tweens.Add(t);
        }

        class TweenRunner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    try
                    {
                        if (!t.started) { t.Startup(); t.started = true; }
                        t.elapsed += Time.deltaTime;
                        float k = t.duration > 0 ? Math.Min(t.elapsed / t.duration, 1) : 1;
                        t.Apply(k);
                        if (k >= 1) tweens.Remove(t);
                    }
                    catch (Exception e)
                    {
                        // A tween whose target fails (e.g. was destroyed) is killed, the others go on.
                        Debug.LogException(e);
                        tweens.Remove(t);
                    }
                }
            }

            // The runner's world is gone (e.g. the engine was reset): so are its tweens.
            void OnDestroy() => tweens.Clear();
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T pNewValue);

    // T1 is the target's value type, T2 the type the tween interpolates (startValue + changeValue * t).
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal Func<T1, T2> from;
        internal Func<T2, T2, T2> sub;
        internal Func<T2, T2, float, T1> eval;

        internal override void Startup()
        {
            startValue = from(getter());
            changeValue = sub(endValue, startValue);
        }

        internal override void Apply(float t) => setter(eval(startValue, changeValue, t));

        // The Change* calls rewind the tween and play it again from the new values.
        Tweener Restart(float duration)
        {
            changeValue = sub(endValue, startValue);
            if (duration > 0) this.duration = duration;
            elapsed = 0;
            started = true;
            DOTween.Play(this);
            return this;
        }

        public Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            startValue = (T2)newStartValue;
            return Restart(newDuration);
        }

        public Tweener ChangeEndValue(object newEndValue, bool snapStartValue) => ChangeEndValue(newEndValue, -1, snapStartValue);

        // snapStartValue: start again from the target's current value.
        public Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false)
        {
            endValue = (T2)newEndValue;
            if (snapStartValue || !started) startValue = from(getter());
            return Restart(newDuration);
        }

        public Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1)
        {
            startValue = (T2)newStartValue;
            endValue = (T2)newEndValue;
            return Restart(newDuration);
        }

        // Options are not applied here.
        public TweenerCore<T1, T2, TPlugOptions> SetOptions(bool snapping) => this;
        public TweenerCore<T1, T2, TPlugOptions> SetOptions(AxisConstraint axisConstraint, bool snapping) => this;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }

    public struct VectorOptions { }
    public struct QuaternionOptions { }
}
