/*
 * Cycles a sprite's color between two colors along an animation curve sampled over a repeating
 * unit period at inspector-set speed, and with randomize on, each enable starts at a random phase.
 */
using UnityEngine;

public class ColorEffect : MonoBehaviour 
{
	[SerializeField]
	private Color from = Color.white;

	[SerializeField]
	private Color to = Color.white;

	[SerializeField]
	private AnimationCurve animation;

	[SerializeField]
	private float speed = 1f;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	[SerializeField]
	private bool randomize = true; 

	private float time;

	private void OnEnable () 
	{
		if( randomize )
		{
			time = Random.Range( 0f, 99f ) % 1f;
		}
	}

	private void Update () 
	{
		time += Time.deltaTime * speed;
		spriteRenderer.color = Color.Lerp( from, to, animation.Evaluate( time % 1f ) );
	}

	private void OnDrawGizmosSelected()
	{
		// Calling Update here advances the cycle while the object is selected in the editor.
		Update();
	}
}
