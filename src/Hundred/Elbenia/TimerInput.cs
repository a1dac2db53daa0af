/*
 * Counts time up while active and reports progress after delay as a fraction of length, rounded to
 * steps of per. Without loop it stops at length plus delay. With loop, current keeps growing and
 * GetValue can exceed 1.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia
{
    public class TimerInput : Value
    {
        [SerializeField]
        private float length = 1;

        [SerializeField]
        private float delay = 0f;

        [SerializeField]
        private bool loop;

        [SerializeField]
        private bool active = true;

        [SerializeField]
        private bool resetOnEnable;

        [Range(0.01f, 1.00f)]
        [SerializeField]
        private float per = 0.01f;

        [SerializeField]
        private float current;

        private void OnEnable()
        {
            if (resetOnEnable)
            {
                current = 0;
                active = true;
            }
        }

        private void Update()
        {
            if (active)
            {
                current += Time.deltaTime;

                if (!loop && current > length + delay)
                {
                    current = length + delay;
                    active = false;
                }
            }
        }

        public override float GetValue()
        {
            if (current < delay)
            {
                return 0;
            }

            // For example, length 2, delay 1, per 0.1 and current 2.26 give round(12.6) = 13, then
            // 1.3 / 2 = 0.65.
            return Mathf.Round((current - delay) / per) * per / length;
        }

        public override void SetValue(float value)
        {
            // Inverse of GetValue without the rounding; it also restarts counting.
            current = delay + value * length;
            active = true;
        }

        public void Reset(bool active = true)
        {
            current = 0;
            this.active = active;
        }
    }
}
