/*
 * Player inventory grid built on FillScrollBox. There is one slot per unit of bag size, filled
 * with the player's items in order, with the rest left empty and an add-new cell kept last.
 * ShowItems runs on enable and on item count, durability, delete and equip events, and clears the
 * selection each time. Selecting an item shows the info panel and sets the Use, Drop and Trash
 * buttons from the item's state; picking the tutorial's target item advances the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Survival.Interface.Game.Inventory {
	public class PanelInventory : FillScrollBox {
		
		public PanelInventoryInfo panelInfo;
		
		public Button btnUse;
		public Button btnDrop;
		public Button btnTrash;
		
		public Transform itemAddNew;
		
		public PlayerItemsTemplate selectItem;
		
		List<PlayerItemsTemplate> itemsSelect = new List<PlayerItemsTemplate>();
		/// <summary>
		/// Slot components by grid index, read lazily from the FillScrollBox childObject list.
		/// </summary>
		Dictionary<int, PanelInventoySlotTemplate> childDict = new Dictionary<int, PanelInventoySlotTemplate>();
		
		public void OnEnable() {
			ShowItems ();
			
			Events.instance.AddListener<EventItemUpdateCount> (ActionItemUpdateCount);
			Events.instance.AddListener<EventItemUpdateDurability> (ActionItemUpdateDurability);
			Events.instance.AddListener<EventItemDelete> (ActionItemDelete);
			Events.instance.AddListener<EventItemEqip> (ActionItemEqip);
		}
		
		public void OnDisable() {
			
			Events.instance.RemoveListener<EventItemUpdateCount> (ActionItemUpdateCount);
			Events.instance.RemoveListener<EventItemUpdateDurability> (ActionItemUpdateDurability);
			Events.instance.RemoveListener<EventItemDelete> (ActionItemDelete);
			Events.instance.RemoveListener<EventItemEqip> (ActionItemEqip);
		}
		
		void ActionItemUpdateCount (EventItemUpdateCount arg) {
			ShowItems ();
		}
		
		void ActionItemUpdateDurability (EventItemUpdateDurability arg) {
			ShowItems ();
		}
		
		void ActionItemDelete (EventItemDelete arg) {
			ShowItems ();
		}

		void ActionItemEqip (EventItemEqip arg) {
			ShowItems ();
		}
		
		public void ShowItems() {
			
			itemsSelect = MyPlayer.instance.items.Items;
			// Item count and bag capacity feed FillScrollBox. The extra 1 passed to FillItems
			// counts the add-new cell in the height; for example, a bag of 8 with 4 columns gives
			// (8+1)/4 = 2, which becomes 3 rows.
			itemCountFill = itemsSelect.Count;
			itemCountAll = MyPlayer.instance.bag.size;
			
			FillItems (1);
			
			// Moved after the cells that FillItems may have just cloned, so that it stays at the
			// end of the grid.
			itemAddNew.transform.SetAsLastSibling ();

			SetValueInItems ();
			
			// Every refresh drops the current selection and hides the info panel, for example
			// after an item is dropped.
			DisableToggle ();
			UpdateAllBtn ();
		}
		
		void SetValueInItems() {
			 
			for(int i = 0; i < itemCountAll; i++) {
				PanelInventoySlotTemplate slot = GetChildObject(i);
				// Uses Unity's null check on the component; cells without a slot component are
				// skipped.
				if(slot) {
					// Slots past the item count are cleared, and items past the bag size are not
					// shown.
					if(i < itemCountFill) {
						slot.SetTemplate(itemsSelect[i]);
					} else {
						slot.HideIcon();
					}
				}
				
			}
		}
		
		public void DisableToggle() {
			
			for(int i = 0; i < itemCountAll; i++) {
				PanelInventoySlotTemplate slot = GetChildObject(i);
				if(slot) {
					slot.SetToogleIsOn(false);
				}
			}
			
			panelInfo.Hide();
			selectItem = null;
			UpdateAllBtn();
		}
		
		public void SelectItem(PlayerItemsTemplate clickItem) {
			
			selectItem = clickItem;
			panelInfo.Show(selectItem);
			UpdateAllBtn();
			
			// Advances the tutorial only while tutorialQuest is false and the selected item's id
			// matches the tutorial's item id.
			if(!MyPlayer.instance.tutorial.tutorialQuest &&
			   MyPlayer.instance.tutorial.SelectItemId == selectItem.itemInfo.itemId) {
				
				WorldEvents.TutorialNextStep();
			}
		}
		
		public void UnSelectItem(PlayerItemsTemplate clickItem) {
			
			// Clears the selection only when the info panel reports that it was showing this item.
			if(panelInfo.Clear(clickItem)) {
				selectItem = null;
				UpdateAllBtn();
			}
		}

		void UpdateAllBtn () {
			
			UpdateBtnUse ();
			UpdateBtnDrop ();
			UpdateBtnTrash ();
			
		}
		
		#region Action
		
		void UpdateBtnUse() {
			
			// Use is enabled for equippable or usable items.
			if (selectItem != null && 
				(selectItem.itemInfo.properties.is_for_equip 
				 || selectItem.itemInfo.properties.is_for_use)) {
				
				btnUse.interactable = true;
			} else {
				btnUse.interactable = false;
			}
			
		}
		
		public void ClickBtnUse() {
			MyPlayer.instance.ActionItem (selectItem);
		}
		
		void UpdateBtnDrop() {
			
			// Equipped items cannot be dropped; UpdateBtnTrash applies the same rule to trashing.
			bool activeBtn = selectItem != null && !selectItem.isEquipped;
			btnDrop.interactable = activeBtn;
		}
		
		public void ClickBtnDrop() {
			
			PlayerSound.DropItems ();
			
			// Drops the item into the world first, then removes it from the inventory.
			MyPlayer.instance.DropItem (selectItem);
			MyPlayer.instance.DeleteItem (selectItem);
		}
		
		void UpdateBtnTrash() {
			
			bool activeBtn = selectItem != null && !selectItem.isEquipped;
			btnTrash.interactable = activeBtn;
		}
		
		public void ClickBtnTrash() {
			
			MyPlayer.instance.DeleteItem (selectItem);
		}
		
		#endregion
		
		PanelInventoySlotTemplate GetChildObject(int i) {
			
			if(!childDict.ContainsKey(i)) {
				// Expects childObject to hold index i, which FillItems guarantees for indexes
				// below itemCountAll.
				PanelInventoySlotTemplate childScript = childObject[i].GetComponent<PanelInventoySlotTemplate> ();
				childDict.Add(i, childScript);
			}
			
			return childDict [i];
		}
	}
}
