// Stand-in for DOTween (DG.Tweening): the DO... shortcuts that start a tween on an engine object,
// the chained settings (SetEase, SetDelay, SetLoops, OnComplete, SetAs) and TweenParams.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, () => Floats(target.color), v => target.color = ToColor(v), Floats(endValue), duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, () => Floats(target.color), v => target.color = ToColor(v), Floats(endValue), duration);
        }

        public static Tweener DOPivot(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.pivot.x, target.pivot.y }, v => target.pivot = new Vector2(v[0], v[1]), new[] { endValue.x, endValue.y }, duration);
        }

        /// <summary>
        /// Scales uniformly: x, y and z all go to endValue.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.localScale.x, target.localScale.y, target.localScale.z }, v => target.localScale = new Vector3(v[0], v[1], v[2]), new[] { endValue, endValue, endValue }, duration);
        }

        public static Tweener DOFarClipPlane(this Camera target, float endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.farClipPlane }, v => target.farClipPlane = v[0], new[] { endValue }, duration);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.fieldOfView }, v => target.fieldOfView = v[0], new[] { endValue }, duration);
        }

        public static Tweener DONearClipPlane(this Camera target, float endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.nearClipPlane }, v => target.nearClipPlane = v[0], new[] { endValue }, duration);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.orthographicSize }, v => target.orthographicSize = v[0], new[] { endValue }, duration);
        }

        static float[] Floats(Color color)
        {
            return new[] { color.r, color.g, color.b, color.a };
        }

        /// <summary>
        /// Built by hand, unclamped, so eases that overshoot keep their overshoot.
        /// </summary>
        static Color ToColor(float[] v)
        {
            return new Color(v[0], v[1], v[2], v[3]);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => Set(tween, t => t.ease = EaseFactory.Of(ease));

        public static T SetEase<T>(this T tween, AnimationCurve curve) where T : Tween => Set(tween, t => t.ease = EaseFactory.Of(curve));

        public static T SetEase<T>(this T tween, EaseFunction ease) where T : Tween => Set(tween, t => t.ease = ease);

        public static T SetDelay<T>(this T tween, float delay) where T : Tween => Set(tween, t => t.delay = delay);

        /// <summary>
        /// loops -1 plays forever; 0 plays once, as 1 does.
        /// </summary>
        public static Tweener SetLoops(this Tweener tween, int loops, LoopType loopType) => Set(tween, Loops(loops, loopType));

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween => Set(tween, t => t.onComplete = action);

        public static T SetAs<T>(this T tween, TweenParams tweenParams) where T : Tween => Set(tween, tweenParams.ApplyTo);

        internal static Action<Tween> Loops(int loops, LoopType loopType)
        {
            return t =>
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            };
        }

        static T Set<T>(T tween, Action<Tween> setting) where T : Tween
        {
            setting(tween);
            return tween;
        }
    }

    /// <summary>
    /// Settings gathered ahead and copied onto a tween by SetAs, in the order they were given.
    /// </summary>
    public class TweenParams
    {
        readonly List<Action<Tween>> settings = new List<Action<Tween>>();

        public TweenParams SetDelay(float delay) => Add(t => t.delay = delay);

        /// <summary>
        /// The flag is stored, but in this stub a finished tween is always dropped from play,
        /// unlike DOTween, where autoKill false keeps it alive so it can be replayed.
        /// </summary>
        public TweenParams SetAutoKill(bool autoKillOnCompletion = true) => Add(t => t.autoKill = autoKillOnCompletion);

        /// <summary>
        /// The duration becomes a speed, in units per second.
        /// </summary>
        public TweenParams SetSpeedBased(bool isSpeedBased = true) => Add(t => t.speedBased = isSpeedBased);

        /// <summary>
        /// The end value becomes start value + end value.
        /// </summary>
        public TweenParams SetRelative(bool isRelative = true) => Add(t => t.relative = isRelative);

        public TweenParams OnComplete(TweenCallback action) => Add(t => t.onComplete = action);

        public TweenParams SetLoops(int loops, LoopType loopType) => Add(TweenSettingsExtensions.Loops(loops, loopType));

        public TweenParams SetId(object id) => Add(t => t.id = id);

        public TweenParams SetEase(Ease ease) => Add(t => t.ease = EaseFactory.Of(ease));

        public TweenParams SetEase(AnimationCurve curve) => Add(t => t.ease = EaseFactory.Of(curve));

        public TweenParams SetEase(EaseFunction ease) => Add(t => t.ease = ease);

        /// <summary>
        /// Every update type advances with the frame loop here; time scale is not modelled.
        /// </summary>
        public TweenParams SetUpdate(UpdateType updateType, bool isIndependentUpdate = false) => Add(t => t.updateType = updateType);

        internal void ApplyTo(Tween tween)
        {
            foreach (var setting in settings)
            {
                setting(tween);
            }
        }

        TweenParams Add(Action<Tween> setting)
        {
            settings.Add(setting);
            return this;
        }
    }
}
