/*
 * Sets an orthographic camera's size so a chosen world-space width spans the screen, applying once
 * on state entry and then finishing.
 */
namespace PlayMaker.Actions.Utils
{
	using HutongGames.PlayMaker;

	[ActionCategory((ActionCategory)22)]
	public class OrthographicAspectRatio : FsmStateAction
	{
		[RequiredField]
		public FsmObject camera;

		[RequiredField]
		public FsmFloat visibleWidth;

		public override void Reset()
		{
			camera = null;
			visibleWidth = 10f;
		}
			
		public override void OnEnter()
		{
			if (camera != null && camera.VariableType.Equals(VariableType.Object) && camera.Value is UnityEngine.Camera)
			{
				UnityEngine.Camera cam = ((UnityEngine.Camera)camera.Value);
				// Orthographic size is half the visible height, so width is scaled by the screen's
				// height/width ratio; width 10 at 1920x1080 gives 10*1080/1920*0.5 = 2.8125.
				cam.orthographicSize = visibleWidth.Value * UnityEngine.Screen.height / UnityEngine.Screen.width * 0.5f;
			}
			Finish();
		}
	}
}
