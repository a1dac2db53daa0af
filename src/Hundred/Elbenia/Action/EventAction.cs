/*
 * Invokes the configured UnityEvent on every frame in which the input value lies within the
 * threshold, with no edge detection, so the event repeats while the value stays inside.
 */
using UnityEngine;
using UnityEngine.Events;
using Vil.Components;

namespace Hundred.Elbenia.Action
{
    [System.Obsolete]
    public class EventAction : VilAction
    {
        [SerializeField]
        private UnityEvent action;

        [SerializeField]
        private GameObject target;

        [SerializeField]
        private bool activate = true;

        private void Update()
        {
            if (threshold.In(input.GetValue()) && threshold.In(input.GetValue()))
            {
                action.Invoke();
            }
        }
    }
}
