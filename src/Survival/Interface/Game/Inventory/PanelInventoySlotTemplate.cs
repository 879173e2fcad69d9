/*
 * One inventory grid slot: it shows an item's icon, durability or count, and equipped mark.
 * Toggling it tells the inventory panel to select or unselect that item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Inventory
{
	public class PanelInventoySlotTemplate : SlotTemplate
	{
		public PanelInventory panelInventory;

		private PlayerItemsTemplate myItem;

		public void SetTemplate(PlayerItemsTemplate val)
		{
			// An empty or info-less item clears the slot rather than leaving the old one shown.
			if(val == null || val.itemInfo == null)
			{
				HideIcon();
				return;
			}

			myItem = val;
			SetToogleInteractable(true);
			SetSprite(myItem.itemInfo.GetIcon());

			if(myItem.itemInfo.properties.is_for_equip)
			{
				SetDurability(myItem.itemDurability, myItem.itemInfo.durability);
			}else
			{
				SetCount(myItem.itemCount);
			}

			SetIsEqiped(myItem.isEquipped);
		}

		public void BtnClick()
		{
			if(panelInventory != null && myItem != null)
			{
				// The toggle's new state decides the action: on selects the item and off unselects
				// it.
				if(_thisToogle.isOn)
				{
					panelInventory.SelectItem(myItem);
				}else
				{
					panelInventory.UnSelectItem(myItem);
				}
			}
		}

		public PlayerItemsTemplate GetItem()
		{
			return myItem;
		}

		public override void HideIcon()
		{
			base.HideIcon();
			SetToogleInteractable(false);
			myItem = null;
		}
		
	}
}
