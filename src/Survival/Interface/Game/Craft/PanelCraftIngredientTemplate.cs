/*
 * One ingredient row that shows the ingredient's name, icon and a "needed/owned" count, turning
 * the count red when the player has too few. The name and icon are looked up again only when the
 * item id changes. Clicking the row asks PanelCraft to open the recipe that produces this
 * ingredient.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Craft {
	public class PanelCraftIngredientTemplate : MonoBehaviour {
		
		public PanelCraft panelCraft;
		
		public Image imgIcon;
		public Text textName;
		public Text textCount;
		
		Ingredients ingredient;
		ItemTemplate itemTemplate;
		
		public void SetIngredient(Ingredients ingredient, short multiply) {
			gameObject.SetActive (true);
			
			this.ingredient = ingredient;
			// Skips the template lookup when the row already shows the same item id.
			if (itemTemplate == null || itemTemplate.itemId != ingredient.item_id) {
				UpdateTemplate ();
			}
			UpdateCount (multiply);
		}
		
		public void Hide() {
			gameObject.SetActive (false);
		}
		
		void UpdateTemplate () {
			itemTemplate = ParseObjects.instance.items.GetTemplateById (ingredient.item_id);
			if (itemTemplate != null) {
				textName.text = itemTemplate.GetNameLocalization ();
				imgIcon.sprite = itemTemplate.GetIcon ();
			}
		}
		
		public void UpdateCount(short multiply) {
			
			int itemCount = MyPlayer.instance.items.GetItemCountByTemplateId (ingredient.item_id);
			// Example: 3 per craft with multiply 4 needs 12, so owning 10 shows "12/10" in red.
			int craftCount = ingredient.item_count * multiply;
			string count = craftCount + "/" + itemCount;
			
			textCount.color = itemCount >= craftCount ? Color.white : Color.red;
			textCount.text = count;
		}
		
		public void ClickItem() {
			
			// itemTemplate stays null when the lookup failed, so such a row does nothing on click.
			if (panelCraft != null && itemTemplate != null) {
				panelCraft.FindRecipe (itemTemplate);
			}
		}
	}
}
