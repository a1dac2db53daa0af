/*
 * When the object is enabled, every image is hidden and the machine is shrunk to zero. A DOTween
 * sequence then waits delayFadeIn, fades in the black background and the bulbs, grows the machine
 * and fades in the digits. It then calls Activate, waits delay, and calls Deactivate. LevelBegin,
 * while the object is active, advances the stage, clears the inventory, fades everything back out
 * and disables the object through Done.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Hundred
{
	public class HundredTransition : MonoBehaviour
	{
		[SerializeField] Image bulbsStand;

		[SerializeField] Image bulbsLeft;

		[SerializeField] Image bulbsRight;

		[SerializeField] Image background;

		[SerializeField] Image digitLeft;

		[SerializeField] Image digitRight;

		[SerializeField] Ui.LampController lampController;

		[SerializeField] Transform machine;
		 
		[SerializeField] float delayFadeIn = 1f;

		[SerializeField] float fadeIn = 1f;

		[SerializeField] float bulbsDelay = 0.25f;

		[SerializeField] float delay = 0.2f;

		[SerializeField] float fadeOut = 1f;

		private void OnEnable()
		{
			// The display first shows the previous level, which is the stored level minus one,
			// clamped at 0. For example, a stored 1 gives 0 and a stored 12 gives 11.
			var level = ObscuredPrefs.GetInt("CurrentLevel") - 1;
			if (level < 1)
				level = 0;
			// Levels below 10 get a leading zero so the lamps receive two characters. For example,
			// 7 becomes "07" and 11 stays "11".
			lampController.Set(level < 10 ? "0" + level : level.ToString(), true);
			lampController.Activate(false);

			// Every image starts transparent and the machine starts at zero scale, so each tween
			// below animates up from nothing. The background is black rather than white.
			bulbsStand.color = new Color(1f, 1f, 1f, 0f);
			bulbsLeft.color = new Color(1f, 1f, 1f, 0f);
			bulbsRight.color = new Color(1f, 1f, 1f, 0f);
			digitLeft.color = new Color(1f, 1f, 1f, 0f);
			digitRight.color = new Color(1f, 1f, 1f, 0f);
			background.color = new Color(0f, 0f, 0f, 0f);
			machine.localScale = Vector2.zero;

			var sequence = DOTween.Sequence();

			sequence.AppendInterval(delayFadeIn);

			// Here duration equals delayFadeIn, which is 1 by default and is the start time shared
			// by the inserted tweens.
			var duration = sequence.Duration();

			// The background starts half a bulbsDelay early. With the defaults it runs from 0.875
			// s to 1.875 s.
			sequence.Insert(duration - bulbsDelay * .5f, background.DOColor(new Color(0f, 0f, 0f, 1f), fadeIn).SetEase(Ease.InSine));

			// Each bulb waits bulbsDelay and then fades over fadeIn + bulbsDelay. With the
			// defaults that runs from 1.25 s to 2.5 s, so the bulbs finish last.
			sequence.Insert(duration, bulbsStand.DOColor(new Color(1f, 1f, 1f, 1f), fadeIn + bulbsDelay).SetDelay(bulbsDelay).SetEase(Ease.InSine));
			sequence.Insert(duration, bulbsLeft.DOColor(new Color(1f, 1f, 1f, 1f), fadeIn + bulbsDelay).SetDelay(bulbsDelay).SetEase(Ease.InSine));
			sequence.Insert(duration, bulbsRight.DOColor(new Color(1f, 1f, 1f, 1f), fadeIn + bulbsDelay).SetDelay(bulbsDelay).SetEase(Ease.InSine));

			// The machine grows with no delay over fadeIn + bulbsDelay, which is 1 s to 2.25 s
			// with the defaults.
			sequence.Insert(duration, machine.DOScale(1f, fadeIn + bulbsDelay).SetEase(Ease.OutSine) );

			// The digits fade over fadeIn alone, so they are fully visible by 2 s with the
			// defaults.
			sequence.Insert(duration, digitLeft.DOColor(new Color(1f, 1f, 1f, 1f), fadeIn).SetEase(Ease.InSine));
			sequence.Insert(duration, digitRight.DOColor(new Color(1f, 1f, 1f, 1f), fadeIn).SetEase(Ease.InSine));

			// AppendCallback places Activate after the longest inserted tween, which is 2.5 s with
			// the defaults.
			sequence.AppendCallback(Activate);

			// The lamps stay active for delay seconds before Deactivate runs.
			sequence.AppendInterval(delay);

			duration = sequence.Duration();

			sequence.AppendCallback(Deactivate);

			sequence.SetEase(Ease.Linear);
		}

		void Activate()
		{
			lampController.Activate(true);
			// Activate switches the display from the previous level to the stored current level,
			// which falls back to 1 when unset.
			var level = ObscuredPrefs.GetInt("CurrentLevel", 1);
			lampController.Set(level < 10 ? "0" + level : level.ToString(), false);
		}

		void Deactivate()
		{
			lampController.Activate(false);
		}

		public void LevelBegin()
		{
			// When the object is inactive, the call does nothing, so the stage is not advanced.
			if (gameObject.activeInHierarchy)
			{
				var levelLoader = FindObjectOfType<HundredStage>();

				levelLoader.Next();

				// This uses the first InventoryVisual found, including inactive ones.
				Resources.FindObjectsOfTypeAll<Ui.InventoryVisual>()[0].Clear();

				var sequence = DOTween.Sequence();

				sequence.Insert(0f, bulbsStand.DOColor(new Color(1f, 1f, 1f, 0f), fadeOut).SetEase(Ease.InSine));

				sequence.Insert(0f, bulbsLeft.DOColor(new Color(1f, 1f, 1f, 0f), fadeOut).SetEase(Ease.InSine));
				sequence.Insert(0f, bulbsRight.DOColor(new Color(1f, 1f, 1f, 0f), fadeOut).SetEase(Ease.InSine));

				sequence.Insert(0f, background.DOColor(new Color(0f, 0f, 0f, 0f), fadeOut).SetEase(Ease.InSine));

				sequence.Insert(0f, digitLeft.DOColor(new Color(1f, 1f, 1f, 0f), fadeOut).SetEase(Ease.InSine));
				sequence.Insert(0f, digitRight.DOColor(new Color(1f, 1f, 1f, 0f), fadeOut).SetEase(Ease.InSine));
				
				// Done runs once every fade has finished, after fadeOut seconds. It disables the
				// object, so enabling it again replays OnEnable.
				sequence.AppendCallback(Done);

				sequence.SetEase(Ease.Linear);
			}
		}

		void Done()
		{
			gameObject.SetActive(false);
		}
	}
}
