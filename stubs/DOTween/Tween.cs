// Stand-in for DOTween (DG.Tweening): tweens (one property of one target from its start value to
// an end value) and sequences (tweens and callbacks placed on one timeline).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay;
        internal EaseFunction ease;
        internal TweenCallback onComplete;
        internal bool autoKill = true;
        internal object id;
        internal UpdateType updateType;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative;
        internal bool speedBased;
        internal bool killed;
        internal bool complete;
        float elapsed;

        internal Tween(EaseFunction ease)
        {
            this.ease = ease;
            DOTween.Add(this);
        }

        /// <summary>
        /// The length without the delay; endless loops give infinity.
        /// </summary>
        public abstract float Duration(bool includeLoops = true);

        /// <summary>
        /// Shows the state at time (seconds past the delay); true once the end is reached.
        /// </summary>
        internal abstract bool Render(float time);

        public void Kill()
        {
            killed = true;
        }

        internal void Tick(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
        }

        /// <summary>
        /// Moves to time (seconds since the tween was placed, delay included). Nothing happens
        /// before the delay has passed; OnComplete runs once, at the end.
        /// </summary>
        internal void Goto(float time)
        {
            if (killed || complete || time < delay)
            {
                return;
            }
            if (Render(time - delay))
            {
                complete = true;
                onComplete?.Invoke();
            }
        }
    }

    /// <summary>
    /// Tweens a value held as floats (a color's r, g, b, a; a vector's x, y, z; a single float).
    /// </summary>
    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<float[]> getter;
        readonly Action<float[]> setter;
        readonly float[] endValue;
        float duration;
        float[] start;
        float[] change;

        internal Tweener(UnityEngine.Object target, Func<float[]> getter, Action<float[]> setter, float[] endValue, float duration)
            : base(EaseFactory.Of(Ease.OutQuad))
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        public override float Duration(bool includeLoops = true)
        {
            if (!includeLoops)
            {
                return duration;
            }
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        internal override bool Render(float time)
        {
            if (target == null)
            {
                killed = true;
                return false;
            }
            if (start == null)
            {
                Startup();
            }
            var done = loops >= 0 && time >= duration * loops;
            var loop = done ? loops - 1 : duration > 0f ? (int)(time / duration) : 0;
            var t = done ? duration : time - loop * duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = duration - t;
            }
            var eased = duration > 0f ? ease(t, duration, 1.70158f, 0f) : 1f;
            if (loopType == LoopType.Incremental)
            {
                eased += loop;
            }
            var value = new float[start.Length];
            for (var i = 0; i < value.Length; i++)
            {
                value[i] = start[i] + change[i] * eased;
            }
            setter(value);
            return done;
        }

        /// <summary>
        /// Reads the start value when the tween starts playing, after its delay.
        /// </summary>
        void Startup()
        {
            start = getter();
            change = new float[start.Length];
            var distance = 0f;
            for (var i = 0; i < start.Length; i++)
            {
                change[i] = relative ? endValue[i] : endValue[i] - start[i];
                distance += change[i] * change[i];
            }
            if (speedBased)
            {
                // The duration was given in units per second.
                duration = MathF.Sqrt(distance) / duration;
            }
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        float end;

        internal Sequence()
            : base(EaseFactory.Of(Ease.Linear))
        {
        }

        /// <summary>
        /// Places tween at atPosition; its delay counts inside the sequence.
        /// </summary>
        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            items.Add(new Item { at = atPosition, tween = tween });
            end = MathF.Max(end, atPosition + tween.delay + tween.Duration());
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { at = atPosition, callback = callback });
            end = MathF.Max(end, atPosition);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            end += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(end, callback);
        }

        public override float Duration(bool includeLoops = true)
        {
            return end;
        }

        /// <summary>
        /// Items are played in the order they were placed; at the end every tween is finished
        /// and every callback has run.
        /// </summary>
        internal override bool Render(float time)
        {
            var done = time >= end;
            var local = done ? end : ease(time, end, 1.70158f, 0f) * end;
            foreach (var item in items.ToArray())
            {
                if (!done && local < item.at)
                {
                    continue;
                }
                if (item.tween != null)
                {
                    item.tween.Goto(done ? float.PositiveInfinity : local - item.at);
                }
                else if (item.callback != null)
                {
                    var callback = item.callback;
                    item.callback = null;
                    callback();
                }
            }
            return done;
        }
    }
}
