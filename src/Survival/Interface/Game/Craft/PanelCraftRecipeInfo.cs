/*
 * Shows the name, description and icon of a recipe's product, along with how many of it the player
 * owns. Show remembers the product id so that UpdateCount can refresh the number after crafting.
 * If the id is unknown, the previous texts stay on screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Craft {
	public class PanelCraftRecipeInfo : MonoBehaviour {
		
		public Text textName;
		public Text textInfo;
		public Image imgIcon;
		public Image imgCount;
		public Text textCount;
		
		int item_id;
		
		public void Show(RecipeTemplate recipe) {
			
			item_id = recipe.product_item_id;
			
			ItemTemplate itemInfo = ParseObjects.instance.items.GetTemplateById (item_id);
			if (itemInfo == null)
				return;
			
			textName.text = itemInfo.GetNameLocalization ();
			textInfo.text = itemInfo.GetDescriptionLocalization ();
			imgIcon.sprite = itemInfo.GetIcon ();
			
			UpdateCount ();
		}
		
		public void UpdateCount() {
			
			int itemCount = MyPlayer.instance.items.GetItemCountByTemplateId (item_id);
			
			// The count badge is shown only when the player owns at least one.
			if (itemCount > 0) {
				imgCount.gameObject.SetActive (true);
				textCount.text = itemCount.ToString ();
			} else {
				imgCount.gameObject.SetActive (false);
			}
		}
	}
}
