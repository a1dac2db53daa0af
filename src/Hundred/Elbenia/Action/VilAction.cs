/*
 * Base for threshold-driven actions; subclasses test input.GetValue() against threshold each
 * frame.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia.Action
{
    public abstract class VilAction : MonoBehaviour
    {
        [SerializeField]
        protected Threshold threshold;

        [SerializeField]
        protected Value input;
    }
}
