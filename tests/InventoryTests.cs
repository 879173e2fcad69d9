/*
 * Drives the option window's inventory and craft tabs of a freshly started game and checks the
 * bag, player stats, quick slots, drop boxes, new-item pop-ups and crafting against the data they
 * change. Open starts the game and shows a tab by group index. Select finds the slot showing a
 * template id and turns its toggle on, so the panel's buttons then act on that item. The asserts
 * rely on the starting bag: 24 berries (id 6) in the first of 25 active slots, with torches
 * (1000012) among the rest. Each test ends by requiring no engine errors.
 */
using System.Linq;
using Survival.Interface.Game.Craft;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Game.NewItem;
using Survival.Interface.Menu;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    // A New Game, then the option tab group (1 inventory, 2 craft) opened.
    static T Open<T>(int group) where T : Component
    {
        var menu = StartNewGame();
        menu.panelOption.ShowGroup(group);
        EngineHost.Step();
        return menu.panelOption.groups[group].GetComponent<T>();
    }

    static void Select(PanelInventory inv, int templateId)
    {
        // Takes the first slot whose item has this template id; First throws when the bag shows
        // none, and with several stacks of one id only the first is picked.
        var slot = inv.childObject.Select(c => c.GetComponent<PanelInventoySlotTemplate>()).First(s => s.GetItem()?.itemInfo.itemId == templateId);
        slot._thisToogle.isOn = true;
    }

    [Fact]
    public void InventoryShowsUsesEquipsDropsAndTrashes()
    {
        var inv = Open<PanelInventory>(1);
        var player = MyPlayer.instance;
        var slots = inv.childObject.Select(c => c.GetComponent<PanelInventoySlotTemplate>()).ToList();
        // 25 active slots match the bag size checked in the next test; the first is the berries
        // stack and the second item shows a durability bar.
        Assert.Equal(25, slots.Count(s => s.gameObject.activeSelf));
        Assert.EndsWith("Berries", slots[0].imgIcon.sprite.name);
        Assert.Equal("24", slots[0].textCount.text);
        Assert.True(slots[1].sliderDurability.gameObject.activeSelf);

        player.stats.SetStatValue(StatEnum.FOOD, 10f);
        Select(inv, 6);
        Assert.Contains("Food +5", inv.panelInfo.textInfo.text);
        inv.ClickBtnUse();
        // Food set to 10 plus the berry's 5 gives 15, and the stack falls from 24 to 23.
        Assert.Equal(15f, player.stats.GetStatValue(StatEnum.FOOD));
        Assert.Equal(23, player.items.GetItemCountByTemplateId(6));

        // Use equips (model and stats), use again unequips; an equipped item cannot be dropped.
        player.AddItem(1001000, 1);
        // Attack is read before equipping so the axe's +4 and its removal can be checked against
        // it.
        float attack = player.stats.GetStatValue(StatEnum.ATTACK);
        var model = Object.FindObjectOfType<EquipmentController>().StoneAxeT;
        Select(inv, 1001000);
        inv.ClickBtnUse();
        // This entry is kept so its state and durability can be read after the slot changes.
        var axe = player.items.GetItemsTemplateId(1001000)[0];
        Assert.True(axe.isEquipped && model.activeSelf);
        Assert.Equal(attack + 4, player.stats.GetStatValue(StatEnum.ATTACK));
        Select(inv, 1001000);
        // Drop is off while the selected item is equipped.
        Assert.False(inv.btnDrop.interactable);
        inv.ClickBtnUse();
        Assert.False(model.activeSelf);
        Assert.Equal(attack, player.stats.GetStatValue(StatEnum.ATTACK));

        // Durability falls with use; a broken item goes.
        Select(inv, 1001000);
        // Use equips the axe again so the durability changes below reach it.
        inv.ClickBtnUse();
        player.UpdateDurabilityWeapon(-1);
        // From 100, -1 gives 99; the further -99 brings it to 0, which removes the axe and hides
        // its model.
        Assert.Equal(99, axe.itemDurability);
        player.UpdateDurabilityWeapon(-99);
        Assert.Empty(player.items.GetItemsTemplateId(1001000));
        Assert.False(model.activeSelf);

        Select(inv, 6);
        inv.ClickBtnDrop();
        // The 23 berries go into a single drop box as one stack.
        Assert.Equal(23, player.dropBox.boxs.Values.Single().items[0].itemCount);
        Select(inv, 1000012);
        inv.ClickBtnTrash();
        // One torch is left after trashing the selected one, and no berries remain since they were
        // dropped.
        Assert.Equal((1, 0), (player.items.GetItemCountByTemplateId(1000012), player.items.GetItemCountByTemplateId(6)));
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void BagCellNeedsGoldFullBagDropsAndNewItemsPopUp()
    {
        var inv = Open<PanelInventory>(1);
        var player = MyPlayer.instance;
        var cell = inv.transform.Find("BuyCell").GetComponent<PanelInventortBuyCell>();
        cell.Show();
        // The buy button is off with too little gold, and clicking it anyway leaves the bag at 25
        // slots.
        Assert.False(cell.buyBtn.interactable);
        cell.BtnBuy();
        Assert.Equal(25, player.bag.size);
        cell.AddCoin();
        // Without enough gold, AddCoin opens the shop panel.
        Assert.True(cell.panelShop.gameObject.activeInHierarchy);
        // With 60 gold the bought cell leaves 10, so a cell costs 50; the bag grows to 26 slots,
        // all shown.
        player.balance.golds = 60;
        cell.panelOption.ShowGroup(1);
        // The inventory tab is shown again and the cell refreshed so its button reads the new
        // balance.
        cell.Show();
        cell.BtnBuy();
        Assert.Equal(26, player.bag.size);
        Assert.Equal(10f, player.balance.golds);
        Assert.Equal(26, inv.childObject.Count(c => c.activeSelf));

        // A full bag still tops up a stack but drops what needs a new slot.
        while (player.items.Items.Count < 26)
        {
            // Each axe takes its own entry, so the loop stops once all 26 slots are used.
            player.AddItem(1001000, 1);
        }
        // Waits out the pop-ups for the axes, which are gone after this time as the end of the
        // test shows.
        EngineHost.Run(2.5f);
        player.AddItem(new SavePlayerItems { itemTemplateId = 6, itemCount = 10 });
        player.AddItem(new SavePlayerItems { itemTemplateId = 6, itemCount = 20 });
        // The first 10 join the 24 berries for 34; the next 20 are not added to the stack but all
        // go to a single drop box.
        Assert.Equal(34, player.items.GetItemCountByTemplateId(6));
        Assert.Equal(20, player.dropBox.boxs.Values.Single().items[0].itemCount);

        // Pop-ups show what came and what went, then hide.
        player.DeleteItem(player.items.GetItemsTemplateId(1000012)[0]);
        var popups = Object.FindObjectOfType<PanelNewItem>();
        var shown = popups.GetComponentsInChildren<PanelNewItemSlotTemplate>();
        // Two pop-ups: the 10 berries that came in and the deleted torch with its delete image;
        // the 20 dropped berries add none.
        Assert.Equal(2, popups.showingItem);
        Assert.Contains(shown, t => t.textCount.text == "10" && !t.imgDelete.activeSelf);
        Assert.Contains(shown, t => t.imgDelete.activeSelf);
        EngineHost.Run(2.5f);
        Assert.Equal(0, popups.showingItem);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void QuickSlotsTakeTheSelectedItemUseItOrOpenBuilding()
    {
        var inv = Open<PanelInventory>(1);
        var player = MyPlayer.instance;
        // A floor item (2000100) is added so a building item can be put in a quick slot.
        player.AddItem(2000100, 1);
        var fast = inv.GetComponentInChildren<PanelInventoryFast>();
        var hud = fast.fastInventoryslot;
        // Berries go to slot 0 and then slot 2; slot 0 being empty afterwards shows that putting
        // an item in a new slot clears it from its old one.
        foreach (var (id, slot) in new[] { (6, 0), (6, 2), (1000012, 1), (2000100, 3) })
        {
            Select(inv, id);
            fast.fastSlots[slot].ClickSlot();
        }
        Assert.Null(hud[0].itemTemplate);
        // fastItems holds each slot's item object id.
        Assert.Equal(player.items.GetItemsTemplateId(6)[0].itemObjectId, player.fastItems[2]);

        hud[2].ClickSlot();
        // Clicking the berries slot uses one: 24 becomes 23.
        Assert.Equal("23", hud[2].textCount.text);
        hud[1].ClickSlot();
        // The torch slot equips it.
        Assert.True(hud[1].itemTemplate.isEquipped);
        hud[3].ClickSlot();
        // The floor slot opens building, seen through the joystick's build button.
        Assert.True(Object.FindObjectOfType<JoystickController>().BtnBuild[0].activeSelf);

        player.DeleteItem(hud[3].itemTemplate);
        Assert.Null(hud[3].itemTemplate);
        // Deleting the item empties its quick slot, whose id goes back to 0.
        Assert.Equal(0, player.fastItems[3]);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void CraftPagesMultiplierCraftAndIngredientRecipe()
    {
        // 20 more Buildings recipes make a second page; the last makes wood.
        var recipes = ParseObjects.instance.recipes.Recipes;
        for (int i = 0; i < 20; i++)
        {
            // Ids 100 to 119, type Buildings, each taking one item 14; 119 makes item 3 instead of
            // 2000101.
            recipes.Add(new RecipeTemplate { recipe_id = 100 + i, type = "Buildings", product_item_id = i == 19 ? 3 : 2000101, ingredient = new[] { new Ingredients { item_id = 14, item_count = 1 } } });
        }
        try
        {
            var menu = StartNewGame();
            var player = MyPlayer.instance;
            player.AddItem(3, 2);
            player.AddItem(14, 6);
            menu.panelOption.ShowGroup(2);
            EngineHost.Step();
            // The tab opens on its first recipe, the axe, with its ingredients.
            var craft = menu.panelOption.groups[2].GetComponent<PanelCraft>();
            Assert.False(craft.btnNextPage.interactable || craft.btnPrevPage.interactable);
            var ing = craft.craftIngredients;
            var rows = ing.GetComponentsInChildren<PanelCraftIngredientTemplate>();
            // Rows read needed over held: the axe needs 1 of item 3 (2 held) and 3 of item 14 (6
            // held).
            Assert.Equal(new[] { "1/2", "3/6" }, rows.Select(r => r.textCount.text));
            ing.BtnMultiplyAdd();
            Assert.Equal("6/6", rows[1].textCount.text);
            // At two crafts item 14 reads 6/6; a third would need 9 of the 6 held, so Add turns
            // off.
            Assert.False(ing.btnMultiplyAdd.interactable);
            ing.BtnMultiplyDec();
            Assert.Equal("1", ing.textMultiplyCount.text);
            ing.BtnMultiplyMax();
            // Max gives min(2 / 1, 6 / 3) = 2.
            Assert.Equal("2", ing.textMultiplyCount.text);
            ing.BtnMultiplyDec();
            // Back to 1 and one axe is crafted, leaving 1 of item 3, so the first row reads 1/1.
            ing.BtnCraft();
            Assert.Equal(1, player.items.GetItemCountByTemplateId(1001000));
            Assert.Equal("1", craft.craftRecipeInfo.textCount.text);
            Assert.Equal("1/1", rows[0].textCount.text);
            // rows still holds the same row objects, which the panel reuses for the pickaxe: it
            // needs 2 of item 3 and 1 is held.
            craft.craftRecipe.GetComponentsInChildren<PanelCraftSlotTemplate>()[1]._thisToogle.isOn = true;
            Assert.Equal(("Stone pickaxe", "2/1"), (craft.craftRecipeInfo.textName.text, rows[0].textCount.text));

            rows[0].ClickItem();
            // Clicking item 3's row jumps to the recipe that makes it, 119, which the 20 added
            // Buildings recipes put on page 1; only Prev is then on.
            Assert.Equal(("Buildings", 1), (craft.selectType, (int)craft.page));
            Assert.True(craft.btnPrevPage.interactable && !craft.btnNextPage.interactable);
            Assert.Contains(craft.craftRecipe.GetComponentsInChildren<PanelCraftSlotTemplate>(), s => s.myItem?.recipe_id == 119 && s._thisToogle.isOn);
            craft.BtnPage(-1);
            Assert.True(craft.btnNextPage.interactable);

            // The campfire takes a torch, whose click opens the torch's recipe.
            craft.SelectItem(ParseObjects.instance.recipes.GetRecipeById(20));
            // The third ingredient row (index 2) is the torch; its recipe 3 sits on Instruments
            // page 0.
            ing.GetComponentsInChildren<PanelCraftIngredientTemplate>()[2].ClickItem();
            Assert.Equal(("Instruments", 0), (craft.selectType, (int)craft.page));
            Assert.Contains(craft.craftRecipe.GetComponentsInChildren<PanelCraftSlotTemplate>(), s => s.myItem?.recipe_id == 3 && s._thisToogle.isOn);
            Assert.Equal(0, EngineHost.ErrorCount);
        }
        finally
        {
            // Runs even if an assert fails, so no added recipe is left for other tests.
            recipes.RemoveAll(r => r.recipe_id >= 100);
        }
    }

    [Fact]
    public void MaxWithIngredientsForOneCraftLeavesOneAndCraftEnabled()
    {
        var craft = Open<PanelCraft>(2);
        MyPlayer.instance.AddItem(3, 1);
        MyPlayer.instance.AddItem(14, 3);
        craft.SelectItem(ParseObjects.instance.recipes.GetRecipeById(1));
        craft.craftIngredients.BtnMultiplyMax();
        // Exactly one craft's worth of items (1 of item 3, 3 of item 14) makes Max give 1 and
        // leaves Craft on.
        Assert.Equal("1", craft.craftIngredients.textMultiplyCount.text);
        Assert.True(craft.craftIngredients.btnCraft.interactable);
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
