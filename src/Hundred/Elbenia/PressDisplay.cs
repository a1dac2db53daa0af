/*
 * Runs a 4 by 4 grid of buttons in which changing one also flips its four neighbours. Each frame
 * it finds the first button whose Interacting state differs from isOn and treats that as a press.
 * It then flips the adjacent buttons and copies every state into isOn. The reported value is the
 * share of buttons that are on; it is refreshed after a 3 second start and then every 0.25
 * seconds. When reset reads above 0.8, all buttons are switched off.
 */
using Hundred.Dooo;
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia
{
    public class PressDisplay : Value
    {
        [SerializeField]
        private int perRow = 4;

        [SerializeField]
        private Value reset;

        [SerializeField]
        private Interactable[] buttons;

        private float time = 3f;
        private float value = 0;

        private bool[] isOn;

        private void Start()
        {
            // isOn is sized from buttons here, and Update indexes both arrays together.
            isOn = new bool[buttons.Length];

            for (int i = 0, count = isOn.Length; i < count; i++)
            {
                isOn[i] = false;
            }
        }

        private void Update()
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
            else
            {
                time = 0.25f;
                float curValue = 0;

                for (int i = 0, count = buttons.Length; i < count; i++)
                {
                    if (buttons[i].Interacting())
                    {
                        curValue++;
                    }
                }

                // For example, 5 of 16 on gives 0.3125.
                value = curValue / buttons.Length;
            }

            for (int i = 0, count = isOn.Length; i < count; i++)
            {
                if (buttons[i].Interacting() != isOn[i])
                {
                    Pressed(i);
                    // Pressed copies every state into isOn, so any other button that changed in
                    // the same frame is recorded without flipping its neighbours.
                    break;
                }
            }

            if (reset.Get() > 0.8f)
            {
                for (int i = 0, count = buttons.Length; i < count; i++)
                {
                    buttons[i].Set(false);
                    isOn[i] = false;
                }
            }
        }

        public void Pressed(int index)
        {
            // Index 6 is row 1, column 2, and its neighbours are indexes 10, 2, 7 and 5.
            int row = index / 4;
            int column = index % 4;

            Set(row + 1, column);
            Set(row - 1, column);
            Set(row, column + 1);
            Set(row, column - 1);


            for (int i = 0, count = isOn.Length; i < count; i++)
            {
                isOn[i] = buttons[i].Interacting();
            }
        }

        public void Set(int x, int y)
        {
            // Neighbours outside the grid are skipped, so edge and corner buttons flip fewer
            // others.
            if (x > -1 && y > -1 && x < 4 && y < 4)
            {
                buttons[x * 4 + y].Set(!buttons[x * 4 + y].Interacting());
            }
        }

        public override float GetValue()
        {
            return value;
        }

        public override void SetValue(float value) { }
    }
}
