/*
 * Shows the contents of a dropped box or a chest and lets the player take selected or all items.
 * Init must run before loot events arrive; each handler records one source, clears the other and
 * calls Show. Show reads the source's own item list, shows the chest's money and fills one slot
 * per item, all deselected. Taking passes the chosen items, and a chest's gold, to MyPlayer, then
 * shows the panel again while items remain, or closes it.
 */
using System.Collections.Generic;
using Survival.Interface;
using UnityEngine;
using UnityEngine.UI;

public class PanelLoot : FillScrollBox
{
    public Text textMoney;

    /// <summary>
    /// At most one of box and chest is set; Show prefers chest.
    /// </summary>
    private DropBox box;
    private ChestInteract chest;
    /// <summary>
    /// The source's own list, not a copy.
    /// </summary>
    private List<SavePlayerItems> items;

    public void Init()
    {
        Events.instance.AddListener<EventLootOpenBox>(LootOpenBoxListener);
        Events.instance.AddListener<EventLootOpenChest>(LootOpenChestListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventLootOpenBox>(LootOpenBoxListener);
        Events.instance.RemoveListener<EventLootOpenChest>(LootOpenChestListener);
    }

    void LootOpenBoxListener(EventLootOpenBox arg)
    {
        box = arg.box;
        chest = null;
        Show();
    }

    void LootOpenChestListener(EventLootOpenChest arg)
    {
        // A chest emptied a moment ago answers null while its despawn is still playing.
        if (arg.chest == null)
        {
            // LootClose is raised even though the panel was not shown.
            WorldEvents.LootClose();
            return;
        }
        chest = arg.chest;
        box = null;
        Show();
    }

    public void Show()
    {
        // The player counts as in a menu while the panel is open.
        MyPlayer.instance.inMenu = true;
        gameObject.SetActive(true);

        items = chest != null ? chest.items : box.items;
        // A drop box shows 0 money.
        textMoney.text = (chest != null ? chest.money.amount : 0).ToString();
        itemCountAll = items.Count;
        FillItems();
        for (int i = 0; i < items.Count; i++)
        {
            // Every item id must have a template, or the call below throws.
            ItemTemplate info = ParseObjects.instance.items.GetTemplateById(items[i].itemTemplateId);
            LootItemIconTemplate slot = GetSlot(i);
            slot.SetItem(info.GetIcon(), items[i].itemDurability, info.durability, items[i].itemCount, i);
            // Every slot starts deselected, so selections reset after each take.
            slot.SetOff();
        }
    }

    public void Close()
    {
        MyPlayer.instance.inMenu = false;
        gameObject.SetActive(false);
        WorldEvents.LootClose();
    }

    public void CheckSlots(int position)
    {
        LootItemIconTemplate slot = GetSlot(position);
        if (slot.IsOn)
            slot.SetOff();
        else
            slot.SetOn();
    }

    public void BtnTakeSelected()
    {
        List<SavePlayerItems> take = new List<SavePlayerItems>();
        for (int i = 0; i < items.Count; i++)
        {
            // Slot i matches item i, as Show filled them.
            if (GetSlot(i).IsOn)
                take.Add(items[i]);
        }
        Take(take);
    }

    public void BtnTakeAll()
    {
        // A copy, so the list passed on is not the source's own list that taking may change.
        Take(new List<SavePlayerItems>(items));
    }

    void Take(List<SavePlayerItems> take)
    {
        if (chest != null)
        {
            // All of the chest's gold is credited on any take, and zeroed so it is not credited
            // twice.
            MyPlayer.instance.balance.golds += chest.money.amount;
            chest.money.amount = 0;
            MyPlayer.instance.GetChest(chest, take);
        }
        else
            MyPlayer.instance.GetDropBox(box, take);

        PlayerSound.TakeItem();
        // Shown again while the source list still has entries, closed once it is empty.
        if (items.Count > 0)
            Show();
        else
            Close();
    }

    LootItemIconTemplate GetSlot(int i)
    {
        return childObject[i].GetComponent<LootItemIconTemplate>();
    }
}
