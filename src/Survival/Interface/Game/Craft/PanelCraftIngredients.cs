/*
 * Lists the selected recipe's ingredients scaled by a craft multiplier and manages the craft and
 * multiplier buttons. SetTemplate stores the recipe, resets the multiplier to 1 and rebuilds the
 * rows from a pool. The multiplier buttons change the value and refresh the rows through
 * UpdateMultiply. UpdateValue asks the inventory whether the current and the next multiplier can
 * be crafted and enables the buttons from those answers. SetTemplate must run before any other
 * member, since they all read selectRecipe.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Survival.Interface.Game.Craft {
	public class PanelCraftIngredients : MonoBehaviour {

		const float TemplateHight = 60f;
		
		public PanelCraft craft;
		
		public Text textMultiplyCount;
		public Button btnCraft;
		public Button btnMultiplyAdd;
		public Button btnMultiplyDec;
		public Button btnMultiplyMax;
	
		public RectTransform panelContentRectTransform;
		public RectTransform panelTemplateRectTransform;
		
		RecipeTemplate selectRecipe;
		List<PanelCraftIngredientTemplate> childObject = new List<PanelCraftIngredientTemplate> ();
		
		/// <summary>
		/// Kept at 1 or more by SetTemplate, BtnMultiplyDec and BtnMultiplyMax.
		/// </summary>
		short multiply = 1;
		
		public void SetTemplate(RecipeTemplate recipe) {
			selectRecipe = recipe;
			
			multiply = 1;
			SetChild ();
		}
		
		void SetChild() {
			
			byte items = (byte)selectRecipe.ingredient.Length;
			// Each row is 60 units tall; for example, 3 ingredients make the content 180 high.
			panelContentRectTransform.sizeDelta = new Vector2 (panelContentRectTransform.sizeDelta.x, TemplateHight * items);
			
			for(byte i = 0; i < items; i++) {
				
				PanelCraftIngredientTemplate child = GetChild (i);
				child.SetIngredient (selectRecipe.ingredient[i], multiply);
			}
			
			for(byte i = items; i < childObject.Count; i++) {
				PanelCraftIngredientTemplate child = GetChild (i);
				child.Hide ();
			}
			
			UpdateValue ();
		}
		
		public void UpdateMultiply() {
			
			// Neither resizes the content nor hides rows, so it relies on SetChild having built
			// rows for the same recipe.
			byte items = (byte)selectRecipe.ingredient.Length;
			for(byte i = 0; i < items; i++) {
				
				PanelCraftIngredientTemplate child = GetChild (i);
				child.SetIngredient (selectRecipe.ingredient[i], multiply);
			}
			
			UpdateValue ();
		}
		
		void UpdateValue() {
			
			bool canCraft = MyPlayer.instance.items.CheckCraft (selectRecipe, multiply);
			bool nextCraft = MyPlayer.instance.items.CheckCraft (selectRecipe, multiply + 1);
			
			// Shows the total output; for example, 2 products per craft at multiply 3 shows 6.
			textMultiplyCount.text = (selectRecipe.product_item_count * multiply).ToString ();
			
			btnCraft.interactable = canCraft;
			
			btnMultiplyDec.interactable = multiply > 1;
			btnMultiplyAdd.interactable = nextCraft;
			// Add and Max are both enabled only if one more batch than now can be crafted.
			btnMultiplyMax.interactable = nextCraft;
		}
		
		PanelCraftIngredientTemplate GetChild(byte i) {
			while(i >= childObject.Count) {
				GameObject child = GameObject.Instantiate (panelTemplateRectTransform.gameObject);
				RectTransform childRT = child.GetComponent<RectTransform> ();
				child.SetActive (true);
				child.name = "Item_" + i;
				childRT.SetParent (panelContentRectTransform);
				child.transform.localScale = Vector3.one;
				PanelCraftIngredientTemplate childScript = child.GetComponent<PanelCraftIngredientTemplate> ();
				childObject.Add (childScript);
			}
			
			return childObject[i];
		}
		
		#region Actions
		
		/// <summary>
		/// Has no upper check of its own; it relies on the button being disabled when the next
		/// batch is not craftable.
		/// </summary>
		public void BtnMultiplyAdd() {
			
			multiply++;
			UpdateMultiply ();
		}
		
		public void BtnMultiplyDec() {
			
			if (multiply > 1)
				multiply--;
			
			UpdateMultiply ();
		}
		
		/// <summary>
		/// Counts up until CheckCraft fails, then steps back one. Example: if 3 batches are
		/// affordable, the loop stops at 4 and multiply becomes 3; if none are, it stays at 1.
		/// </summary>
		public void BtnMultiplyMax() {
			
			multiply = 1;
			
			while(MyPlayer.instance.items.CheckCraft (selectRecipe, multiply)) {
				multiply++;
			}
			if (multiply > 1)
				multiply--;
			
			UpdateMultiply ();
		}

		/// <summary>
		/// After crafting, PanelCraft.UpdatePage refreshes the page counts, the product info and
		/// these rows, keeping the same multiplier.
		/// </summary>
		public void BtnCraft() {
			
			PlayerSound.CraftItem ();
			MyPlayer.instance.CraftItem (selectRecipe, multiply);
			craft.UpdatePage ();
		}
		
		#endregion
		
	}
}
