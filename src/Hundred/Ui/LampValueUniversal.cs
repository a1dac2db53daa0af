/*
 * Runs the same digit animation as the Image-based lamp, but sends the sprite and color through a
 * LampValueProvider on the same object. Value is the target digit and previous the digit on
 * screen. A difference starts a switch that follows the appearance curve and swaps the sprite near
 * the curve's low point. dimmed eases toward dimming and scales the blend toward A.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hundred.Ui
{
    [RequireComponent(typeof(LampValueProvider))]
    public class LampValueUniversal : LampValueParent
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
        private LampValueProvider current;

        public override void Set(float value)
        {
            previous = value;
            Value = value;
            isSwitching = false;

            // Set can run before Start, as when the editor gizmo of LampController previews
            // digits, so the provider is fetched here on demand.
            if (current == null)
            {
                current = GetComponent<LampValueProvider>();
            }

            // The % 10 keeps any value on one of ten sprites, so 12 shows sprite 2.
            current.Set(digits[Mathf.FloorToInt(previous) % 10]);
        }

        private float previous;
        private float time;
        private bool isSwitching;

        private void Start()
        {
            // Start replaces any serialized reference with the provider on this object.
            current = GetComponent<LampValueProvider>();
            // A random starting phase means separate lamps begin their idle pulse at different
            // points.
            time = Random.Range(0f, 1f);
        }

        private void Update()
        {
            time += Time.deltaTime * speed;

            // Steps by deltaTime and snaps once within one step, so a full dim to 0.9 takes about
            // 0.9 seconds.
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
            // Once time reaches 1 the switch ends and Idle takes over from time 0.
            if (time >= 1f)
            {
                Switch();
                return;
            }

            float curve = appearance.Evaluate(time % 1f);

            // The sprite is swapped only while the blend is closest to color A.
            if (curve < threshold)
            {
                previous = Value;
                current.Set(digits[Mathf.FloorToInt(previous) % 10]);
            }

            current.Color(Color.Lerp(A, B, curve * (1 - dimmed)));
        }

        private void Idle(float time)
        {
            if (previous != Value)
            {
                // A new Value resets time, so the switch animation starts from the beginning of
                // the appearance curve.
                Switch();
            }

            // With dimmed at 0.9, only a tenth of the idle curve's blend toward B remains.
            current.Color(Color.Lerp(A, B, idle.Evaluate(time % 1f) * (1 - dimmed)));
        }
    }
}
