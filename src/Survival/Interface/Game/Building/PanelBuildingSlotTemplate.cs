/*
 * One slot in the building strip. SetTemplate shows a player item's icon and count, enables the
 * slot's controls and remembers the item's name. BtnClick passes that name to PanelBuilding as the
 * build type.
 */
using UnityEngine;

namespace Survival.Interface.Game.Building {
	public class PanelBuildingSlotTemplate : SlotTemplate {
		
		public PanelBuilding panelBuilding;
		
		string itemTemplateName = string.Empty;
		
		public void SetTemplate(PlayerItemsTemplate itemTemplate) {
			// A missing template or item info leaves the slot, and its remembered name, unchanged.
			if (itemTemplate == null || itemTemplate.itemInfo == null)
				return;
			
			itemTemplateName = itemTemplate.itemInfo.GetName();
			SetSprite (itemTemplate.itemInfo.GetIcon ());
			SetCount(itemTemplate.itemCount);
			SetBtnInteractable (true);
			SetToogleInteractable (true);
			Show ();
		}
		
		public void BtnClick() {
			panelBuilding.SetBuildType(itemTemplateName);
		}
		
	}
}
