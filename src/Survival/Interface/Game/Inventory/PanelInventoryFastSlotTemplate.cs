/*
 * One quick-access slot. SetItem writes the item's object id into the player's fastItems entry for
 * slotId, shows its icon and value, and subscribes to item update and delete events. HideIcon
 * reverses each of these steps and writes 0 back to that entry. While subscribed, the slot ignores
 * events for other items and clears itself when its own item is deleted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Inventory
{
	public class PanelInventoryFastSlotTemplate : SlotTemplate
	{
		public int slotId;
		public PlayerItemsTemplate itemTemplate;

		public void SetItem (PlayerItemsTemplate itemTemplate)
		{
			// A null item, or one with no info, leaves the slot and fastItems entry as they were.
			if (itemTemplate == null || itemTemplate.itemInfo == null)
			{
				return;
			}

			this.itemTemplate = itemTemplate;
			MyPlayer.instance.fastItems[slotId] = itemTemplate.itemObjectId;
			SetSprite(itemTemplate.itemInfo.GetIcon());
			UpdateValue();
			SetBtnInteractable(true);
			SetToogleInteractable(true);

			Events.instance.AddListener<EventItemUpdateCount>(ActionItemUpdateCount);
			Events.instance.AddListener<EventItemUpdateDurability>(ActionItemUpdateDurability);
			Events.instance.AddListener<EventItemDelete>(ActionItemDelete);
		}


		public void UpdateValue()
		{
			// Equippable items show durability against the item's maximum, and all other items
			// show their stack count.
			if (itemTemplate.itemInfo.properties.is_for_equip)
			{
				SetDurability(itemTemplate.itemDurability, itemTemplate.itemInfo.durability);
			}
			else
			{
				SetCount(itemTemplate.itemCount);
			}
		}

		public override void HideIcon()
		{
			base.HideIcon();
			SetToogleInteractable(false);
			itemTemplate = null;
			// 0 is the empty marker that PanelInventoryFast.Load checks for.
			MyPlayer.instance.fastItems[slotId] = 0;

			Events.instance.RemoveListener<EventItemUpdateCount>(ActionItemUpdateCount);
			Events.instance.RemoveListener<EventItemUpdateDurability>(ActionItemUpdateDurability);
			Events.instance.RemoveListener<EventItemDelete>(ActionItemDelete);
		}

		public virtual void ClickSlot()
		{
		}

		private void ActionItemUpdateCount(EventItemUpdateCount res)
		{
			// Events carry any item, so the match is made on itemObjectId.
			if (itemTemplate != null && itemTemplate.itemObjectId == res.item.itemObjectId)
			{
				UpdateValue();
			}
		}

		private void ActionItemUpdateDurability(EventItemUpdateDurability res)
		{
			if (itemTemplate != null && itemTemplate.itemObjectId == res.item.itemObjectId)
			{
				UpdateValue();
			}
		}

		private void ActionItemDelete(EventItemDelete res)
		{
			if (itemTemplate != null && itemTemplate.itemObjectId == res.item.itemObjectId)
			{
				HideIcon();
			}
		}
	}
}
