/*
 * When the state is entered, marks the topmost ancestor of the FSM's owner so it survives scene
 * loads, then finishes.
 */
using UnityEngine;
namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Level)]
	[Tooltip("Makes the Game Object not be destroyed automatically when loading a new scene.")]
	public class DontDestroyOnLoad : FsmStateAction {
		[RequiredField]
		[Tooltip("GameObject to mark as DontDestroyOnLoad.")]
		public FsmOwnerDefault gameObject;
		
		public override void Reset() {
			gameObject = null;
		}
		
		public override void OnEnter() {
			// DontDestroyOnLoad acts on root objects, so the root of the owner's hierarchy is
			// passed, which keeps the owner and everything else under that root.
			Object.DontDestroyOnLoad(Owner.transform.root.gameObject);				
			Finish();
		}
	}
}
