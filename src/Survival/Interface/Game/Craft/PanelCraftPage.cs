/*
 * One page of recipe slots. The slots are existing children of the page object, found by index and
 * cached in childDict. SetSelectItem stores the page's recipes and its first and last flags, then
 * SetItem fills each child and clears the ones past the list. Enabling the page moves the
 * selection to the first slot and refreshes the owned counts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Survival.Interface.Game.Craft {
	public class PanelCraftPage : MonoBehaviour {
		
		public bool isFirst = false;
		public bool isLast = false;
		
		List<RecipeTemplate> selectItems = new List<RecipeTemplate> ();
		
		Dictionary<byte, PanelCraftSlotTemplate> childDict = new Dictionary<byte, PanelCraftSlotTemplate>();
		
		public void OnEnable() {
		
			// Needs an entry for index 0 in childDict, which GetChildObject adds during SetItem,
			// so the page must have at least one child.
			foreach (byte key in childDict.Keys) {
				PanelCraftSlotTemplate child = childDict [key];
				child.SetToogleIsOn (false);
			}
			childDict [0].SetToogleIsOn (true);
			
			UpdateItem ();
		}
		
		public void SetActive(bool value) {
			gameObject.SetActive (value);
		}
		
		public void SetSelectItem(List<RecipeTemplate> listItems, bool first, bool last) {
			
			isFirst = first;
			isLast = last;
			
			selectItems = listItems;
			SetItem ();
		}
		
		public void SetItem() {
			
			// The slot count comes from the page's children. Both counts are cast to byte, so
			// values above 255 would wrap.
			byte items = (byte)transform.childCount;
			byte size = (byte)selectItems.Count;
			
			for(byte i = 0; i < items; i++) {
				
				PanelCraftSlotTemplate child = GetChildObject (i);
				
				if (i < size) {
					child.SetTemplate (selectItems[i]);
				} else {
					child.HideIcon ();
				}
			}
		}
		
		public void UpdateItem() {
			
			byte size = (byte)selectItems.Count;
			// Only slots that hold a recipe get their counts refreshed.
			for(byte i = 0; i < size; i++) {
				
				PanelCraftSlotTemplate child = GetChildObject (i);
				child.UpdateCount ();
			}
		}
		
		public bool FindOnPage(int recipeId) {
			return selectItems.Find (r => r.recipe_id == recipeId) != null;
		}
		
		public void SelectOnPage(int recipeId) {
			
			// Turns on the toggle of each slot whose recipe matches; it does not turn the other
			// toggles off.
			foreach (byte key in childDict.Keys) {
				PanelCraftSlotTemplate child = childDict [key];
				if (child != null && child.myItem != null && 
				    child.myItem.recipe_id == recipeId) {
					child.SetToogleIsOn (true);
				}
			}
		}
		
		PanelCraftSlotTemplate GetChildObject(byte i) {
			if (!childDict.ContainsKey (i)) {
				Transform child = transform.GetChild (i);
				PanelCraftSlotTemplate childScript = child.GetComponent<PanelCraftSlotTemplate> ();
				childDict.Add (i, childScript);
			}
			
			return childDict[i];
		}
		
	}
}
