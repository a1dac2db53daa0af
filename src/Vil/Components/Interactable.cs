/*
 * Holds a pressed flag and exposes it as a Value: GetValue gives 1 when pressed and 0 otherwise.
 */
using Hundred.Elbenia;

namespace Vil.Components
{
    /// <summary>
    /// A value the player presses: 1 while pressed, else 0.
    /// </summary>
    public class Interactable : Value
    {
        public bool pressed;

        public bool Interacting()
        {
            return pressed;
        }

        public void Set(bool pressed)
        {
            this.pressed = pressed;
        }

        public override float GetValue()
        {
            return pressed ? 1f : 0f;
        }

        public override void SetValue(float value)
        {
            // Any positive number counts as pressed, so 0.5 presses and zero or a negative
            // releases.
            pressed = value > 0;
        }
    }
}
