/*
 * Applies the chosen activation change to a target GameObject when the input Value enters the
 * threshold. last holds the previous frame's threshold result, so the change fires once on the
 * rising edge rather than on every frame the value stays inside.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia.Action
{
    [System.Obsolete]
    public class ActivationAction : VilAction
    {
        private enum SwitchType
        {
            DISABLE,
            ENABLE,
            SWITCH
        }

        [Tooltip("Выбрать действие - выключить, включить, переключить")]
        [SerializeField]
        private SwitchType switchType;

        [SerializeField]
        private GameObject target;

        /// <summary>
        /// Starts false, so a value that is already inside on the first frame triggers once.
        /// </summary>
        private bool last = false;

        private void Update()
        {
            // Staying inside the threshold or leaving it does nothing; only an outside-to-inside
            // change passes.
            if (threshold.In(input.GetValue()) && threshold.In(input.GetValue()) != last)
            {
                switch (switchType)
                {
                    case SwitchType.DISABLE:
                        target.SetActive(false);
                        break;
                    case SwitchType.ENABLE:
                        target.SetActive(true);
                        break;
                    case SwitchType.SWITCH:
                        // SWITCH reads activeSelf, so a target hidden by an inactive parent is
                        // still toggled.
                        target.SetActive(!target.activeSelf);
                        break;
                }
            }

            // Re-read after the switch so the next frame compares against this frame's state.
            last = threshold.In(input.GetValue());
        }
    }
}
