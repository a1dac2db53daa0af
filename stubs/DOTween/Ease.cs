// Stand-in for DOTween (DG.Tweening): the eases (Penner's easing equations) and EaseFactory.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
    }

    public static class EaseFactory
    {
        /// <summary>
        /// The ease held still between frames of a motionFps animation: the value moves
        /// motionFps times per second, and reaches the end value at the end.
        /// </summary>
        public static EaseFunction StopMotion(int motionFps, Ease ease)
        {
            return (time, duration, overshootOrAmplitude, period) =>
            {
                if (time < duration)
                {
                    time = MathF.Floor(time * motionFps) / motionFps;
                }
                return Evaluate(ease, time / duration);
            };
        }

        internal static EaseFunction Of(Ease ease)
        {
            return (time, duration, overshootOrAmplitude, period) => Evaluate(ease, time / duration);
        }

        internal static EaseFunction Of(UnityEngine.AnimationCurve curve)
        {
            return (time, duration, overshootOrAmplitude, period) => curve.Evaluate(time / duration);
        }

        /// <summary>
        /// The eased value at t (0..1): 0 at the start, 1 at the end, overshooting for Back and
        /// Elastic. Each family's Out is its In played backwards, 1 - In(1 - t), and its InOut is
        /// In over the first half and Out over the second.
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Linear)
            {
                return t;
            }
            // The enum lists the families in threes: In, Out, InOut.
            var family = ((int)ease - 1) / 3;
            switch (((int)ease - 1) % 3)
            {
                case 0: return In(family, t, false);
                case 1: return 1f - In(family, 1f - t, false);
                default: return t < 0.5f ? In(family, 2f * t, true) / 2f : 1f - In(family, 2f - 2f * t, true) / 2f;
            }
        }

        /// <summary>
        /// Penner's In equations: Sine, Quad to Quint, Expo, Circ, Elastic (amplitude 1), Back
        /// (overshoot 1.70158) and Bounce. InOut eases use the longer elastic period and the
        /// larger overshoot, as Penner's do.
        /// </summary>
        static float In(int family, float t, bool inOut)
        {
            switch (family)
            {
                case 0:
                    return 1f - MathF.Cos(t * MathF.PI / 2f);
                case 1:
                case 2:
                case 3:
                case 4:
                    return MathF.Pow(t, family + 1);
                case 5:
                    return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
                case 6:
                    return 1f - MathF.Sqrt(1f - t * t);
                case 7:
                    var period = inOut ? 0.45f : 0.3f;
                    return t <= 0f ? 0f : t >= 1f ? 1f
                        : -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1f - period / 4f) * 2f * MathF.PI / period);
                case 8:
                    var overshoot = inOut ? 1.70158f * 1.525f : 1.70158f;
                    return t * t * ((overshoot + 1f) * t - overshoot);
                default:
                    return 1f - OutBounce(1f - t);
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
            {
                return n * t * t;
            }
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
