using UnityEngine;
using Vil.Components;

namespace Hundred.Dooo
{
    /// <summary>
    /// Dial turned by the mouse held between radiusMin and radiusMax from the centre; the value is
    /// the turn, a full counter-clockwise turn adding 1.
    /// </summary>
    public class RotateInput : Interactable
    {
        protected Vector3 position;

        [SerializeField]
        protected float radiusMin;

        [SerializeField]
        protected float radiusMax;

        protected float previous;
        protected float angle;
        protected float turn;

        /// <summary>
        /// Degrees to value.
        /// </summary>
        protected float perDegree = 1f / 360f;

        private void Update()
        {
            CallUpdate();
        }

        protected virtual void CallUpdate()
        {
            if (HundredInput.IsGame())
            {
                if (Input.GetMouseButton(0))
                {
                    position = HundredInput.Position(transform, Input.mousePosition);
                    float direction = Utils.MathUtil.PointDirection(transform.position, position);

                    if (!pressed)
                    {
                        float distance = Utils.MathUtil.Length(position, transform.position);

                        if (distance > radiusMin && distance < radiusMax)
                        {
                            // Grabbing moves angle to the pointer without turning the dial.
                            pressed = true;
                            previous = Utils.MathUtil.GetAngle(angle, direction);
                            angle = direction;
                        }
                    }
                    else
                    {
                        // previous is the angle change since the last frame.
                        previous = Utils.MathUtil.GetAngle(angle, direction);
                        angle += previous;
                        turn += previous * perDegree;
                    }
                }
                else
                {
                    pressed = false;
                }
            }
        }

        public override float GetValue()
        {
            return turn;
        }

        public override void SetValue(float value)
        {
            turn = value;
        }
    }
}
