/*
 * Fills price and quantity labels for each configured currency pack when enabled, and forwards
 * purchase and ad requests to the store and ad manager.
 */
namespace Hundred {
	using UnityEngine.UI;
	using Advertise;
	using Store;
	using HutongGames.PlayMaker;
	using UnityEngine;
	
	public class HundredShop : MonoBehaviour {
		[SerializeField]
		private Text[] prices;
		[SerializeField]
		private Text[] quantity;
		[SerializeField]
		private string[] packs;
		
		private void OnEnable() {
			// prices and quantity are read at the same index as packs, so each needs at least
			// packs.Length entries.
			for (var i = 0; i < packs.Length; i++) {
				var pack = Goods.CurrencyPack(packs[i]);
				prices[i].text = "$" + pack.price.ToString();
				quantity[i].text = "x" + pack.quantity.ToString();
			}
		}
		
		public void Buy(int pack) {
			Shop.Buy(Goods.CurrencyPack(packs[pack]));
		}
		
		public void Watch() {
			AdManager.Paid(AdKind.Video);
		}
		
		public void Install() {
			AdManager.Paid(AdKind.Apps);
		}
	}
}
