/*
 * Unparents every direct child of the FSM's target GameObject once when the state is entered. The
 * target itself stays where it is, a missing target is skipped, and the action finishes at once
 * either way.
 */
using UnityEngine;
namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.GameObject)]
	[Tooltip("Unparents all children from the Game Object.")]
	public class DetachChildren : FsmStateAction
	{
		[RequiredField]
		[Tooltip("GameObject to unparent children from.")]
		public FsmOwnerDefault gameObject;
		
		public override void Reset()
		{
			gameObject = null;
		}
		
		public override void OnEnter()
		{
			DoDetachChildren(Fsm.GetOwnerDefaultTarget(this.gameObject));
			Finish();
		}
		
		private static void DoDetachChildren(GameObject go)
		{
			if (go != null)
			{
				go.transform.DetachChildren();
			}
		}
	}
}
