/*
 * Keeps all of the player's game state in one lazily created singleton and routes every inventory,
 * equipment, combat, gathering, crafting and stat change through it. The constructor builds the
 * manager objects and grants the starting items; the `instance` getter then runs
 * `MApplication.instance.Init()` once the singleton is stored. Item additions check bag capacity
 * per stack, and anything that does not fit is handed to `WorldEvents.PlayerDropItem`. Equipped
 * items feed `UpdateStats`, which rebuilds stats from defaults. A pool of used object ids hands
 * out unique ids for new stacks. `Save` and `Load` copy these fields, plus sky and weather state,
 * to and from a `.bin` file.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Linq;
using System.Security.Cryptography;
using System;

public class MyPlayer
{
    public PlayerItemsColection items;
    public PlayerStats stats;
    public PlayerSkills skills;
    public Balance balance;
    public Bag bag;
    public ResourceManager resources;
    public AnimalsManager animals;
    public DropBoxManager dropBox;
    public PlayerChestManager playerChest;
    public ChestManager chests;
	public BuildingManager buildings;
	public QuestsManager quests;
	public TutorialManager tutorial;

    //---------------------
    // Save data
    // -----------
    // player position
    public Vector3 savePosition;
    public Quaternion saveRotation;

    /// <summary>
    /// Default to `Vector3.zero` until a save or gameplay sets them; `Save` and `Load` carry both
    /// through.
    /// </summary>
    public Vector3 bedPosition = Vector3.zero;
    public Vector3 diePosition = Vector3.zero;

    public float SpeedMultiplier = 1.0f;

    public int daysCount;
    public long time;

    public bool isFirst;

    public int Deads;
    public int Kills;
    public int Builds;

    /// <summary>
    /// Six quick-slot entries, saved and loaded as a whole array; `ClearFastItems` resets every
    /// entry to zero.
    /// </summary>
    public int [] fastItems = new int[6];

    //---------------------

    private static MyPlayer _instance;

    /// <summary>
    /// Private so the only ways to build a player are the `instance` getter and `NewGame`; managers
    /// are created before `AddStartItems` because `AddItem` reports to `quests`.
    /// </summary>
    private MyPlayer()
    {
        items = new PlayerItemsColection();
        stats = new PlayerStats();
        skills = new PlayerSkills();
        balance = new Balance();
        bag = new Bag();
        resources = new ResourceManager();
        animals = new AnimalsManager();
        dropBox = new DropBoxManager();
        chests = new ChestManager();
        playerChest = new PlayerChestManager();
		buildings = new BuildingManager();
		quests = new QuestsManager();
		tutorial = new TutorialManager();

        AddStartItems();
    }

    public static MyPlayer instance
    {
        get
        {
            // `_instance` is assigned before `Init` runs, so code inside `Init` that reads
            // `MyPlayer.instance` gets this object rather than building another.
            if (_instance == null)
            {
                _instance = new MyPlayer();
                MApplication.instance.Init();
            }
            return _instance;
        }
    }

    private bool _inMenu = true;
    public bool inMenu
    {
        get { return _inMenu; }
        set
        {
            _inMenu = value;
            // Player rotation is enabled exactly when the menu is closed, so every change of this
            // flag also toggles rotation.
            WorldEvents.PlayerRotate(!value);
        }
    }

    public void AddStartItems()
    {
        AddItem(6, 24);
        AddItem(1000012, 2);
    }

    public void AddTestItems()
    {
        AddItem(6, 24);
        AddItem(1000012, 2);
        AddItem(1001000, 1);
        AddItem(1001100, 1);
        AddItem(1001200, 1);
        AddItem(1002000, 2);
        AddItem(1003000, 1);
        AddItem(1004000, 1);
        AddItem(1000012, 1);
        AddItem(3002000, 1);
        AddItem(3002100, 1);
        AddItem(3002200, 1);
        AddItem(3002300, 1);

        AddItem(2000100, 10);
        AddItem(2000101, 10);
        AddItem(2000102, 10);
        AddItem(2000103, 10);
        AddItem(2000104, 10);
        AddItem(2000105, 10);
        AddItem(2000106, 10);
        AddItem(2000107, 10);
        AddItem(2000108, 10);
        AddItem(2000301, 10);
        AddItem(2000302, 10);
        AddItem(2000303, 10);
        AddItem(2000304, 10);
        AddItem(2000305, 10);
        AddItem(2000306, 10);
        AddItem(2000307, 10);
        AddItem(2000308, 10);
    }

    //---------------------
    // Inventory
    // ----------
    public bool ChackAddItem(int itemId, int itemCount)
    {
        List<PlayerItemsTemplate> list = items.GetItemsTemplateId(itemId);
        foreach (PlayerItemsTemplate item in list)
        {
            // Dry run of the stacking in `AddItem`: each existing stack of this template absorbs
            // up to its free room without being changed.
            int add = Mathf.Min(itemCount, item.itemInfo.max_stack - item.itemCount);
            itemCount -= add;

            if (itemCount <= 0)
                break;
        }

        // Counts the new stacks the remainder needs, which is the remainder divided by
        // `max_stack`, rounded up. For example, with `max_stack` 20, one stack at 15 and 30 to
        // add, 5 tops that stack up and 25 remain, giving 2 new slots.
        int newSlot = 0;
        ItemTemplate itemTemplate = ParseObjects.instance.items.GetTemplateById(itemId);
        while (itemCount > 0)
        {
            int add = Mathf.Min(itemCount, itemTemplate.max_stack);
            itemCount -= add;
            newSlot++;
        }

        // Capacity is measured in stacks: current stack entries plus the new ones must not exceed
        // `bag.size`.
        if (items.Items.Count + newSlot <= bag.size)
            return true;
        return false;
    }

    public void AddItem(int itemId, int itemCount, bool ignoreProgress = false)
    {
        // Quest progress counts the full requested amount and is recorded before any stacking.
        if (!ignoreProgress)
            quests.AddProgress("item", itemId, itemCount);

        // Tops up existing stacks first, in the order `GetItemsTemplateId` returns them. No
        // capacity check is done here; the list overload performs that through `ChackAddItem`.
        List<PlayerItemsTemplate> list = items.GetItemsTemplateId(itemId);
        foreach (PlayerItemsTemplate item in list)
        {
            int add = Mathf.Min(itemCount, item.itemInfo.max_stack - item.itemCount);
            items.UpdateItemCount(item, item.itemCount + add);
            itemCount -= add;

            if (itemCount <= 0)
                break;
        }

        ItemTemplate itemTemplate = ParseObjects.instance.items.GetTemplateById(itemId);
        // Each remaining chunk of up to `max_stack` becomes a new stack with a fresh id from the
        // pool, so 45 units with `max_stack` 20 make stacks of 20, 20 and 5.
        while (itemCount > 0)
        {
            int add = Mathf.Min(itemCount, itemTemplate.max_stack);
            itemCount -= add;

            items.AddItem(GetNewObjectId(), itemTemplate.itemId, add);
        }
    }

    public void AddItem(List<ResourceAddItem> listItems, bool ignoreProgress = false)
    {
        if (listItems == null)
            return;

        AddItem(PlayerItemsColection.ItemFoSave(listItems), ignoreProgress);
    }

    public void AddItem(SavePlayerItems listItems, bool ignoreProgress = false)
    {
        // Wraps the single entry so it goes through the same capacity and overflow handling as a
        // list.
        List<SavePlayerItems> items = new List<SavePlayerItems>();
        items.Add(listItems);
        AddItem(items, ignoreProgress);
    }

    public void AddItem(List<SavePlayerItems> listItems, bool ignoreProgress = false)
    {
        if (listItems == null)
        {
            Debug.Log("resourceAddItems == null");
            return;
        }

        List<SavePlayerItems> newItems = new List<SavePlayerItems>();

        // Each entry is checked against the inventory as earlier entries have already changed it,
        // so one oversized entry does not block the rest.
        for (int i = 0; i < listItems.Count; i++)
        {
            if (ChackAddItem(listItems[i].itemTemplateId, listItems[i].itemCount))
            {
                ItemTemplate itemTemplate = ParseObjects.instance.items.GetTemplateById(listItems[i].itemTemplateId);
                // Equippable items never stack: each unit gets its own id and takes the durability
                // from the entry. This path does not call `AddProgress`, so quest progress is not
                // recorded for these items. The entry's `itemObjectId` ends up holding the last id
                // issued.
                if (itemTemplate.properties.is_for_equip)
                {
                    for (int n = 0; n < listItems[i].itemCount; n++)
                    {
                        listItems[i].itemObjectId = GetNewObjectId();

                        items.AddItem(listItems[i].itemObjectId, listItems[i].itemTemplateId, 1);
                        items.UpdateItem(listItems[i].itemObjectId, 1, listItems[i].itemDurability, false);
                    }
                }
                else
                AddItem(listItems[i].itemTemplateId, listItems[i].itemCount, ignoreProgress);
            }
            else
            {
                // Fallback when there is no room for new stacks. The add is still allowed when a
                // partially filled stack exists and the new total stays within the same number of
                // full stacks. For example, with `max_stack` 20 and 25 owned, adding 10 gives
                // 35/20 = 1 = 25/20, so it is accepted, while adding 20 gives 45/20 = 2, so the
                // entry is dropped.
                int allCount = items.GetItemCountByTemplateId(listItems[i].itemTemplateId);
                int slotTolal = ParseObjects.instance.items.GetTemplateById(listItems[i].itemTemplateId).max_stack;

                if (((allCount % slotTolal) > 0) && (allCount / slotTolal) == (allCount + listItems[i].itemCount) / slotTolal)
                    AddItem(listItems[i].itemTemplateId, listItems[i].itemCount, ignoreProgress);
                else
                    newItems.Add(listItems[i]);
            }
        }

        if (newItems.Count > 0)
        {
            // Rejected entries are spawned into the world rather than lost, and the player is told
            // the inventory is full.
            WorldEvents.PlayerDropItem(newItems);
            WorldEvents.SystemMsg(Localization.GetText("#InventoryIsFull"));
        }
    }

    public void UseItem(PlayerItemsTemplate item)
    {
        if (items == null)
        {
            Debug.Log("resourceAddItems == null");
            return;
        }

        // ----
        // use
        foreach (ItemActions action in item.itemInfo.actions)
        {
            // Only the HP, FOOD and ENERGY actions have an effect; any other stat in an item's
            // actions is ignored.
            switch (action.stat)
            {
                case StatEnum.HP:
                    AddHP(action.value);
                    break;
                case StatEnum.FOOD:
                    AddFood(action.value);
                    break;
                case StatEnum.ENERGY:
                    AddEnergy(action.value);
                    break;
            }
        }

        // One unit is consumed per use; the stack is removed once its count reaches zero.
        int count = item.itemCount;
        count--;

        items.UpdateItemCount(item, count);
        if (count <= 0)
            items.DeleteItem(item);

        PlayerSound.EatItem();
    }

    public void ActionItem(PlayerItemsTemplate itemTemplate)
    {
        if (itemTemplate == null || itemTemplate.itemInfo == null)
            return;

        // An item that is both equippable and usable is first toggled and then also consumed.
        if (itemTemplate.itemInfo.properties.is_for_equip)
            EquipItem(itemTemplate, !itemTemplate.isEquipped);

        if(itemTemplate.itemInfo.properties.is_for_use)
            UseItem(itemTemplate);
    }

    public void DeleteItem(int itemId, int itemCount)
    {
        List<PlayerItemsTemplate> list = items.GetItemsTemplateId(itemId);
        // Stacks are sorted ascending by count so the smallest ones are used up first. For
        // example, deleting 8 from stacks of 5 and 20 removes the 5-stack and leaves 17.
        list.Sort((PlayerItemsTemplate v1, PlayerItemsTemplate v2) => { return v1.itemCount.CompareTo(v2.itemCount); });

        foreach (PlayerItemsTemplate item in list)
        {
            int del = Mathf.Min(item.itemCount, itemCount);
            if (del == item.itemCount)
            {
                // A stack that is emptied completely also frees its object id for reuse.
                ClearId(item.itemObjectId);
                items.DeleteItem(item);
            }
            else
                items.UpdateItem(item.itemObjectId, item.itemCount - del, item.itemDurability, item.isEquipped);

            itemCount -= del;

            if (itemCount <= 0)
            {
                return;
            }
        }
        // Reached only when the owned stacks hold less than the requested amount; the stacks found
        // have still been removed.
        Debug.LogError("Item not remove " + itemId);
    }

    public void DeleteItem(PlayerItemsTemplate item)
    {
        // Unequips before deleting and recomputes stats, so the removed gear stops contributing
        // its bonuses.
        if (item.isEquipped)
        {
            items.UpdateItemEquipped(item, false);
            UpdateStats();
        }

        ClearId(item.itemObjectId);
        items.DeleteItem(item);
    }

    public void DeleteItems()
    {
        items.Clear();
    }

    public void DeleteNotEqip()
    {
        items.DeleteNotEqip();
    }

    #region id
    /// <summary>
    /// Object ids currently in use. It must mirror the `itemObjectId` of the held items, so ids are
    /// added when issued or loaded and removed by `ClearId`.
    /// </summary>
    private List<int> pullItemId = new List<int>();

    /// <summary>
    /// Returns 1 for an empty pool. Otherwise it sorts the pool and returns the first gap above an
    /// existing id, or the maximum plus one. For example, {1,2,4} gives 3, {1,2,3} gives 4, and
    /// {3,4} gives 5, because gaps below the smallest id are not reused.
    /// </summary>
    private int GetNewObjectId()
    {
        if (pullItemId.Count == 0)
            pullItemId.Add(1);
        else
        {
            pullItemId.Sort((int v1, int v2) => { return v1.CompareTo(v2); });
            for (int i = 0; i < pullItemId.Count - 1; i++)
                if (pullItemId[i + 1] - pullItemId[i] > 1)
                {
                    pullItemId.Add(pullItemId[i] + 1);
                    return pullItemId[pullItemId.Count - 1];
                }

            pullItemId.Add(pullItemId[pullItemId.Count - 1] + 1);
        }

        return pullItemId[pullItemId.Count - 1];
    }

    private void ClearId(int id)
    {
        pullItemId.Remove(id);
    }

    private void UpdatePullItemId()
    {
        // Appends the id of every loaded item to the pool.
        items.Items.ForEach((PlayerItemsTemplate item) => { pullItemId.Add(item.itemObjectId); });
    }
    #endregion

    #region drop
    //--------------------
    // drop interface
    // ---------

    public void DropAll()
    {
        if (items.Items.Count <= 0)
            return;

        // Only raises the drop event with a save-form copy of every stack.
        WorldEvents.PlayerDropItem(items.GetListForSave());
    }

    public void DropNotEqip()
    {
        if (this.items.Items.Count <= 0)
            return;

        // Drops only unequipped stacks, converted to save entries.
        List<SavePlayerItems> items = PlayerItemsColection.ItemFoSave(this.items.GetItemsUneqip());

        WorldEvents.PlayerDropItem(items);
    }

    public void DropItem(PlayerItemsTemplate item)
    {
        if (item == null)
            return;

        WorldEvents.PlayerDropItem(new List<SavePlayerItems>() { PlayerItemsColection.ItemFoSave(item) });
    }
    #endregion

    //--------------------
    // DropBox interface
    // ---------

    public void GetDropBox(DropBox box)
    {
        GetDropBox(box, box.items);
    }

    public void GetDropBox(DropBox box, List<SavePlayerItems> Items)
    {
        List<SavePlayerItems> listNew = new List<SavePlayerItems>();
        // A copy is iterated because `Items` may be `box.items` itself, and removing from a list
        // while enumerating it would throw.
        listNew.AddRange(Items);

        foreach (SavePlayerItems b in listNew)
            box.items.Remove(b);

        // Items that do not fit are dropped back into the world by `AddItem` before the box is
        // checked for destruction.
        AddItem(listNew);
        dropBox.CheckDestroy(box);
    }

    public void GetChest(ChestInteract chest)
    {
        GetChest(chest, chest.items);
    }

    public void GetChest(ChestInteract chest, List<SavePlayerItems> Items)
    {
        // Same copy-then-remove pattern as `GetDropBox`, since `GetChest(chest)` passes
        // `chest.items` as `Items`.
        List<SavePlayerItems> listNew = new List<SavePlayerItems>();
        listNew.AddRange(Items);

        foreach (SavePlayerItems b in listNew)
            chest.items.Remove(b);

        AddItem(listNew);
        chests.CheckDestroy(chest);
    }
    //==============
    //---------------------

    //---------------------
    // Equip
    // -----------
    public void EquipItem(PlayerItemsTemplate item, bool isEquipped)
    {
        // Clears whatever occupies the target slot, including this item, without recomputing
        // stats. The flag is then set and stats are rebuilt once, so equipping keeps one item per
        // slot and equipping with `false` simply empties the slot.
        UnEquipItem(item.itemInfo.slot, false);

        items.UpdateItemEquipped(item, isEquipped);
        UpdateStats();
    }

    public void UnEquipItem(string slotName, bool updateStat = true)
    {
        List<PlayerItemsTemplate> items = this.items.GetItemsEqip();
        foreach (PlayerItemsTemplate item in items)
        {
            if (item.itemInfo.slot.CompareTo(slotName) == 0)
                this.items.UpdateItemEquipped(item, false);
        }

        if(updateStat)
            UpdateStats();
    }

    public void UnEquipAll()
    {
        List<PlayerItemsTemplate> items = this.items.GetItemsEqip();
        foreach (PlayerItemsTemplate item in items)
            this.items.UpdateItemEquipped(item, false);

        UpdateStats();
    }

    public void UpdateStats()
    {
        // Defaults must be restored first; otherwise the bonuses from equipped items would add
        // onto the previous totals on every call.
        stats.SetDefault();

        List<PlayerItemsTemplate> items = this.items.GetItemsEqip();
        foreach (PlayerItemsTemplate item in items)
        {
            foreach (ItemStat stat in item.itemInfo.stats)
            {
                // Bonuses add up: two equipped items with +5 and +3 to the same stat raise it by
                // 8.
                float val = stats.GetStatValue(stat.name);
                val += stat.value;
                stats.SetStatValue(stat.name, val);
            }
        }
    }

    public void UpdateDurability(float damage)
    {
        List<PlayerItemsTemplate> items = this.items.GetItemsEqip();
        foreach (PlayerItemsTemplate item in items)
        {
            // Arm slots are skipped here because weapon and torch wear are handled by
            // `UpdateDurabilityWeapon` and `UpdateDurabilityTorch`.
            if (item.itemInfo.slot.CompareTo("RightArm") == 0 || item.itemInfo.slot.CompareTo("LeftArm") == 0)
                continue;

            int val = item.itemDurability;
            // Callers pass negative damage, so this lowers durability. The cast truncates toward
            // zero, so -0.5 changes nothing.
            val += (int)damage;
            this.items.UpdateItemDurability(item, val);
            // Broken gear is unequipped, which also refreshes stats, and is then removed from the
            // collection.
            if (val <= 0)
            {
                EquipItem(item, false);
                this.items.DeleteItem(item);
            }
        }
    }

    public void UpdateDurabilityWeapon(float damage)
    {
        List<PlayerItemsTemplate> items = this.items.GetItemsEqip();
        foreach (PlayerItemsTemplate item in items)
        {
            // Only the `RightArm` item wears; callers pass -1 per gather or attack.
            if (item.itemInfo.slot.CompareTo("RightArm") == 0)
            {
                int val = item.itemDurability;
                val += (int)damage;
                this.items.UpdateItemDurability(item, val);
                if (val <= 0)
                {
                    EquipItem(item, false);
                    this.items.DeleteItem(item);
                }
            }
        }
    }

    public void UpdateDurabilityTorch(float damage)
    {
        List<PlayerItemsTemplate> items = this.items.GetItemsEqip();
        foreach (PlayerItemsTemplate item in items)
        {
            // Only the `LeftArm` item wears.
            if (item.itemInfo.slot.CompareTo("LeftArm") == 0)
            {
                int val = item.itemDurability;
                val += (int)damage;
                this.items.UpdateItemDurability(item, val);
                if (val <= 0)
                {
                    EquipItem(item, false);
                    this.items.DeleteItem(item);
                }
            }
        }
    }

    public void ClearFastItems()
    {
        fastItems = new int[6];
    }
    //---------------------

    //---------------------
    // Craft
    // -----------
    public void CraftItem(RecipeTemplate recipe, int mul)
    {
        // Ingredients are removed before the product is added, each scaled by `mul`. The product
        // goes through the list overload, so it is dropped if the bag is full.
        foreach (Ingredients i in recipe.ingredient)
            DeleteItem(i.item_id, i.item_count * mul);

        AddItem(PlayerItemsColection.ItemFoSave(recipe.product_item_id, recipe.product_item_count * mul));

        // The tutorial counter drops by one per craft call, whatever `mul` is.
        if (instance.tutorial.neadItem != null && recipe.product_item_id == instance.tutorial.neadItem.id)
        {
            instance.tutorial.neadItem.count--;
            if (tutorial.neadItem.count <= 0)
                WorldEvents.TutorialNextStep();
        }
    }
    //---------------------

    //---------------------
    // Bag
    //--------
    public bool BuyBag()
    {
        // Gold is deducted only when it covers the cost; otherwise nothing changes and the method
        // returns false.
        if (balance.golds < bag.cost)
            return false;

        balance.golds -= bag.cost;
        bag.AddNewCell();
        return true;
    }

    //---------------------
    // Resource
    //--------
    public void ResourceGather(UniqueObject uniqueObject, byte selectAction)
    {
        ResourcesAction resourceActions = resources.GetResourceActions(uniqueObject.uniqueId, uniqueObject.tag);

        if (resourceActions == null)
            return;

        // `action_type` is 0 for a normal hit, 1 when the held item is the wrong tool for stone or
        // tree, and 2 when empty-handed. Resources with `use_hp` keep damage 1 and type 0.
        byte action_type = 0;

        int damage = 1;
        if (!resourceActions.use_hp)
        {
            damage = (int)stats.GetStatValue(StatEnum.ATTACK);

            PlayerItemsTemplate ptItem = items.GetItemInSlot("RightArm");
            if (ptItem != null)
            {
                if ((resourceActions.is_stone && !ptItem.itemInfo.properties.is_for_stone) || (resourceActions.is_tree && !ptItem.itemInfo.properties.is_for_tree))
                {
                    action_type = 1;
                    // With the wrong tool, damage comes from the item's `ATTACK_ALT` value instead
                    // of the player's `ATTACK` stat.
                    damage = ptItem.itemInfo.getStatValue(StatEnum.ATTACK_ALT);
                }
            }
            else
            {
                action_type = 2;
            }
        }

        if ( resources.DoAction(resourceActions, uniqueObject.tag, selectAction, damage) )
        {
            List<ResourceAddItem> addItems = new List<ResourceAddItem>();

            // While the tutorial needs an item this resource can yield, exactly one of that item
            // replaces the normal loot.
            if (tutorial.neadItem != null && tutorial.neadItem.count > 0 && resources.ItemInAction(resourceActions, tutorial.neadItem.id))
            {
                addItems.Add(new ResourceAddItem(tutorial.neadItem.id, 1));
                tutorial.neadItem.count--;

                if (tutorial.neadItem.count <= 0)
                    WorldEvents.TutorialNextStep();
            }
            else
                addItems = resources.AddItem(resourceActions, action_type);

            AddItem(addItems);

            resources.CheckDespawn(resourceActions, uniqueObject.uniqueId);

            // Weapon wear applies only when the selected action is 1.
            if (selectAction == 1)
                UpdateDurabilityWeapon(-1);
        }
    }

    public void Attack(Transform attackedObject, int damage)
    {
        if (attackedObject == null)
            return;

        // Only objects tagged "Animals" that carry a `UniqueObject` are damaged. This path uses
        // the given damage and, unlike `PlayerAttackAnimals`, causes no weapon wear.
        if (attackedObject.tag.CompareTo("Animals") != 0)
            return;

        UniqueObject uo = attackedObject.GetComponent<UniqueObject>();
        if (uo == null)
            return;

        AttackAnimals(uo, damage);
    }

    public void PlayerAttackAnimals(UniqueObject uniqueObject)
    {
        int damage = (int)stats.GetStatValue(StatEnum.ATTACK);
        AttackAnimals(uniqueObject, damage);
        UpdateDurabilityWeapon(-1);
    }

    public void AttackAnimals(UniqueObject uniqueObject, int damage)
    {
        if (uniqueObject == null)
            return;

        AttackAnimal animal = animals.GetAnimal(uniqueObject.uniqueId, uniqueObject.typeId);
        if (animal == null)
            return;

        // `Attack` returns true when the animal is to be removed; only then are the kill counted,
        // the animal removed and its loot granted.
        bool remove = animals.Attack(animal, damage);
        if (remove)
        {
            Kills++;

            animals.Remove(uniqueObject.uniqueId);

            List<ResourceAddItem> addItems = animals.AddItem(animal.template);
            AddItem(addItems);
        }
    }
    //---------------------
    // Attack
    // -----------
    public void PlayerAttacked(float damage)
    {
        // `DEFENSE` is a percentage reduction. For example, 20 damage with 25 defense becomes 20 -
        // 5 = 15. At 100 or more defense the result is zero or less and is raised to the minimum
        // of 1.
        damage -= damage * (stats.GetStatValue(StatEnum.DEFENSE) / 100);

        if (damage <= 0)
            damage = 1;

        AddHP(-damage);

        // Every hit taken wears each equipped non-arm item by 1.
        UpdateDurability(-1.0f);

        WorldEvents.PlayerAttacked();
    }

	//---------------------
	// Building
	// ----------
	public void BuildingSpawn(int buildingId, int clickObjectId, Vector3 pos, int heading)
	{
        Builds++;
		buildings.BuildingSpawn(buildingId, clickObjectId, pos, heading);

		// The building is placed from the inventory item whose template id equals `buildingId`,
		// and one of it is consumed.
		DeleteItem(buildingId, 1);
	}

    public void BuildingDespawn(int buildingId)
    {
        buildings.BuildingDespawn(buildingId);
    }

	//---------------------
	// Stat
	// --------
    public void AddHP(float count = 0)
    {
        float HP = stats.GetStatValue(StatEnum.HP);
        float maxHP = stats.GetMaxValue(StatEnum.HP);
        HP += count;

        // HP is clamped to the maximum. Any call that leaves HP at zero or below, including one
        // made when HP is already zero, counts a death and raises `PlayerDie`.
        if (HP > maxHP)
        {
            HP = maxHP;
        }
        else
        if (HP <= 0)
        {
            HP = 0;

            Deads++;
            PlayerSound.PlayerDeath();
            WorldEvents.PlayerDie();
        }
        stats.SetStatValue(StatEnum.HP, HP);

        WorldEvents.UpdateHP();
    }

    public void AddEnergy(float count = 0)
    {
        float Energy = stats.GetStatValue(StatEnum.ENERGY);
        float maxEnergy = stats.GetMaxValue(StatEnum.ENERGY);
        Energy += count;

        // Energy is clamped to the range 0 to maximum.
        if (Energy > maxEnergy)
            Energy = maxEnergy;
        else
        if (Energy < 0)
            Energy = 0;

        stats.SetStatValue(StatEnum.ENERGY, Energy);

        WorldEvents.UpdateEnergy();
    }

    public float AddFood(float count = 0)
    {
        float Food = stats.GetStatValue(StatEnum.FOOD);
        float maxFood = stats.GetMaxValue(StatEnum.FOOD);
        Food += count;

        // Food is clamped to the range 0 to maximum, and the clamped value is returned.
        if (Food > maxFood)
            Food = maxFood;
        else
        if (Food < 0)
            Food = 0;

        stats.SetStatValue(StatEnum.FOOD, Food);

        WorldEvents.UpdateFood();

        return Food;
    }

    public void Resurrect()
    {
        // Refills HP, FOOD and ENERGY from the MAX_* stat values and notifies each change.
        float value = stats.GetStatValue(StatEnum.MAX_HP);
        stats.SetStatValue(StatEnum.HP, value);

        value = stats.GetStatValue(StatEnum.MAX_FOOD);
        stats.SetStatValue(StatEnum.FOOD, value);

        value = stats.GetStatValue(StatEnum.MAX_ENERGY);
        stats.SetStatValue(StatEnum.ENERGY, value);

        WorldEvents.UpdateHP();
        WorldEvents.UpdateFood();
        WorldEvents.UpdateEnergy();
    }
    //=====
    #region SAVE
    //---------------------
    // Save
    // ----------
    public void Save()
    {
        // Save and load share this path rule, so both read and write the same file.
        string PathSave = SaveLoad.GetCurrentPath() + ".bin";
        MyDebug.Log("Save to " + PathSave);

        SaveLoad save = new SaveLoad();

        save.SetTime(time);
        save.SetCycle(TOD_Sky.Instance.Cycle.DateTime);
        // Weather and rain state are read from the scene's `TOD_Weather`, so one must exist when
        // saving.
        TOD_Weather weather = GameObject.FindObjectOfType<TOD_Weather>();
        SaveWeather savew = new SaveWeather();
        savew.Clouds = weather.Clouds;
        savew.Weather = weather.Weather;
        savew.timer = weather.timer;
        savew.isRainNow = weather.isRainNow;
        savew.changeWeather = weather.changeWeather;
        savew.countWeather = weather.countWeather;
        savew.rainRangeIntensity = weather.rainController.Intensity;
        savew.rainintensity = weather.rainController.intensity;
        savew.rainFogRange = weather.rainController.FogRange;
        save.SetWeather(savew);

        save.TutorialQuest = tutorial.tutorialQuest;
        save.TutorialStep = tutorial.tutorialStep;

        save.Deads = Deads;
        save.Kills = Kills;
        save.Builds = Builds;

        save.DaysCount = daysCount;
        save.isFirst = isFirst;

        save.diePosition = diePosition;
        save.bedPosition = bedPosition;

        save.SetPlayer(savePosition, saveRotation);
        save.SetBagSize(bag.size);
        save.SetPlayerItems(items.Items);

        save.SetFastItem(fastItems);

        save.SetPlayerSkill(skills.skills);
        save.SetPlayerStat(stats.stats);

        // Despawned resources, animals and chests are stored so that `Load` can keep them from
        // reappearing.
        save.SetDespawnResource(resources.GetDespawed());
        save.SetDespawnAnimals(animals.GetDespawed());
        save.SetDespawnChest(chests.GetDespawed());
        save.SetInteractChest(chests.GetInteractObject());

        save.SetDropBox(dropBox.boxs);
        save.chests = playerChest.boxs;

        save.SetBuildings(buildings.GetBuildings());

        save.SetQuestProgress(quests.progress);

        save.Save(PathSave);

        MyDebug.Log("Save end");
    }

    public void Clear()
    {
        dropBox.Clear();
        buildings.Clear();
    }

    public void Load()
    {
        string PathSave = SaveLoad.GetCurrentPath() + ".bin";
        MyDebug.Log("Load from " + PathSave);

        SaveLoad save = SaveLoad.Load(PathSave);

        // A missing or unreadable save leaves the current state untouched.
        if (save == null)
            return;

        // Existing drop boxes and buildings are cleared before saved ones are restored, so they
        // are not duplicated.
        Clear();

        time = save.time;

        // The sky time is restored with `DateTime.FromBinary` from the stored cycle value.
        TOD_Sky.Instance.Cycle.DateTime = DateTime.FromBinary(save.Cycle);
        TOD_Weather weather = GameObject.FindObjectOfType<TOD_Weather>();
        weather.Clouds = save.Weather.Clouds;
        weather.Weather = save.Weather.Weather;
        weather.timer = save.Weather.timer;
        weather.isRainNow = save.Weather.isRainNow;
        weather.changeWeather = save.Weather.changeWeather;
        weather.countWeather = save.Weather.countWeather;
        weather.rainController.Intensity = save.Weather.rainRangeIntensity;
        weather.rainController.intensity = save.Weather.rainintensity;
        weather.rainController.FogRange = save.Weather.rainFogRange;

        diePosition = save.diePosition;
        bedPosition = save.bedPosition;

        savePosition = save.playerPosition;
        saveRotation = save.playerRotation;

        tutorial.tutorialQuest = save.TutorialQuest;
        tutorial.tutorialStep = save.TutorialStep;

        Deads = save.Deads;
        Kills = save.Kills;
        Builds = save.Builds;

        daysCount = save.DaysCount;
        isFirst = save.isFirst;
        bag.size = save.BagSize;

        fastItems = save.fastItems;

        // Items must be loaded before the id pool is filled from them, so new ids avoid the loaded
        // ones.
        items.LoadItem(save.PlayerItems);
        UpdatePullItemId();

        skills.Load(save.playerSkills);
        // Stats are assigned directly from the save; `UpdateStats` is not called here.
        stats.stats = save.playerStats;

        resources.SetDespawed(save.despawnResource);
        animals.SetDespawed(save.despawnAnimals);
        chests.SetDespawed(save.despawnChest);
        chests.SetInteractObject(save.interactChest);

        // The player chest list is kept as is when the save holds none.
        if (save.chests != null) 
            playerChest.boxs = save.chests;
        
        // Box and building data are assigned before their `Load` calls, which act on the newly
        // assigned lists.
        dropBox.boxs = save.boxs;
        dropBox.Load();

        buildings.SetBuildings(save.buildings);
		buildings.Load();

        quests.progress = save.GetQuestProgress();

        MyDebug.Log("Load end ");
    }
    #endregion

    public void NewGame()
    {
        // Replaces the singleton with a fresh player that holds only the start items;
        // `MApplication.instance.Init` is not run again on this path.
        _instance = new MyPlayer();
    }
    //=====
}
