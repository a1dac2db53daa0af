/*
 * Multi-touch form of RotateInput that tracks one finger by fingerId and turns its circling around
 * this object into angle and turn. A finger is captured when it touches inside the ring between
 * radiusMin and radiusMax. After that, each frame CalculateMulti measures the angle from angle to
 * the finger's current direction. That change is added to angle and, scaled by perDegree, to turn.
 * When the tracked finger lifts or all touches end, pressed goes false and fingerId returns to -1.
 */
using Hundred.Dooo;
using UnityEngine;

namespace Hundred.Elbenia
{
    public class MultiRotateInput : RotateInput
    {
        private Vector3 pointer;

        /// <summary>
        /// -1 while no finger is captured.
        /// </summary>
        private int fingerId = -1;

        protected override void CallUpdate()
        {
            if (HundredInput.IsGame())
            {
                if (Input.touchCount > 0)
                {
                    if (fingerId == -1)
                    {
                        for (int i = 0, count = Input.touchCount; i < count; i++)
                        {
                            Touch touch = Input.GetTouch(i);

                            // position is the inherited field, so the last touch examined stays in
                            // it even when that touch is outside the ring.
                            position = HundredInput.Position(transform, touch.position);
                            float distance = Utils.MathUtil.Length(position, transform.position);

                            if (distance > radiusMin && distance < radiusMax)
                            {
                                pressed = true;
                                // On capture angle jumps straight to the finger's direction and
                                // turn is left unchanged, so rotation is counted only from the
                                // touch point onward.
                                previous = Utils.MathUtil.GetAngle(angle, Utils.MathUtil.PointDirection(transform.position, position));
                                angle = Utils.MathUtil.PointDirection(transform.position, position);
                                fingerId = touch.fingerId;
                            }
                        }
                    }
                    else if (pressed)
                    {
                        bool found = false;

                        for (int i = 0, count = Input.touchCount; i < count; i++)
                        {
                            Touch touch = Input.GetTouch(i);

                            if (touch.fingerId == fingerId)
                            {
                                found = true;
                                pointer = touch.position;
                                // CalculateMulti stores the angle change since the last frame in
                                // previous, which then advances angle and scales turn by perDegree.
                                CalculateMulti();
                                angle += previous;
                                turn += previous * perDegree;
                                previous += 0.01f;
                            }
                        }

                        // pressed follows whether the tracked finger was found this frame.
                        pressed = found;

                        if (!pressed)
                        {
                            fingerId = -1;
                        }
                    }
                }
                else
                {
                    pressed = false;
                    fingerId = -1;
                }
            }
        }

        /// <summary>
        /// Reads the stored pointer rather than a Touch, so CallUpdate must set pointer before
        /// calling this.
        /// </summary>
        protected void CalculateMulti()
        {
            position = HundredInput.Position(transform, pointer);
            previous = Utils.MathUtil.GetAngle(angle, Utils.MathUtil.PointDirection(transform.position, position));
        }
    }
}
