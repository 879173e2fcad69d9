/*
 * A recipe slot on a craft page that shows the product's icon and owned count. When it is clicked
 * while its toggle is on, it tells PanelCraft to show the recipe. HideIcon clears the recipe and
 * disables the toggle, so an empty slot cannot be selected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Craft {
	public class PanelCraftSlotTemplate : SlotTemplate {
		
		public PanelCraft panelcraft;
		public RecipeTemplate myItem = null;
		
		public void SetTemplate (RecipeTemplate val) {
			if (val == null) {
				HideIcon ();
				return;
			}
			
			myItem = val;
			SetToogleInteractable (true);
			SetSprite (myItem.GetIcon ());
		}
		
		public void UpdateCount() {
			if (myItem == null)
				return;
			int count = MyPlayer.instance.items.GetItemCountByTemplateId (myItem.product_item_id);
			// When the player owns none, the bool overload is called instead of a number.
			if (count > 0) {
				SetCount (count);
			} else {
				SetCount (false);
			}
			
		}
		
		public void BtnClick() {
			// Acts only when the toggle is on, so a click that turns the toggle off is ignored.
			if (_thisToogle.isOn && panelcraft != null && myItem != null) {
				panelcraft.SelectItem(myItem);
			}
		}
		
		public override void HideIcon() {
			
			base.HideIcon();
			SetToogleInteractable (false);
			myItem = null;
		}
	}
}
