/*
 * While the input is not interacting, pulls the output Value down toward 0 at a growing speed and
 * stops there. speed is kept while interacting and is reset only when the value reaches 0.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia
{
    public class NonInteractConstraint : MonoBehaviour
    {
        [SerializeField]
        private Interactable input;

        [SerializeField]
        private Value output;

        private float speed = 0;

        [SerializeField]
        private float acceleration = 0.025f;

        private void Update()
        {
            if (!input.Interacting())
            {
                float value = output.GetValue();

                if (value > 0)
                {
                    // speed grows more negative by acceleration each frame, so the fall speeds up;
                    // after 4 frames speed is -0.1. The step is scaled by deltaTime and 0.01.
                    speed -= acceleration;
                    value += speed * Time.deltaTime * 0.01f;
                }

                if (value < 0)
                {
                    value = 0;
                    speed = 0;
                }

                output.SetValue(value);
            }
        }
    }
}
