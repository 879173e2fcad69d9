/*
 * Quick-bar slot. Clicking a buildable item opens the building panel for it; any other item goes
 * to the player's item action. Emptying the slot also sets the player's fast-item entry at slotId
 * to 0.
 */
using UnityEngine;
using Survival.Interface.Game.Building;

namespace Survival.Interface.Game.Inventory {
	public class PanelFastInventorySlot : PanelInventoryFastSlotTemplate {
		
		public PanelBuilding panelBuilding;
		
		public override void HideIcon() {
			base.HideIcon();
			SetBtnInteractable (false);
			
			itemTemplate = null;
			MyPlayer.instance.fastItems [slotId] = 0;
		}
		
		public override void ClickSlot () {
			
			// Reads itemTemplate without a null check; HideIcon clears it and disables the button.
			if(itemTemplate.itemInfo.properties.is_for_build) {
				panelBuilding.Show(itemTemplate);
			}else {
				MyPlayer.instance.ActionItem (itemTemplate);
			}
		}
	}
}
