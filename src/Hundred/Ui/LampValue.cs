/*
 * Animates one digit Image between colors A and B. Value holds the target digit and previous the
 * digit on screen. When they differ, Idle starts a switch, during which the appearance curve
 * drives the color and the sprite is swapped once the curve drops below threshold. time advances
 * by speed, and the switch ends when it reaches 1. dimmed moves toward dimming at one unit per
 * second and scales the color blend down.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Ui
{
    public class LampValue : LampValueParent
    {
        [SerializeField]
        private Color A;

        [SerializeField]
        private Color B;

        [SerializeField]
        private float speed;

        [SerializeField]
        private AnimationCurve appearance;

        [SerializeField]
        private AnimationCurve idle;

        [SerializeField]
        private Sprite[] digits;

        [SerializeField]
        private float threshold = 0.02f;

        [SerializeField]
        public float dimmed;

        [SerializeField]
        public float dimming;

        [SerializeField]
        private Image current;

        public override void Set(float value)
        {
            previous = value;
            Value = value;
            isSwitching = false;
            // Set shows the digit at once and cancels a running switch; the % 10 keeps a value of
            // 12 on sprite 2.
            current.sprite = digits[Mathf.FloorToInt(previous) % 10];
        }

        private float previous;
        private float time;
        private bool isSwitching;

        private void Start()
        {
            current = GetComponent<Image>();
            // A random starting phase means separate lamps begin their idle pulse at different
            // points.
            time = Random.Range(0f, 1f);
        }

        private void Update()
        {
            time += Time.deltaTime * speed;

            // Steps by deltaTime and snaps once within one step, so going from 0 to 0.9 takes
            // about 0.9 seconds.
            if (Mathf.Abs(dimmed - dimming) > Time.deltaTime)
            {
                dimmed += Mathf.Sign(dimming - dimmed) * Time.deltaTime;
            }
            else
            {
                dimmed = dimming;
            }

            if (isSwitching)
            {
                Switching(time);
            }
            else
            {
                Idle(time);
            }
        }

        public override void Dim()
        {
            dimming = 0.9f;
        }

        public override void UnDim()
        {
            dimming = 0;
        }

        private void Switch()
        {
            time = 0;
            isSwitching = !isSwitching;
        }

        private void Switching(float time)
        {
            if (time >= 1f)
            {
                Switch();
                return;
            }

            float curve = appearance.Evaluate(time % 1f);

            // The sprite changes only while the blend is closest to color A.
            if (curve < threshold)
            {
                previous = Value;
                current.sprite = digits[Mathf.FloorToInt(previous) % 10];
            }

            // dimmed 0.9 leaves a tenth of the blend, so a curve value of 1 gives only a 0.1 mix
            // of B.
            current.color = Color.Lerp(A, B, curve * (1 - dimmed));
        }

        private void Idle(float time)
        {
            if (previous != Value)
            {
                // A new Value resets time, so the switch animation starts from the beginning of
                // the appearance curve.
                Switch();
            }

            current.color = Color.Lerp(A, B, idle.Evaluate(time % 1f) * (1 - dimmed));
        }
    }
}
