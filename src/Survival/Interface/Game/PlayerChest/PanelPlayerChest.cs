/*
 * Moves items between a storage box and the player's bag on a screen with two lists. Once Init
 * subscribes, EventPlayerChestOpen takes the box by id from MyPlayer's chest manager and opens the
 * screen in menu mode. Show refills both lists so that slot i stands for element i of box.items or
 * of the bag. BtnPut and BtnTake read the ticked toggles by that index, move those items and
 * refill.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Survival.Interface.Game.PlayerChest
{
    public class PanelPlayerChest : MonoBehaviour
    {
        public FillScrollBox chestItems;
        public FillScrollBox bagItems;

        private DropBox box;

        public void Init()
        {
            Events.instance.AddListener<EventPlayerChestOpen>(PlayerChestOpenListener);
        }

        void OnDestroy()
        {
            Events.instance.RemoveListener<EventPlayerChestOpen>(PlayerChestOpenListener);
        }

        void PlayerChestOpenListener(EventPlayerChestOpen arg)
        {
            box = MyPlayer.instance.playerChest.Get(arg.id);
            MyPlayer.instance.inMenu = true;
            gameObject.SetActive(true);
            Show();
        }

        void Show()
        {
            Fill(chestItems, box.items);
            Fill(bagItems, PlayerItemsColection.ItemFoSave(MyPlayer.instance.items.Items));
        }

        void Fill(FillScrollBox list, List<SavePlayerItems> items)
        {
            list.itemCountAll = items.Count;
            list.FillItems();
            for (int i = 0; i < items.Count; i++)
            {
                ItemTemplate info = ParseObjects.instance.items.GetTemplateById(items[i].itemTemplateId);
                SlotTemplate slot = list.childObject[i].GetComponent<SlotTemplate>();
                // Every refill unticks all slots, so a tick never carries over to the item that
                // moves into its place.
                slot.SetToogleIsOn(false);
                slot.SetSprite(info.GetIcon());
                // Equipment shows its durability against the template's maximum, and any other
                // item shows its count.
                if (info.properties.is_for_equip)
                    slot.SetDurability(items[i].itemDurability, info.durability);
                else
                    slot.SetCount(items[i].itemCount);
            }
        }

        bool IsSelected(FillScrollBox list, int i)
        {
            return list.childObject[i].GetComponent<SlotTemplate>()._thisToogle.isOn;
        }

        public void BtnPut()
        {
            // The loop walks a copy, so index i keeps matching slot i of the shown bag list while
            // DeleteItem runs.
            List<PlayerItemsTemplate> bag = new List<PlayerItemsTemplate>(MyPlayer.instance.items.Items);
            for (int i = 0; i < bag.Count; i++)
            {
                if (!IsSelected(bagItems, i))
                    continue;
                SavePlayerItems item = PlayerItemsColection.ItemFoSave(bag[i]);
                box.items.Add(new SavePlayerItems(item, item.itemCount));
                MyPlayer.instance.DeleteItem(bag[i]);
            }
            Show();
        }

        public void BtnTake()
        {
            List<SavePlayerItems> take = new List<SavePlayerItems>();
            for (int i = 0; i < box.items.Count; i++)
            {
                if (IsSelected(chestItems, i))
                    take.Add(box.items[i]);
            }
            // Removal waits until the scan ends, so the slot indices stay aligned with box.items
            // for the whole scan.
            box.items.RemoveAll(take.Contains);
            MyPlayer.instance.AddItem(take);
            PlayerSound.TakeItem();
            Show();
        }

        public void Close()
        {
            MyPlayer.instance.inMenu = false;
            gameObject.SetActive(false);
            WorldEvents.LootClose();
        }
    }
}
