/*
 * Fades the sprite renderer to the configured color once, then reports completion through the base
 * class's FSM event.
 */
using UnityEngine;
using DG.Tweening;

namespace Items.Transitions
{
	public class ItemFadeOut : ItemTransition
	{
		[SerializeField] SpriteRenderer sprite;

		[SerializeField] protected Color color;

		public override void On()
		{
			// The active flag ensures that repeated On calls start only one tween.
			if (!active)
			{
				active = true;

				sprite.DOColor(color, duration)
					.SetEase(Ease.InSine)
					.OnComplete(OnComplete);
			}
		}
	}
}
