/*
 * Offer cell for buying a bigger bag. Show enables the buy button only when the player's gold
 * covers the bag cost and displays both numbers. A successful purchase redraws the inventory and
 * hides the cell. AddCoin opens option group 4, switches the shop to its gold category and hides
 * the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using Survival.Interface.Game.Shop;

namespace Survival.Interface.Game.Inventory {
	public class PanelInventortBuyCell : MonoBehaviour {
		
		public PanelInventory panelInventory;
		public Shop.PanelShop panelShop;
		public PanelOption  panelOption;
		
		public Button buyBtn;
		public Text textCost;
		public Text textCoin;
		
		public void Show() {
			
			gameObject.SetActive (true);
			
			buyBtn.interactable = MyPlayer.instance.balance.golds >= MyPlayer.instance.bag.cost;
			textCost.text = MyPlayer.instance.bag.cost.ToString();
			textCoin.text = MyPlayer.instance.balance.golds.ToString();
		}
		
		public void Hide() {
			
			gameObject.SetActive (false);
		}
		
		public void BtnBuy() {
			
			// The inventory is redrawn and the cell hidden only when BuyBag returns true;
			// otherwise the cell stays open.
			if (MyPlayer.instance.BuyBag ()) {
				panelInventory.ShowItems ();
				Hide ();
			}
		}

		public void AddCoin() {
			panelOption.ShowGroup(4);
			panelShop.SetSelectType(ShopItemType.GOLD);
			Hide ();
		}
	}
}
