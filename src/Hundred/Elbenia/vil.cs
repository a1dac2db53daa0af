/*
 * Links float values: ValueInput copies one Value into another each frame, VariableValue stores a
 * number it can wrap into 0..1 and clamp, and ValueDamper eases toward a wrapped Value on each
 * read.
 */
using UnityEngine;

namespace Hundred.Elbenia {
    public class ValueDamper : Value {
        [SerializeField] private Value value;
        [SerializeField] private float damper = 0.1f;
        [SerializeField] private float friction = 0.1f;
        private float current;
        private float speed;
        public override float GetValue() {
            // Each read nudges speed by damper toward the target, decays it by 0.95 and moves
            // current by speed times friction; with defaults, going from 0 toward 1, the first
            // read gives speed 0.095 and current 0.0095.
            speed = (speed + Mathf.Sign(value.Get() - current) * damper) * 0.95f;
            current += speed * friction;
            return current;
        }
        public override void SetValue(float value) {
            this.value.SetValue(value);
        }
    }
    public class ValueInput : MonoBehaviour {
        [SerializeField] private Value input;
        [SerializeField] private Value output;

        private void Update() {
            if (input != null && output != null) {
                output.SetValue(input.GetValue());
            }
        }
        private void OnDrawGizmos() {
            Update();
        }
    }
    public class VariableValue : Value {
        [SerializeField] private Value input;
        [SerializeField] private float value;
        [SerializeField] private bool randomize;
        [SerializeField] private bool cycle;
        [SerializeField] private bool clamp = true;

        public void Start() {
            if (randomize) {
                value = Random.Range(0f, 1f);
            }
            SetValue(value);
        }
        private void Update() {
            if (input != null) {
                SetValue(input.Get());
            }
        }
        public override float GetValue() {
            return value;
        }
        public override void SetValue(float value) {
            // With cycle on, 2.3 becomes 0.3 and -0.25 becomes 0.75, but 1 stays 1 and -1.5 only
            // reaches -0.5, which clamp then raises to 0.
            this.value = cycle ? (value > 1f ? value % 1f : value) : value;
            if (cycle && this.value < 0) {
                this.value += 1;
            }
            if (clamp) {
                this.value = Mathf.Clamp(this.value, 0, 1);
            }
        }
    }
    public class WaypointValue : MonoBehaviour {
    }
}
