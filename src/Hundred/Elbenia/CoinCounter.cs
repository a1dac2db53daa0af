/*
 * Sums item counts weighted by price into a whole number each frame, shows it on a LampController,
 * and reports 1 only when that sum equals goal. Counts come from the ItemFsm array when it has
 * entries, otherwise from the MultiItem's Count array. price is indexed in parallel with whichever
 * source is used, so it needs at least as many entries.
 */
using Hundred.Dooo;
using Hundred.Ui;
using UnityEngine;

namespace Hundred.Elbenia
{
    public class CoinCounter : Value
    {
        [SerializeField]
        private Hundred.Dooo.ItemFsm[] inputs;

        [SerializeField]
        private MultiItem input;

        [SerializeField]
        private float[] price;

        [SerializeField]
        private int goal;

        [SerializeField]
        private LampController lampController;

        [SerializeField]
        private int inverted;

        [SerializeField]
        private int current;

        [SerializeField]
        private int divide;

        public override float GetValue()
        {
            return goal == current ? 1f : 0f;
        }

        public override void SetValue(float value) { }

        private void Update()
        {
            int display = 0;

            if (inputs.Length > 0)
            {
                for (int i = 0, count = inputs.Length; i < count; i++)
                {
                    // Each product is rounded on its own before adding, so 3 items at price 0.5
                    // contribute 2.
                    display += Mathf.RoundToInt(inputs[i].Count * price[i]);
                }
            }
            else
            {
                for (int i = 0, count = input.Count.Length; i < count; i++)
                {
                    display += Mathf.RoundToInt(input.Count[i] * price[i]);
                }
            }

            // current, and so GetValue, uses the full sum; divide and inverted only change the
            // shown number. For example, sum 125 with divide 100 and inverted 50 shows 25.
            current = display;

            if (divide > 0)
            {
                display %= divide;
            }
            
            if (inverted != 0)
            {
                display = inverted - display;
            }

            lampController.Set(display);
        }
    }
}
