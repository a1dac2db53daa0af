using UnityEngine;

namespace Hundred.Elbenia
{
    /// <summary>
    /// A number that puzzle components read and write.
    /// </summary>
    public abstract class Value : MonoBehaviour
    {
        public abstract float GetValue();

        public abstract void SetValue(float value);

        /// <summary>
        /// Calls GetValue every time, so values with state (ValueDamper) move once per call.
        /// </summary>
        public float Get()
        {
            return GetValue();
        }
    }
}
