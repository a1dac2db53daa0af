/*
 * Base for one digit lamp that LampController sets, dims and un-dims.
 */
using UnityEngine;

namespace Hundred.Ui
{
    public abstract class LampValueParent : MonoBehaviour
    {
        public float Value = 0f;

        public abstract void Set(float value);

        public abstract void Dim();

        public abstract void UnDim();
    }
}
