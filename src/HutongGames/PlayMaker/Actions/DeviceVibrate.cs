/*
 * Triggers one device vibration when the state is entered, then finishes at once without waiting
 * for it.
 */
using UnityEngine;
namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Device)]
	[Tooltip("Causes the device to vibrate for half a second.")]
	public class DeviceVibrate : FsmStateAction
	{
		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			Handheld.Vibrate();
			Finish();
		}
	}
}
