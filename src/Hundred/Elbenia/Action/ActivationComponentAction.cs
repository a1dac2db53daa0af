/*
 * Flips the enabled flag of a single MonoBehaviour on the rising edge of the threshold test. When
 * the input value enters the threshold after being outside it, the chosen change runs once. last
 * keeps the previous frame's result for that comparison.
 */
using UnityEngine;
using Vil.Components;

namespace Hundred.Elbenia.Action
{
    [System.Obsolete]
    public class ActivationComponentAction : VilAction
    {
        private bool last = false;

        private enum SwitchType
        {
            DISABLE,
            ENABLE,
            SWITCH
        }

        [SerializeField]
        [Tooltip("Выбрать действие - выключить, включить, переключить")]
        private SwitchType switchType;

        [SerializeField]
        [Tooltip("Выбрать компонент для активации\nДеактивация компонента приведет к отключению Update()")]
        private MonoBehaviour target;


        private void Update()
        {
            // Passes only when the current result is true and the last one was false.
            if (threshold.In(input.GetValue()) && threshold.In(input.GetValue()) != last)
            {
                switch (switchType)
                {
                    case SwitchType.DISABLE:
                        target.enabled = false;
                        break;
                    case SwitchType.ENABLE:
                        target.enabled = true;
                        break;
                    case SwitchType.SWITCH:
                        // SWITCH reads the component's own enabled flag, so successive rising
                        // edges alternate it.
                        target.enabled = !target.enabled;
                        break;
                }
            }

            last = threshold.In(input.GetValue());
        }
    }
}
