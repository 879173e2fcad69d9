/*
 * Tests the gold shop, the item shop, free gold and the timed offer against a fake store.
 * Purchases do nothing until MyIAP.OnInitialized receives PaidStore. Its InitiatePurchase calls
 * ProcessPurchase straight back with a receipt, so each purchase completes inside the click.
 */
using System.Linq;
using BelnoFen.Utility;
using Survival.Interface.Game.Shop;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    // A store that pays: handed to MyIAP as the store hands it its controller.
    class PaidStore : IStoreController
    {
        /// <summary>
        /// Builds one product per gold template plus offer1. No-ads templates become non-consumable
        /// products and the rest consumable.
        /// </summary>
        public ProductCollection products { get; } = new ProductCollection
        {
            all = ParseObjects.instance.shop.GetTemplatesType(ShopItemType.GOLD).Select(t => (t.name, t.isNoAds)).Append(("offer1", false))
                .Select(p => new Product { definition = new ProductDefinition { id = p.Item1, type = p.Item2 ? ProductType.NonConsumable : ProductType.Consumable } }).ToArray()
        };

        public void InitiatePurchase(Product product)
        {
            product.receipt = "paid";
            MApplication.instance.iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }

    /// <summary>
    /// Opens option group 4 and waits a frame before looking up the gold page.
    /// </summary>
    static PanelShopGold OpenShop()
    {
        var menu = StartNewGame();
        menu.panelOption.ShowGroup(4);
        EngineHost.Step();
        return Object.FindObjectOfType<PanelShopGold>();
    }

    [Fact]
    public void GoldPacksPayOnlyThroughAPayingStore()
    {
        var gold = OpenShop();
        var balance = MyPlayer.instance.balance;
        var slots = gold.panelContentRectTransform.GetComponentsInChildren<PanelShopSlotTemplate>();
        Assert.Equal(new[] { "100", "500", "1200" }, slots.Select(s => s.textCurrencyAdd.text));
        Assert.All(slots, s => Assert.Equal("$0.99", s.textCost.text));

        // Without an initialized store a click pays nothing.
        slots[2].ClickItem();
        Assert.Equal(0f, balance.golds);
        Assert.False(balance.noAds);
        MApplication.instance.iap.OnInitialized(new PaidStore(), null);
        slots[0].ClickItem();
        Assert.Equal(100f, balance.golds);
        Assert.False(balance.noAds);
        // The 1200 pack brings gold to 1300, turns on no-ads and updates the gold text.
        slots[2].ClickItem();
        Assert.Equal(1300f, balance.golds);
        Assert.Equal("1300", gold.textCountGold.text);
        Assert.True(balance.noAds);

        // The owned no-ads pack restores no-ads when the gold page opens again.
        balance.noAds = false;
        gold.Hide();
        gold.Show();
        Assert.True(balance.noAds);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void ItemsCostGoldAndAreRefusedWithoutIt()
    {
        var gold = OpenShop();
        var shop = Object.FindObjectOfType<PanelShop>();
        shop.SetSelectType(ShopItemType.ITEM);
        var select = Object.FindObjectOfType<PanelShopItemSelect>();
        Assert.False(gold.gameObject.activeSelf);
        // The first item costs 20, and Buy is disabled at 0 gold; calling Buy anyway adds nothing.
        Assert.Equal("20", select.textCost.text);
        Assert.False(select.btnPrev.interactable);
        Assert.True(select.btnNext.interactable);
        Assert.False(select.btnBuy.interactable);

        select.Buy();
        Assert.Equal(0, MyPlayer.instance.items.GetItemCountByTemplateId(3));

        // 30 gold buys one lot for 20, leaving 10 gold and giving 20 of item 3.
        MyPlayer.instance.balance.golds = 30;
        select.Buy();
        Assert.Equal(10f, MyPlayer.instance.balance.golds);
        Assert.Equal(20, MyPlayer.instance.items.GetItemCountByTemplateId(3));
        Assert.Equal("10", Object.FindObjectOfType<PanelShopItem>().textCountGold.text);

        // The next item costs 25 and is the last in its group.
        select.btnNextClick();
        Assert.Equal("25", select.textCost.text);
        Assert.True(select.btnPrev.interactable);
        Assert.False(select.btnNext.interactable);

        // Another group through its toggle; AddCoin goes back to the gold page.
        var items = Object.FindObjectOfType<PanelShopItem>();
        items.toggleGroup[0].isOn = false;
        items.toggleGroup[1].isOn = true;
        Assert.Equal("150", select.textCost.text);
        items.AddCoin();
        Assert.True(gold.gameObject.activeSelf);
        Assert.False(items.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void FreeGoldAfterRewardedVideo()
    {
        var gold = OpenShop();
        // A rewarded video pays 50 gold at once.
        gold.GetFree();
        Assert.Equal(50f, MyPlayer.instance.balance.golds);
        Assert.Equal("50", gold.textCountGold.text);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void OfferCountsDownRenewsWhenEndedAndClosesAfterPurchase()
    {
        OpenShop();
        var offer = Object.FindObjectOfType<PanelOfferBuyShop>();
        EngineHost.Step();
        Assert.Equal("$0.99", offer.textCost.text);
        // The offer runs 259200 s, or 72 hours. The timer fields are not zero-padded, so the first
        // frame reads 72:0:0 or 71:59:5x.
        Assert.InRange(MyGameManager.offerTime - MyUtils.getTimeSec(), 259199, 259200);
        Assert.Matches("^(71:59:5[0-9]|72:0:0)$", offer.textTime.text);

        // An offer that ended 1 s ago starts a fresh 72-hour run when the panel is shown again.
        MyGameManager.offerTime = MyUtils.getTimeSec() - 1;
        offer.Hide();
        offer.Show();
        Assert.InRange(MyGameManager.offerTime - MyUtils.getTimeSec(), 259199, 259200);

        // Without a store the buy leaves the panel open. Through PaidStore it closes the panel and
        // grants 1000 gold and no-ads.
        offer.BtnBuy();
        Assert.True(offer.gameObject.activeSelf);
        MApplication.instance.iap.OnInitialized(new PaidStore(), null);
        offer.BtnBuy();
        Assert.False(offer.gameObject.activeSelf);
        Assert.Equal(1000f, MyPlayer.instance.balance.golds);
        Assert.True(MyPlayer.instance.balance.noAds);
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
