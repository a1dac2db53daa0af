/*
 * Keeps a Value within minimum and maximum by writing back the nearer bound in LateUpdate whenever
 * the reading lies outside. For example, with minimum 0.2 a reading of 0.1 becomes 0.2, while
 * values in range are left untouched.
 */
using UnityEngine;

namespace Hundred.Elbenia
{
    public class ValueConstraint : MonoBehaviour
    {
        [SerializeField]
        private Value value;

        [SerializeField]
        [Range(0f, 1f)]
        private float minimum;

        [SerializeField]
        [Range(0f, 1f)]
        private float maximum = 1f;

        private void LateUpdate()
        {
            float output = value.GetValue();

            if (output > maximum)
            {
                value.SetValue(maximum);
            }
            else if (output < minimum)
            {
                value.SetValue(minimum);
            }
        }
    }
}
