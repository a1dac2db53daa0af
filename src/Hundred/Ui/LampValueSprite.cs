#pragma warning disable 1591

using UnityEngine;
using Hundred.Ui;

namespace Hundred.Ui
{
	/// <summary>
	/// A LampValueProvider that applies the sprite to a SpriteRenderer.
	/// </summary>
	public class LampValueSprite : LampValueProvider
	{			
	private SpriteRenderer spriteRenderer;	// The SpriteRenderer that this LampValueProvider controls.
	
		void Start ()
		{
		    this.spriteRenderer = GetComponent<SpriteRenderer>();    // The SpriteRenderer that this LampValueProvider controls.
		}		
		
		//Notifies the LampValueProvider of a new Sprite, which is then applied to the Lamp.
		//Set and Color can come before Start (a controller set as its window opens), so both fetch
		//the SpriteRenderer when it is missing.
		public override void Set(Sprite sprite)
		{
		    if (this.spriteRenderer == null) this.Start();
		    this.spriteRenderer.sprite = sprite;
		}		
		
		public override void Color(Color color)
		{
		    if (this.spriteRenderer == null) this.Start();
		    this.spriteRenderer.color = color;
		}		
		
		void OnDrawGizmosSelected()
		{
		    // Start does not run in edit mode, so calling it here fetches the SpriteRenderer while
		    // the object is selected in the editor.
		    this.Start();
		}		
	}	
}
#pragma warning restore 1591
