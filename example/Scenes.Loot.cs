using Survival.Interface;
using Survival.Interface.Game.PlayerChest;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The loot window's item grid and row template, and the player chest's two grids (chest and bag).
    /// </summary>
    static void Loot()
    {
        var loot = Get<PanelLoot>();
        Grid(loot, Tpl<LootItemIconTemplate>("Template", loot.transform));
        var chest = Get<PanelPlayerChest>();
        chest.chestItems = Grid(Add<FillScrollBox>(Ui("Chest", chest.transform)), null);
        chest.bagItems = Grid(Add<FillScrollBox>(Ui("Bag", chest.transform)), null);
    }

    static FillScrollBox Grid(FillScrollBox list, RectTransform template)
    {
        list.panelContentRectTransform = Grid("Content", list.transform);
        list.panelTemplateRectTransform = template ?? Tpl<SlotTemplate>("Template", list.transform);
        return list;
    }
}
