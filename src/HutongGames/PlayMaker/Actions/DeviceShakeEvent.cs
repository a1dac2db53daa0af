/*
 * Polls the device's acceleration every frame and sends an event each frame that its strength is
 * above a threshold. The action never finishes on its own.
 */
using HutongGames.PlayMaker;
using UnityEngine;
namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Device)]
	[Tooltip("Sends an Event when the mobile device is shaken.")]
	public class DeviceShakeEvent : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Amount of acceleration required to trigger the event. Higher numbers require a harder shake.")]
		public FsmFloat shakeThreshold;
		
		[RequiredField]
		[Tooltip("Event to send when Shake Threshold is exceded.")]
		public FsmEvent sendEvent;
		
		public override void Reset()
		{
			shakeThreshold = 3f;
			sendEvent = null;
		}
		
		public override void OnUpdate()
		{
			// Both sides are squared so no square root is needed. A threshold of 3 becomes 9, so
			// an acceleration of (2,2,1), with 9, does not fire, and (2,2,2), with 12, does.
			if (Input.acceleration.sqrMagnitude > shakeThreshold.Value*shakeThreshold.Value)
			{
				Fsm.Event(sendEvent);
			}
		}
	}
}
