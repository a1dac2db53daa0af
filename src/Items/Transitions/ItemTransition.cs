/*
 * Base for item transitions. A subclass implements On and calls OnComplete when finished, which
 * forwards eventOnComplete to the optional PlayMaker FSM.
 */
using UnityEngine;
using DG.Tweening;

namespace Items.Transitions
{
	public abstract class ItemTransition : MonoBehaviour
	{
		[SerializeField] protected PlayMakerFSM fsm;

		protected bool active = false;

		[SerializeField] protected string eventOnComplete = "onComplete";

		[SerializeField] protected float duration = 1f;

		public abstract void On();

		protected void SendEvent(string eventName)
		{
			// With no FSM assigned, events are silently dropped.
			if (fsm != null)
				fsm.SendEvent(eventName);
		}

		protected void OnComplete()
		{
			SendEvent(eventOnComplete);
		}
	}
}
