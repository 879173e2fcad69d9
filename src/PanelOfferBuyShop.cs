/*
 * Shows or hides the buy offer, and refreshes the gold shop's content in both cases.
 */
using UnityEngine;

public class PanelOfferBuyShop : PanelOfferBuy {

	public Survival.Interface.Game.Shop.PanelShopGold shop;

	public override void Show()
	{
		gameObject.SetActive (true);
		shop.UpdateContent ();
	}

	public override void Hide()
	{
		gameObject.SetActive (false);
		shop.UpdateContent ();
	}
}
