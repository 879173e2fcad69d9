/*
 * Coordinates the craft screen. The category toggles and page buttons drive PanelCraftRecipe.
 * Picking a recipe fills the info and ingredient panels, and UpdatePage refreshes all three after
 * crafting. FindRecipe jumps to the page that holds the recipe for a given item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Craft {
	public class PanelCraft : MonoBehaviour {
		
		public PanelCraftRecipe craftRecipe;
		public PanelCraftRecipeInfo craftRecipeInfo;
		public PanelCraftIngredients craftIngredients;
		
		public string selectType;
		/// <summary>
		/// Byte arithmetic wraps. BtnPage(-1) adds (byte)-1 = 255, so page 2 becomes 257, which
		/// wraps to 1.
		/// </summary>
		public byte page;
		
		public Button btnNextPage;
		public Button btnPrevPage;
		
		public Toggle[] toggleGroup;
		
		public void Start() {
			ShowPage ();
		}
		
		public void ToogleOnValueChanged() {
			
			// If several toggles are on, the last one in the array sets the type.
			foreach (Toggle toggle in toggleGroup) {
				if (toggle.isOn){
					selectType = toggle.name;
				}
			}
			page = 0;
			ShowPage ();
		}
		
		public void SetSelectType(string type, byte p = 0) {
			
			selectType = type;
			foreach (Toggle toggle in toggleGroup) {
				toggle.isOn = toggle.name.CompareTo(selectType) == 0;
			}
			
			page = p;
			ShowPage ();
		}
		
		public void BtnPage(int value) {
			page += (byte)value;
			ShowPage ();
		}
		
		void ShowPage() {
			
			craftRecipe.ShowItems (selectType, page);
			// The page buttons follow the first and last flags that PanelCraftRecipe copies from
			// the page it is showing.
			btnNextPage.interactable = !craftRecipe.isLast;
			btnPrevPage.interactable = !craftRecipe.isFirst;
		}
		
		public void SelectItem(RecipeTemplate recipe) {
			
			craftRecipeInfo.Show(recipe);
			craftIngredients.SetTemplate(recipe);
		}
		
		public void UpdatePage() {
			craftRecipe.UpdatePage ();
			craftRecipeInfo.UpdateCount ();
			craftIngredients.UpdateMultiply ();
		}
		
		public void FindRecipe(ItemTemplate itemTemplate) {
			
			RecipeTemplate recipe = ParseObjects.instance.recipes.FindRecipeByItemId (itemTemplate.itemId);
			if (recipe == null)
				return;
			
			// Probes only pages 0 to 4, which is the first 100 recipes of the type at 20 per page,
			// and each probe may create a page. SetSelectType shows the matching page first so
			// that SelectOnPage acts on that page.
			for (byte i = 0; i < 5; i++) {
				if (craftRecipe.FindOnPage (recipe.type, i, recipe.recipe_id)) {
					SetSelectType (recipe.type, i);
					craftRecipe.SelectOnPage (recipe.recipe_id);
						
					break;
				}
			}
			
		}
		
	}
}
