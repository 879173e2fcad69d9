/*
 * Builds recipe pages per category and page number, caches them, and shows one at a time. Each key
 * is the type name joined with the page number. CreateNewPage takes a slice of 20 of the
 * category's recipes, clones the page template beside it and registers the clone. ShowPage
 * activates only the keyed page and copies its first and last flags for PanelCraft's page buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Survival.Interface.Game.Craft {
	public class PanelCraftRecipe : MonoBehaviour {
		
		const byte ITEM_ON_PAGE = 20;
		
		public RectTransform panelCraftPageTemplate;
		
		public bool isFirst = false;
		public bool isLast = false;
		
		string selectType;
		byte page;
		/// <summary>
		/// Key of the page being shown. SelectOnPage and UpdatePage use it, so ShowItems must have
		/// run first.
		/// </summary>
		string key;
		
		Dictionary<string, PanelCraftPage> dict = new Dictionary<string, PanelCraftPage>();
	
		public void ShowItems(string selectType, byte page) {
			
			this.selectType = selectType;
			this.page = page;
			// For example, "BuildingsWood" with page 2 gives the key "BuildingsWood2".
			key = this.selectType + this.page;
			
			if(!dict.ContainsKey (key)) {
				CreateNewPage(this.selectType, this.page, key);
			}
			ShowPage();
		}
		
		void ShowPage() {
			
			foreach(string selekey in dict.Keys) {
				bool activeObject = selekey.CompareTo (key) == 0;
				dict[selekey].SetActive(activeObject);
			}
			
			isFirst = dict[key].isFirst;
			isLast = dict[key].isLast;
		}
		
		public bool FindOnPage(string selectType, byte page, int recipeId) {
			
			// Builds the page if needed to search it, but does not change which page is shown.
			string key = selectType + page;
			
			if(!dict.ContainsKey (key)) {
				CreateNewPage(selectType, page, key);
			}
			
			return dict[key].FindOnPage(recipeId);
		}
		
		public void SelectOnPage(int recipeId) {
			dict[key].SelectOnPage(recipeId);
		}
		
		void CreateNewPage(string selectType, byte page, string key) {
			
			List<RecipeTemplate> listItems = new List<RecipeTemplate>();
			
			List<RecipeTemplate> items = ParseObjects.instance.recipes.GetRecipeTemplate (selectType);
			
			// Example: page 2 starts at 40. With 45 recipes, to = min(60, 45) - 40 = 5, so recipes
			// 40 to 44 are copied. If from is past the end, to is negative and nothing is added.
			int from = page * ITEM_ON_PAGE;
			int to = Mathf.Min (from + ITEM_ON_PAGE, items.Count);
			to -= from;
			
			for(int i = 0; i < to; i++) {
				listItems.Add(items[from + i]);
			}
			
			// page
			GameObject child = GameObject.Instantiate (panelCraftPageTemplate.gameObject);
			child.name = key;
			RectTransform childRT = child.GetComponent<RectTransform> ();
			childRT.SetParent (panelCraftPageTemplate.transform.parent);
			// The clone copies the template's scale, size and position so every page sits in the
			// same spot.
			childRT.localScale = panelCraftPageTemplate.localScale;
			childRT.sizeDelta = panelCraftPageTemplate.sizeDelta;
			childRT.anchoredPosition = panelCraftPageTemplate.anchoredPosition;
			
			PanelCraftPage childScript = child.GetComponent<PanelCraftPage> ();
			
			bool first = page == 0;
			// Example: 45 recipes on page 2 gives 45 <= 60, so the page is last. Exactly 40
			// recipes on page 1 gives 40 <= 40, so no empty third page is offered.
			bool last = items.Count <= from + ITEM_ON_PAGE;
			childScript.SetSelectItem(listItems, first, last);
			
			dict.Add (key, childScript);
		}
		
		public void UpdatePage() {
			dict[key].UpdateItem ();
		}
	}
}
