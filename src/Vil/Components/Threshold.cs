using System;

namespace Vil.Components
{
    /// <summary>
    /// A range of values; both bounds are inside it.
    /// </summary>
    [Serializable]
    public class Threshold
    {
        public float min;

        public float max;

        public bool In(float value)
        {
            return value >= min && value <= max;
        }
    }
}
