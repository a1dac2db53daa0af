// Stand-in for DOTween (DG.Tweening): the manager that advances every playing tween with the
// engine stand-in's frame loop, plus the small shared types.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// A custom ease: the eased 0..1 value at time (0..duration).
    /// </summary>
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental,
    }

    public enum UpdateType
    {
        Normal,
        Late,
        Fixed,
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        /// <summary>
        /// Hooked once, by the first tween created: tweens advance after each frame's Update and
        /// die with the scene on Host.Reset.
        /// </summary>
        static DOTween()
        {
            Host.Tick += Update;
            Host.Cleared += KillAll;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween tween)
        {
            playing.Add(tween);
        }

        /// <summary>
        /// A tween put in a sequence is advanced by the sequence from then on.
        /// </summary>
        internal static void Remove(Tween tween)
        {
            playing.Remove(tween);
        }

        static void Update(float deltaTime)
        {
            // Tweens created by a callback during this pass start with the next frame.
            foreach (var tween in playing.ToArray())
            {
                tween.Tick(deltaTime);
            }
            playing.RemoveAll(tween => tween.killed || tween.complete);
        }

        static void KillAll()
        {
            foreach (var tween in playing)
            {
                tween.killed = true;
            }
            playing.Clear();
        }
    }
}
