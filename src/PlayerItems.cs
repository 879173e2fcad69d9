/*
 * Holds the player's inventory as a flat list of item instances and keeps listeners in step by
 * raising WorldEvents on add, delete and update. Each PlayerItemsTemplate pairs per-instance state
 * (object id, count, durability, equipped flag) with an ItemTemplate looked up by template id from
 * ParseObjects when it is constructed. The Update methods change a field only when the new value
 * differs, then raise the matching event. The static ItemFoSave overloads build SavePlayerItems
 * records from live items, resource drops or a single template id, all with isEquipped written as
 * false. The query methods filter the list by template, type, slot or equipped state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerItemsColection
{
    /// <summary>
    /// Kept in insertion order, so each Find-based lookup returns the earliest matching entry.
    /// </summary>
    public List<PlayerItemsTemplate> Items = new List<PlayerItemsTemplate>();

    public PlayerItemsColection()
    {

    }

    public void Clear()
    {
        Items.Clear();
    }

    /// <summary>
    /// Removes every unequipped item through DeleteItem, so each removal raises ItemDelete.
    /// </summary>
    public void DeleteNotEqip()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            if(!Items[i].isEquipped)
            {
                DeleteItem(Items[i]);
                // DeleteItem shifts later entries down one index, so the loop steps back to
                // recheck the same index. With [A, B], both unequipped, deleting A at i=0 moves B
                // to index 0, and the decrement lets i=0 be checked again instead of skipping B.
                i--;
            }
        }
    }

    /// <summary>
    /// Replaces the whole list with saved entries and raises no count events. UpdateItem then
    /// overwrites the template's default durability and the equip state with the saved values. Only
    /// equipped entries raise ItemEqip, and they do so after the item is already in Items.
    /// </summary>
    public void LoadItem(List<SavePlayerItems> itemsLoad)
    {
        Items.Clear();

        foreach (var itemLoad in itemsLoad)
        {
            var itemAdd = new PlayerItemsTemplate(itemLoad.itemObjectId, itemLoad.itemTemplateId, itemLoad.itemCount);
            itemAdd.UpdateItem(itemLoad.itemCount, itemLoad.itemDurability, itemLoad.isEquipped);

            Items.Add(itemAdd);

            if (itemLoad.isEquipped)
            {
                WorldEvents.ItemEqip(itemAdd);
            }
        }
    }

    public void UpdateItem(int itemObjectId, int itemCount, int itemDurability, bool isEquipped)
    {
        // When no item has this object id, Find returns null and the overload below returns
        // without effect.
        var item = Items.Find(r => r.itemObjectId == itemObjectId);
        UpdateItem(item, itemCount, itemDurability, isEquipped);
    }

    public void UpdateItem(PlayerItemsTemplate item, int itemCount, int itemDurability, bool isEquipped)
    {
        if(item == null)
        {
            return;
        }

        // Count, durability and equip state are applied in that order. Each raises its own event
        // only when its value actually changes, so one call raises between zero and three events.
        UpdateItemCount(item, itemCount);
        UpdateItemDurability(item, itemDurability);
        UpdateItemEquipped(item, isEquipped);
    }
    


    public void UpdateItemCount(PlayerItemsTemplate item, int itemCount)
    {
        if (item == null)
        {
            return;
        }

        if(item.itemCount != itemCount)
        {
            // The signed change passed to listeners is taken before the count is overwritten:
            // going from 5 to 3 gives -2, and from 3 to 8 gives +5.
            var dif = itemCount - item.itemCount;

            item.UpdateItemCount(itemCount);
            WorldEvents.ItemUpdateCount(item, dif);
        }
    }

    public void UpdateItemDurability(PlayerItemsTemplate item, int itemDurability)
    {
        if (item == null)
        {
            return;
        }

        if (item.itemDurability != itemDurability)
        {
            item.UpdateItemDurability(itemDurability);
            WorldEvents.ItemUpdateDurability(item);
        }
    }

    public void UpdateItemEquipped(PlayerItemsTemplate item, bool isEquipped)
    {
        if (item == null)
        {
            return;
        }

        if (item.isEquipped != isEquipped)
        {
            // The equip sound plays only when the item becomes equipped, but ItemEqip is raised
            // for both equipping and unequipping.
            if (isEquipped)
            {
                PlayerSound.EquipItem();
            }

            item.UpdateItemEquipped(isEquipped);
            WorldEvents.ItemEqip(item);
        }
    }

    /// <summary>
    /// Always appends a new entry and never merges with an existing one of the same object or
    /// template id. The count event reports the full count as the change, as if it rose from zero.
    /// </summary>
    public void AddItem(int itemObjectId, int itemTemplateId, int itemCount)
    {
        var item = new PlayerItemsTemplate(itemObjectId, itemTemplateId, itemCount);

        Items.Add(item);
        WorldEvents.ItemUpdateCount(item, itemCount);
    }

    public void DeleteItem(PlayerItemsTemplate item)
    {
        // Deleting an equipped item plays the break sound before the item leaves the list.
        if(item.isEquipped)
        {
            PlayerSound.Breakitem();
        }

        Items.Remove(item);
        WorldEvents.ItemDelete(item);
    }

    public void PrintItem()
    {
        foreach (PlayerItemsTemplate item in Items)
        {
            var s = string.Empty;
            s += " itemObjectId " + item.itemObjectId;
            s += " itemCount " + item.itemCount;
            s += " itemName " + item.itemInfo.itemName;
            Debug.Log(s);
        }
    }

    /// <summary>
    /// The same template can appear as several entries, so their counts are summed: stacks of 3 and
    /// 4 give 7. Entries whose template was not found are skipped, and the result is 0 when nothing
    /// matches.
    /// </summary>
    public int GetItemCountByTemplateId(int templateId)
    {

        var itemsFind = Items.FindAll(r =>  (r.itemInfo != null && r.itemInfo.itemId == templateId));
        var res = 0;

        foreach (var item in itemsFind)
        {
            res += item.itemCount;
        }

        return res;
    }

    public PlayerItemsTemplate GetItemById(int Id)
    {
        return Items.Find(r => r.itemObjectId == Id);
    }

    /// <summary>
    /// Returns the first item in list order whose template has any action on this stat, or null
    /// when none has.
    /// </summary>
    public PlayerItemsTemplate GetItemWithStat(StatEnum stat)
    {
        foreach (var item in Items)
        {
            if (item.itemInfo == null)
                continue;
            foreach (var action in item.itemInfo.actions)
            {
                if(action.stat == stat)
                {
                    return item;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Saved records come from each item's ItemFoSave, so their equipped flag is always false.
    /// </summary>
    public List<SavePlayerItems> GetListForSave()
    {
        var res = new List<SavePlayerItems>();

        foreach (PlayerItemsTemplate item in Items)
        {
            var itemSave = ItemFoSave(item);
            res.Add(itemSave);
        }

        return res;
    }

    public static List<SavePlayerItems> ItemFoSave(List<PlayerItemsTemplate> items)
    {
        var res = new List<SavePlayerItems>();

        foreach (PlayerItemsTemplate item in items)
        {
            var itemSave = new SavePlayerItems();
            itemSave.itemTemplateId = item.itemInfo.itemId;
            itemSave.itemObjectId = item.itemObjectId;
            itemSave.itemCount = item.itemCount;
            itemSave.itemDurability = item.itemDurability;
            itemSave.isEquipped = false;
            res.Add(itemSave);
        }

        return res;
    }

    public static SavePlayerItems ItemFoSave(PlayerItemsTemplate item)
    {
        return item.ItemFoSave();
    }

    /// <summary>
    /// Turns resource drops into save records for new items, using object id 0 and the template's
    /// default durability.
    /// </summary>
    public static List<SavePlayerItems> ItemFoSave(List<ResourceAddItem> items)
    {
        var res = new List<SavePlayerItems>();

        foreach (ResourceAddItem item in items)
        {
            var itemTemplate = ParseObjects.instance.items.GetTemplateById(item.id);
            var itemSave = new SavePlayerItems();
            itemSave.itemTemplateId = itemTemplate.itemId;
            itemSave.itemObjectId = 0;
            itemSave.itemCount = item.count;
            itemSave.itemDurability = itemTemplate.durability;
            itemSave.isEquipped = false;
            res.Add(itemSave);
        }

        return res;
    }

    public static List<SavePlayerItems> ItemFoSave(int itemId, int itemCount)
    {
        var res = new List<SavePlayerItems>();

        var itemTemplate = ParseObjects.instance.items.GetTemplateById(itemId);
        var itemSave = new SavePlayerItems();
        itemSave.itemTemplateId = itemTemplate.itemId;
        itemSave.itemObjectId = 0;
        itemSave.itemCount = itemCount;
        itemSave.itemDurability = itemTemplate.durability;
        itemSave.isEquipped = false;
        res.Add(itemSave);

        return res;
    }

    public bool CheckCraft(int recipeId, int mul)
    {
        var recipe = ParseObjects.instance.recipes.GetRecipeById(recipeId);
        return CheckCraft(recipe, mul);
    }

    /// <summary>
    /// The recipe can be crafted mul times only if, for each ingredient, the total across all
    /// stacks reaches item_count * mul. An ingredient of 2 with mul 3 needs at least 6. The check
    /// stops at the first shortfall, and a recipe with no ingredients passes.
    /// </summary>
    public bool CheckCraft(RecipeTemplate recipe, int mul)
    {
        foreach (Ingredients ing in recipe.ingredient)
        {
            var count = GetItemCountByTemplateId(ing.item_id);

            if (count < ing.item_count * mul)
            {
                return false;
            }
        }

        return true;
    }

    public List<PlayerItemsTemplate> GetItemsTemplateId(int templateId)
    {

        return Items.FindAll(r => (r.itemInfo != null && r.itemInfo.itemId == templateId));
    }

    public List<PlayerItemsTemplate> GetItemsType(string type)
    {
        return Items.FindAll(r => (r.itemInfo != null && r.itemInfo.type == type));
    }

    public List<PlayerItemsTemplate> GetItemsForSlot(string slot)
    {
        return Items.FindAll(r => (r.itemInfo != null && r.itemInfo.slot.CompareTo(slot) == 0));
    }

    /// <summary>
    /// Only equipped items are searched, and the first one whose template slot equals the given
    /// slot is returned.
    /// </summary>
    public PlayerItemsTemplate GetItemInSlot(string slot)
    {
        var list = GetItemsEqip();
        return list.Find(r => (r.itemInfo != null && r.itemInfo.slot.CompareTo(slot) == 0));
    }

    public bool GetItemInSlotEqiped(string slot)
    {
        var item = GetItemInSlot(slot);
        return item != null;
    }

    public List<PlayerItemsTemplate> GetItemsEqip()
    {
        return Items.FindAll(r =>  r.isEquipped);
    }

    public List<PlayerItemsTemplate> GetItemsUneqip()
    {
        return Items.FindAll(r => !r.isEquipped);
    }

    public List<PlayerItemsTemplate> GetItemsForFastInventory()
    {
        // Keeps items whose template properties mark them either for use or for equipping.
        return Items.FindAll(r => r.itemInfo.properties.is_for_use || r.itemInfo.properties.is_for_equip);
    }
}


/// <summary>
/// Per-instance item state. The template reference is NonSerialized and is rebuilt from the
/// template id through the constructor.
/// </summary>
[Serializable]
public class PlayerItemsTemplate
{
    [NonSerialized]
    public ItemTemplate itemInfo;

    public int itemObjectId;
    public int itemCount;
    public int itemDurability;
    public bool isEquipped;

    public PlayerItemsTemplate(int itemObjectId, int itemTemplateId, int itemCount)
    {
        this.itemObjectId = itemObjectId;
        this.itemCount = itemCount;
        isEquipped = false;

        itemInfo = ParseObjects.instance.items.GetTemplateById(itemTemplateId);

        // If no template is found, itemInfo stays null and durability stays 0. The collection's
        // null-checking queries then skip such an item.
        if (itemInfo != null)
        {
            itemDurability = itemInfo.durability;
        }
    }

    public void UpdateItem(int itemCount, int itemDurability, bool isEquipped)
    {
        this.itemCount = itemCount;
        this.itemDurability = itemDurability;
        this.isEquipped = isEquipped;
    }

    public void UpdateItemCount(int itemCount)
    {
        this.itemCount = itemCount;
    }

    public void UpdateItemDurability(int itemDurability)
    {
        this.itemDurability = itemDurability;
    }

    public void UpdateItemEquipped(bool isEquipped)
    {
        this.isEquipped = isEquipped;
    }

    /// <summary>
    /// The saved template id is read from itemInfo, so this needs a resolved template. The equipped
    /// state is always written as false.
    /// </summary>
    public SavePlayerItems ItemFoSave()
    {
        var res = new SavePlayerItems();
        res.itemTemplateId = itemInfo.itemId;
        res.itemObjectId = itemObjectId;
        res.itemCount = itemCount;
        res.itemDurability = itemDurability;
        res.isEquipped = false;
        return res;
    }
}
