/*
 * Fades a menu's buttons, with every nested graphic, in or out through DOTween sequences. On Hide
 * it deactivates the menu once the fades end and later sends onContinue to the main controller's
 * FSM.
 */
namespace Hundred.Windows {
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;
	using HutongGames.PlayMaker;
	using Advertise;
	
	public class HundredMenu : MonoBehaviour {
		
		[SerializeField]
		private RectTransform[] buttons;
		[SerializeField]
		private Image background;
		[SerializeField]
		private float fadeIn = 1f;
		[SerializeField]
		private float fadeOut = 1f;
		
		/// <summary>
		/// Recursively fades this rect and every child with a MaskableGraphic, all starting at the
		/// same time; a fade to a lower alpha uses fadeOut, any other fadeIn.
		/// </summary>
		private void Colorize(Sequence sequence, float time, RectTransform rect, Color from, Color to) {
			var graphic = rect.GetComponent<MaskableGraphic>();
			if (graphic != null) {
				graphic.color = from;
				// Example: HideButtons goes from alpha 1 to 0, so each graphic takes fadeOut
				// seconds.
				sequence.Insert(time, graphic.DOColor(to, to.a < from.a ? fadeOut : fadeIn).SetEase(Ease.InSine));
			}
			
			for(var i = 0; i < rect.childCount; i++) {
				Colorize(sequence, time, rect.GetChild(i).GetComponent<RectTransform>(), from, to);
			}
		}
		
		public void Show() {
			var sequence = DOTween.Sequence();
			var time = 0f;
			
			// Fades the background to transparent over fadeIn, while ShowButtons starts its own
			// sequence at the same moment.
			sequence.Insert(time, background.DOColor(new Color(0f, 0f, 0f, 0f), fadeIn).SetEase(Ease.InSine));
			
			time += 0.5f;
			
			ShowButtons();
		}
		
		private void AnimateButtons(Sequence sequence, Color from, Color to) {
			for(var i = 0; i < buttons.Length; i++) {
				Colorize(sequence, 0f, buttons[i], from, to);
			}
		}
		
		public void HideButtons() {
			var sequence = DOTween.Sequence();
			AnimateButtons(sequence, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f));
		}
		
		public void ShowButtons() {
			var sequence = DOTween.Sequence();
			AnimateButtons(sequence, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f));
		}
		
		public void Hide() {
			var sequence = DOTween.Sequence();
			
			AnimateButtons(sequence, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f));
			
			// Appended after the fades, so with a fadeOut of 1 the menu is deactivated at 1 s.
			sequence.AppendCallback(() => {
				gameObject.SetActive(false);
			});
			
			// Callbacks add no length, so this fires 6 s after the fades end, at 7 s with a
			// fadeOut of 1.
			sequence.InsertCallback(sequence.Duration(false) + 6f, () => {
				GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent("onContinue");
			});
		}
	}
}
