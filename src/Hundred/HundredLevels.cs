/*
 * Shows a paged level-select window. Enabling it fades in a dim background, slides its controls in
 * and fills a grid of level buttons. Leaving it reverses those animations before sending a
 * PlayMaker event to the main controller. Paging refreshes the grid through UpdateButtons, while
 * Back, the Cancel key and level choice all end in Hide with different events. The static
 * Select(int) reaches whichever instance was enabled last.
 */
namespace Hundred {
	using Store;
	using Hundred.Windows;
	using Hundred.Ui;
	using HutongGames.PlayMaker;
	using CodeStage.AntiCheat.ObscuredTypes;
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;
	
	public class HundredLevels : MonoBehaviour {
		/// <summary>
		/// Set in OnEnable so the static Select(int) can reach the window; it stays null until one
		/// has been enabled.
		/// </summary>
		private static HundredLevels instance;
		[SerializeField]
		private PlayMakerFSM constant;
		[SerializeField]
		private Image background;
		[SerializeField]
		private RectTransform buttonBack;
		[SerializeField]
		private RectTransform buttonPrevious;
		[SerializeField]
		private RectTransform buttonNext;
		[SerializeField]
		private LampController pages;
		[SerializeField]
		private int levelsCount = 20;
		[SerializeField]
		private string eventBack = "Closed";
		[SerializeField]
		private string eventSelect = "onGame";
		[SerializeField]
		private string eventShop = "onShop";
		[SerializeField]
		private RectTransform buttons;
		[SerializeField]
		private HundredLevelButton prefab;
		
		/// <summary>
		/// OnEnable and Hide also loop over this many children of buttons, so the grid must hold at
		/// least this many.
		/// </summary>
		private int levelsPerPage = 12;
		private int page;
		/// <summary>
		/// While true, Next and Previous are ignored; UpdateButtons sets it and clears it 0.75 s
		/// later.
		/// </summary>
		private bool active;
		/// <summary>
		/// Keeps a repeated Cancel press from calling Back again until Hide's fade completes and
		/// resets it.
		/// </summary>
		private bool canceled;
		
		private void Start() {
			constant = GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>();	
		}
		
		private void OnEnable() {
			instance = this;
			active = true;
			page = 0;
			
			background.color = new Color(0f, 0f, 0f, 0f);
			background.DOColor(new Color(0f, 0f, 0f, 0.5f), 0.75f).SetEase(Ease.OutSine);
			
			buttonBack.pivot = new Vector2(1f, 1f);
			buttonBack.DOPivot(new Vector2(0f, 1f), 1f).SetEase(Ease.OutSine);
			
			buttonPrevious.pivot = new Vector2(1f, 0f);
			buttonPrevious.DOPivot(new Vector2(0f, 0f), 1f).SetEase(Ease.OutSine);
			
			buttonNext.pivot = new Vector2(1f, 0f);
			buttonNext.DOPivot(new Vector2(0f, 0f), 1f).SetEase(Ease.OutSine);
			
			((RectTransform)pages.transform).pivot = new Vector2(0.5f, 1f);
			((RectTransform)pages.transform).DOPivot(new Vector2(0.5f, 0f), 1f).SetEase(Ease.OutSine);
			
			// Creates the buttons only the first time, so re-enabling the window reuses them.
			if (buttons.childCount == 0) {
				for (var i = 0; i < levelsPerPage; i++) {
					var item = Instantiate(prefab);
					item.transform.SetParent(buttons, false);
				}
			}
			
			for (var i = 0; i < levelsPerPage; i++) {
				buttons.GetChild(i).gameObject.SetActive(false);
			}
			
			UpdateButtons();
		}
		
		public void Back() {
			Hide(eventBack);
		}
		
		private void Update() {
			if (Input.GetButtonDown("Cancel"))
			if (!canceled) {
				Back();
				canceled = true;
			}
		}
		
		private void Hide(string eventName) {
			active = false;
			// The window stays active until this 0.75 s background fade ends; only then is the
			// chosen event sent and Cancel re-armed.
			background.DOColor(new Color(0f, 0f, 0f, 0f), 0.75f).SetEase(Ease.OutSine).OnComplete(() => {
				constant.SendEvent(eventName);
				gameObject.SetActive(false);
				canceled = false;
			});
			
			buttonBack.DOPivot(new Vector2(1.25f, 1f), 0.5f).SetEase(Ease.OutSine);
			buttonPrevious.DOPivot(new Vector2(1.25f, 0f), 0.5f).SetEase(Ease.OutSine);
			buttonNext.DOPivot(new Vector2(1.25f, 0f), 0.5f).SetEase(Ease.OutSine);
			
			((RectTransform)pages.transform).DOPivot(new Vector2(0.5f, 1.25f), 0.5f).SetEase(Ease.OutSine);
			
			for (var i = 0; i < levelsPerPage; i++) {
				buttons.GetChild(i).GetComponent<HundredLevelButton>().Hide();
			}
		}
		
		public void Select() {
			Hide(eventSelect);
		}
		
		public static void Select(int index) {
			ObscuredPrefs.SetInt("CurrentLevel", index);
			instance.Select();
		}
		
		public void Shop() {
			constant.SendEvent(eventShop);
			active = false;
		}
		
		public void Next() {
			// Example with 20 levels: page 0 passes since 0 < 8, page 1 fails since 12 < 8 is
			// false, so there are two pages.
			if (page * levelsPerPage < levelsCount - levelsPerPage)
			if (!active) {
				page++;
				UpdateButtons();
			}
		}
		
		public void Previous() {
			if (page > 0)
			if (!active) {
				page--;
				UpdateButtons();
			}
		}
		
		private void UpdateButtons() {
			active = true;
			DOTween.Sequence().InsertCallback(0.75f, () => {
				active = false;
			});
			
			var levels = ObscuredPrefs.GetInt("OpenedLevels");
			
			pages.Set((page + 1).ToString(), false);
			
			for (var i = 0; i < levelsPerPage; i++) {
				var level = buttons.GetChild(i).GetComponent<HundredLevelButton>();
				// One-based level number. For example, page 1, slot 7 gives 12 + 7 + 1 = 20, which
				// is passed as 20 if OpenedLevels is at least 20 and as -1 if it is lower; slot 8
				// gives 21 and is hidden.
				var item = page * levelsPerPage + i + 1;
				if (item < levelsCount + 1) {
					if (item > levels) {
						item = -1;
					}
					level.HideAndShow(item);
				} else {
					level.Hide();
				}
			}
		}
	}
}
