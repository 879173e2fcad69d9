using Survival.Interface.Game.Shop;

public static partial class Scenes
{
    /// <summary>
    /// The shop's tab toggles and PanelShopItem's group toggles call their SetSelectType, as bound in the editor.
    /// </summary>
    static void Shop()
    {
        var shop = Get<PanelShop>();
        var items = Get<PanelShopItem>();
        foreach (var t in shop.toggleGroup)
        {
            t.onValueChanged.AddListener(on => shop.SetSelectType());
        }
        foreach (var t in items.toggleGroup)
        {
            t.onValueChanged.AddListener(on => items.SetSelectType());
        }
    }
}
