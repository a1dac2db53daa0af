namespace Hundred.Dooo
{
    /// <summary>
    /// The dial on a UI element, turned clockwise: its value grows as the pointer moves clockwise,
    /// as PhoneLockController turns its disk by -angle.
    /// </summary>
    public class RotateInputUi : RotateInput
    {
        public override float GetValue()
        {
            return -turn;
        }

        public override void SetValue(float value)
        {
            turn = -value;
        }
    }
}
