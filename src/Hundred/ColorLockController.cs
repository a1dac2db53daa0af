using Hundred.Elbenia;
using Hundred.Ui;
using UnityEngine;
using Vil.Components;

namespace Hundred
{
    /// <summary>
    /// Colour code lock: each press of a lamp's button steps that lamp through the colours 0..7;
    /// the code is checked after each step, and when the lamps spell it the value is set to 1.
    /// </summary>
    public class ColorLockController : MonoBehaviour
    {
        [SerializeField]
        private ColorLamp[] lamps;

        /// <summary>
        /// One per lamp, at the same index.
        /// </summary>
        [SerializeField]
        private Interactable[] buttons;

        private int[] colors;
        private bool[] wasPressed;

        /// <summary>
        /// Shared by every lock instance, like PhoneLockController's code.
        /// </summary>
        private static string code = "000000";
        private static Value value;

        public static void SetCode(string code, Value value)
        {
            ColorLockController.code = code;
            ColorLockController.value = value;
        }

        private void Start()
        {
            colors = new int[lamps.Length];
            wasPressed = new bool[lamps.Length];
        }

        private void Update()
        {
            for (int i = 0, count = lamps.Length; i < count; i++)
            {
                bool pressed = buttons[i].Interacting();

                // Only the frame a press begins steps the colour.
                if (pressed && !wasPressed[i])
                {
                    colors[i] = (colors[i] + 1) % 8;
                    lamps[i].Set(colors[i]);

                    if (Spelled())
                    {
                        value.SetValue(1);
                    }
                }

                wasPressed[i] = pressed;
            }
        }

        private bool Spelled()
        {
            string current = string.Empty;

            for (int i = 0, count = colors.Length; i < count; i++)
            {
                current += colors[i];
            }

            return current == code;
        }
    }
}
