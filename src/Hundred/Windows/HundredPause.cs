/*
 * Each pause-window action first logs its label with AnalyticsManager.Pause. It then starts a
 * video ad, buys the large currency pack, or sends onRestart or onMenu to the FSM on the
 * MainController object. Opening the window logs Open.
 */
namespace Hundred.Windows {
	using UnityEngine;
	using Advertise;
	using Store;
	
	public class HundredPause : MonoBehaviour {
		private const string onRestart = "onRestart";
		private const string onMenu = "onMenu";
	
		private void OnEnable() {
			AnalyticsManager.Pause("Open");
		}
		
		public void Video() {
			AnalyticsManager.Pause("Video");
			AdManager.Paid(AdKind.Video);
		}
		
		public void Apps() {
			AnalyticsManager.Pause("Large Pack");
			Shop.Buy(Goods.CurrencyPack("pack_currency_large"));
		}
		
		public void Restart() {
			AnalyticsManager.Pause("Restart");
			GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent(onRestart);
		}
		
		public void Menu() {
			AnalyticsManager.Pause("Menu");
			GameObject.FindGameObjectWithTag("MainController").GetComponent<PlayMakerFSM>().SendEvent(onMenu);
		}
	}
}
