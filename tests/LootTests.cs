/*
 * Opens loot chests, drop boxes and a built player chest through the interaction panel. It checks
 * the loot window and the player's chest, box and bag data, and what a save, a new game in another
 * slot and a load keep. Start loads the game scene and seeds Random with 3 before the new game, so
 * the random draws after it repeat between runs. Open stands the player 1.5 units beside a target,
 * points the camera at it, taps the screen centre twice and waits for the window. Each test ends
 * by requiring no engine errors.
 */
using System.Linq;
using Survival.Interface;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Game.PlayerChest;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LootTests : GameTest
{
    static MyPlayer P => MyPlayer.instance;
    static UserControlPerson U => UserControlPerson.instance;
    PanelMenu menu;
    PanelLoot Loot => menu.saveManager.panelLoot;
    PanelPlayerChest Chest => menu.saveManager.panelPlayerChest;
    /// <summary>
    /// The first chest of type 1 in the scene; First throws when there is none.
    /// </summary>
    static LootChest LootChest1 => Object.FindObjectsOfType<LootChest>().First(c => c.typeId == 1);
    static PanelInteraction Interaction => Object.FindObjectOfType<PanelInteraction>();

    void Start()
    {
        LoadGame();
        Random.InitState(3);
        menu = Object.FindObjectOfType<PanelMenu>();
        NewGame(menu, 0);
    }

    void SaveThenNewGameInSlot1()
    {
        // Saves the current game, then starts a new game in slot 1 so the data in memory is
        // replaced before LoadSlot0 brings the save back.
        menu.saveManager.SaveGame();
        EngineHost.Step(2);
        NewGame(menu, 1);
    }

    void LoadSlot0()
    {
        menu.Load(0);
        EngineHost.Step(2);
    }

    // From beside the target: a tap selects it, a second tap runs its action.
    static void Open(Transform target)
    {
        U.position = target.position + new Vector3(1.5f, 0f, 0f);
        EngineHost.Run(0.3f);
        var cam = Camera.main.transform;
        // Camera at eye height, 1.6 above the player, facing the target so the centre tap hits it.
        cam.position = U.position + Vector3.up * 1.6f;
        cam.LookAt(target.position);
        for (int i = 0; i < 2; i++)
        {
            Interaction.OnPointerDown(new PointerEventData { position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
        }
        EngineHost.Run(1.2f);
    }

    /// <summary>
    /// Row reads the loot window's i-th list entry; Pick gets the toggle of the i-th slot of a bag
    /// or chest list.
    /// </summary>
    LootItemIconTemplate Row(int i) => Loot.childObject[i].GetComponent<LootItemIconTemplate>();
    static Toggle Pick(FillScrollBox list, int i) => list.childObject[i].GetComponent<SlotTemplate>()._thisToogle;

    [Fact]
    public void ChestOpensListsSelectsTakesDespawnsAndRespawns()
    {
        Start();
        var chest = LootChest1;
        Open(chest.transform);
        // The chest's contents live in the player's data, keyed by chest type 1 and the chest's
        // uniqueId.
        var loot = P.chests.GetChest(1, chest.uniqueId);
        Assert.True(Loot.gameObject.activeSelf && P.inMenu);
        int n = loot.items.Count;
        Assert.Equal(n, Loot.childObject.Count(c => c.activeSelf));
        Assert.Equal(loot.items[0].itemCount.ToString(), Row(0).Count.text);
        // The window shows the chest's 20 gold.
        Assert.Equal("20", Loot.textMoney.text);

        Row(0).OnValueChange();
        Assert.True(Row(0).IsOn);
        int first = loot.items[0].itemTemplateId, had = P.items.GetItemCountByTemplateId(first);
        float gold = P.balance.golds;
        Loot.BtnTakeSelected();
        // Taking the selection also takes the 20 gold, moves the first stack into the bag,
        // shortens the list by one and clears the selection.
        Assert.Equal(gold + 20, P.balance.golds);
        Assert.True(P.items.GetItemCountByTemplateId(first) > had);
        Assert.Equal(n - 1, loot.items.Count);
        Assert.False(Row(0).IsOn);

        Loot.BtnTakeAll();
        Assert.False(Loot.gameObject.activeSelf || P.inMenu);
        // Take all closes the window and leaves the menu; gold stays at +20 because the money was
        // already taken.
        Assert.Equal(gold + 20, P.balance.golds);
        // Opened again while its despawn plays: the chest answers null and the window stays shut.
        Interaction.BtnActionClick();
        EngineHost.Run(1.2f);
        Assert.False(Loot.gameObject.activeSelf || chest.gameObject.activeSelf);

        P.time += 301;
        // Adding 301 s of game time and running 5.5 s is enough for the chest to come back.
        EngineHost.Run(5.5f);
        Assert.True(chest.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void DroppedItemBecomesBoxThatIsTakenAndRemoved()
    {
        Start();
        menu.panelOption.ShowGroup(1);
        EngineHost.Step();
        var inv = menu.panelOption.groups[1].GetComponent<PanelInventory>();
        inv.SelectItem(P.items.GetItemsTemplateId(6)[0]);
        inv.ClickBtnDrop();
        menu.panelOption.Close();
        var box = Object.FindObjectOfType<DropboxController>();
        Assert.Equal(U.position, box.transform.position);
        // Dropping the 24 berries puts a box at the player's position holding all 24 and leaves
        // none in the bag.
        Assert.Equal(24, P.dropBox.Get(box.id).items[0].itemCount);
        Assert.Equal(0, P.items.GetItemCountByTemplateId(6));

        Open(box.transform);
        Assert.True(Loot.gameObject.activeSelf);
        Assert.Equal("24", Row(0).Count.text);
        Loot.BtnTakeAll();
        Assert.Equal(24, P.items.GetItemCountByTemplateId(6));
        Assert.Empty(P.dropBox.boxs);
        // Taking all gives back the 24, removes the box's data and hides both the box and the
        // window.
        Assert.False(box.gameObject.activeSelf || Loot.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    // An equipment entry of count N gives N items; one taken back from a box gets a free id.
    [Fact]
    public void CraftedAndRetakenEquipmentEachHaveTheirOwnId()
    {
        Start();
        menu.panelOption.ShowGroup(1);
        EngineHost.Step();
        var inv = menu.panelOption.groups[1].GetComponent<PanelInventory>();
        var torch = P.items.GetItemsTemplateId(1000012)[0];
        inv.SelectItem(torch);
        inv.ClickBtnUse();
        // The torch is equipped, loses 50 durability, is unequipped, then dropped and taken back
        // from its box.
        P.UpdateDurabilityTorch(-50f);
        inv.SelectItem(torch);
        inv.ClickBtnUse();
        inv.SelectItem(torch);
        inv.ClickBtnDrop();
        menu.panelOption.Close();
        Open(Object.FindObjectOfType<DropboxController>().transform);
        Loot.BtnTakeAll();

        P.AddItem(3, 4);
        menu.panelOption.ShowGroup(2);
        EngineHost.Step();
        var craft = menu.panelOption.groups[2].GetComponent<Survival.Interface.Game.Craft.PanelCraft>();
        craft.SelectItem(ParseObjects.instance.recipes.GetRecipeById(3));
        craft.craftIngredients.BtnMultiplyAdd();
        craft.craftIngredients.BtnCraft();
        var torches = P.items.GetItemsTemplateId(1000012);
        Assert.Equal(4, torches.Select(t => t.itemObjectId).Distinct().Count());
        // 250 is the retaken torch, 300 less the 50 taken off; the three others are at 300, and
        // all four ids differ.
        Assert.Equal(new[] { 250, 300, 300, 300 }, torches.Select(t => t.itemDurability).OrderBy(d => d));
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void PlayerChestStoresBagItemsAndGivesThemBack()
    {
        Start();
        // One chest build item (2000201) so a Chest can be placed with the build button.
        P.AddItem(2000201, 1);
        Object.FindObjectOfType<PanelFastInventorySlot>().panelBuilding.SetBuildType("Chest");
        Aim(Ground(0.5f, -4f));
        SpawnBuildingController.instance.buildScript.BtnBuildClick();
        EngineHost.Step();
        var chest = SpawnBuildingController.instance.buildings.Single();
        int id = chest.uniqueId;
        Open(chest.transform);
        Assert.True(Chest.gameObject.activeSelf && P.inMenu);
        // A new player chest starts empty under its uniqueId.
        Assert.Empty(P.playerChest.boxs[id].items);
        Assert.Equal(P.items.Items.Count, Chest.bagItems.childObject.Count(c => c.activeSelf));

        Pick(Chest.bagItems, 0).isOn = true;
        Chest.BtnPut();
        Assert.Equal(0, P.items.GetItemCountByTemplateId(6));
        // The first bag entry is the 24 berries; putting them in moves the whole stack and clears
        // the bag selection.
        Assert.Equal(24, P.playerChest.boxs[id].items[0].itemCount);
        Assert.Equal(1, Chest.chestItems.childObject.Count(c => c.activeSelf));
        Assert.False(Pick(Chest.bagItems, 0).isOn);

        Pick(Chest.chestItems, 0).isOn = true;
        Chest.BtnTake();
        Assert.Equal(24, P.items.GetItemCountByTemplateId(6));
        // Taking it back returns all 24 and leaves the chest empty.
        Assert.Empty(P.playerChest.boxs[id].items);
        Chest.Close();
        Assert.False(Chest.gameObject.activeSelf || P.inMenu);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void BoxesAndPlayerChestsRoundTripThroughSave()
    {
        Start();
        P.DropItem(P.items.GetItemsTemplateId(1000012)[0]);
        // Chest 7 is filled directly in the data with 5 of item 3, with no chest object in the
        // scene.
        P.playerChest.Get(7).items.Add(new SavePlayerItems { itemTemplateId = 3, itemCount = 5 });
        SaveThenNewGameInSlot1();
        Assert.Null(Object.FindObjectOfType<DropboxController>());
        // The new game in slot 1 has neither the box nor the chest data.
        Assert.Empty(P.playerChest.boxs);

        LoadSlot0();
        var box = Object.FindObjectOfType<DropboxController>();
        Assert.Equal(1000012, P.dropBox.Get(box.id).items[0].itemTemplateId);
        // The load restores the dropped torch's box and chest 7's 5 items.
        Assert.Equal(5, P.playerChest.boxs[7].items[0].itemCount);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    // SpawnChestController.Load and ShowDespawed read the chests' despawned list.
    [Fact]
    public void EmptiedChestShowsAfterNewGameAndSavedDespawnStaysHiddenAfterLoad()
    {
        Start();
        var chest = LootChest1;
        Open(chest.transform);
        Loot.BtnTakeAll();
        EngineHost.Run(1.2f);
        Assert.False(chest.gameObject.activeSelf);

        SaveThenNewGameInSlot1();
        // The new game in slot 1 shows the emptied chest again.
        Assert.True(chest.gameObject.activeSelf);
        LoadSlot0();
        // Loading slot 0 hides it again, as the save kept it despawned.
        Assert.False(chest.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
