/*
 * Holds the quick-access slots in two parallel arrays, the quick bar and its copy in the
 * inventory, which are indexed by the same slot number. The player's fastItems array stores an
 * item object id for each slot, with 0 meaning empty. Load rebuilds both rows from that array, and
 * ClickSlot assigns the item selected in the inventory to a slot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Inventory
{
	public class PanelInventoryFast : MonoBehaviour
	{
		public PanelInventory panelInventory;

		public PanelInventoryFastSlot[] fastSlots;
		public PanelFastInventorySlot[] fastInventoryslot;

		void Start()
		{
			Load ();
		}

		public void Load()
		{
			// fastSlots sets the loop length. fastItems and fastInventoryslot must have at least
			// as many entries.
			for(int x=0; x<fastSlots.Length; x++)
			{
				int id =  MyPlayer.instance.fastItems[x];
				if(id != 0)
				{
					fastSlots[x].SetItem(MyPlayer.instance.items.GetItemById(id));
					fastInventoryslot [x].SetItem (MyPlayer.instance.items.GetItemById(id));
				}else
				{
					fastSlots[x].HideIcon();
					fastInventoryslot [x].HideIcon ();
				}
			}
		}

		public void ClickSlot(int slotId)
		{
			// First it clears any slot that already holds the selected item, so each item sits in
			// at most one quick slot. This step comes before the assignment, so choosing the same
			// slot again still ends with the item in it.
			for(int y=0; y<fastSlots.Length; y++){
				if(fastSlots[y].itemTemplate != null && panelInventory.selectItem != null && fastSlots[y].itemTemplate.itemObjectId == panelInventory.selectItem.itemObjectId){
					fastSlots[y].HideIcon();
					fastInventoryslot [y].HideIcon ();
				}
			}

			// A false tutorialQuest means the tutorial is running. The tutorial moves on only when
			// the selected item is the one the current step asks for.
			if(MyPlayer.instance.tutorial.tutorialQuest == false && panelInventory.selectItem != null && MyPlayer.instance.tutorial.SelectItemId == panelInventory.selectItem.itemInfo.itemId)
			{
				WorldEvents.TutorialNextStep();
			}


			// With no selection, SetItem returns early and the slot keeps its current item.
			fastSlots[slotId].SetItem(panelInventory.selectItem);
			fastInventoryslot [slotId].SetItem (panelInventory.selectItem);
			panelInventory.DisableToggle();

		}
	}
}
