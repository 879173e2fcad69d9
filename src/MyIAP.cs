/*
 * Wraps Unity IAP for the shop. Init registers every gold shop product, no-ads ones as
 * non-consumable, plus the offer product; until OnInitialized stores the controller, lookups find
 * nothing and Buy only logs. Purchases arrive in ProcessPurchase, which raises world events and
 * completes them; UpdateHistoryUI restores no-ads from receipts of owned non-consumables.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class MyIAP : IStoreListener
{
    private const string OFFER_ITEM_NAME = "offer1";

    /// <summary>
    /// Null until OnInitialized; GetProduct checks it.
    /// </summary>
    private IStoreController controller;

    public void Init()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ShopTemplate template in ParseObjects.instance.shop.GetTemplatesType(ShopItemType.GOLD))
        {
            // The template name is the product id; no-ads packs are non-consumable so the store
            // keeps their receipts.
            builder.AddProduct(template.name, template.isNoAds ? ProductType.NonConsumable : ProductType.Consumable);
        }
        // The offer is registered as a consumable alongside the gold products.
        builder.AddProduct(OFFER_ITEM_NAME, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
    }

    public ProductMetadata GetInfo(string productId)
    {
        Product product = GetProduct(productId);
        // Null while uninitialized or for an unknown id.
        return product == null ? null : product.metadata;
    }

    public string GetLocalizedPriceString(string productId)
    {
        ProductMetadata info = GetInfo(productId);
        // Empty string when no price is known.
        return info == null ? string.Empty : info.localizedPriceString;
    }

    public void Buy(string productId)
    {
        Product product = GetProduct(productId);
        if (product == null)
        {
            Debug.Log("IAP: product " + productId + " is not available");
            return;
        }
        // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
        controller.InitiatePurchase(product);
    }

    // Owned non-consumables are the no-ads packs: their receipts restore no-ads.
    public void UpdateHistoryUI()
    {
        if (controller == null)
        {
            return;
        }
        foreach (Product product in controller.products.all)
        {
            if (product.hasReceipt && product.definition.type == ProductType.NonConsumable)
            {
                // Any owned non-consumable turns no-ads on; nothing here turns it off.
                MyPlayer.instance.balance.noAds = true;
            }
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // BuyItem gets the product id first, then BuyProduct the product itself.
        WorldEvents.BuyItem(e.purchasedProduct.definition.id);
        WorldEvents.BuyProduct(e.purchasedProduct);
        // Complete tells Unity IAP the purchase is handled, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("IAP: purchase of " + product.definition.id + " failed: " + reason);
    }

    private Product GetProduct(string productId)
    {
        // WithID gives null for an id not in the catalog.
        return controller == null ? null : controller.products.WithID(productId);
    }
}
