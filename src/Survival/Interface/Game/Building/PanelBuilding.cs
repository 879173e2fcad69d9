/*
 * Shows the player's buildable items of one category as a horizontal strip of slots and hands the
 * chosen item's name to the build script. The category comes from the toggle group, whose indexes
 * line up with selectTypes. SetChild fetches that category's items from the player's inventory,
 * widens the content to fit them, fills slots from a pool that GetChild grows on demand, and hides
 * any spare slots. While the panel is enabled, count and delete events for buildable items rebuild
 * the strip.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Survival.Interface.Game.Building {
	public class PanelBuilding : MonoBehaviour {

		const float TemplateWidth = 40f;

		public BuildScript buildScript;
		public JoystickController joystick;

		public RectTransform panelContentRectTransform;
		public RectTransform panelTemplateRectTransform;
		
		/// <summary>
		/// The order must match toggleGroup, because GetActiveToggle returns one index that is used
		/// on both arrays.
		/// </summary>
		string[] selectTypes = {
			"BuildingsWood",
			"BuildingsStone",
			"BuildingsInterior",
			"BuildingsOther",
		};
		public Toggle[] toggleGroup;
		
		public string selectType = "BuildingsWood";

		List<PanelBuildingSlotTemplate> childObject = new List<PanelBuildingSlotTemplate> ();
		List<PlayerItemsTemplate> selectItems = new List<PlayerItemsTemplate>();
		
		/// <summary>
		/// Clears every toggle, then turns on the one whose category matches the item's type; an
		/// unknown type falls back to index 0. It also enables the joystick action button and sends
		/// the item's name to the build script.
		/// </summary>
		public void Show(PlayerItemsTemplate itemTemplate) {
			
			foreach(Toggle toggle in toggleGroup) {
				toggle.isOn = false;
			}
			int selectTogle = GetActiveToggle(itemTemplate.itemInfo.type);
			toggleGroup [selectTogle].isOn = true;
			joystick.SetActionBtn (true);
			
			SetBuildType(itemTemplate.itemInfo.GetName());
			
		}
		
		/// <summary>
		/// Reads the active toggle and rebuilds the strip before the event listeners are attached.
		/// </summary>
		void OnEnable() {
			
			SetSelectType ();
			
			Events.instance.AddListener<EventItemUpdateCount> (ActionItemUpdateCount);
			Events.instance.AddListener<EventItemDelete> (ActionItemDelete);
		}
		
		void OnDisable() {
			
			SetSelectType ();
			
			Events.instance.RemoveListener<EventItemUpdateCount> (ActionItemUpdateCount);
			Events.instance.RemoveListener<EventItemDelete> (ActionItemDelete);
		}
		
		/// <summary>
		/// Only buildable items can change the strip, so other inventory updates are ignored.
		/// </summary>
		void ActionItemUpdateCount(EventItemUpdateCount res) {
			if(res.item.itemInfo.properties.is_for_build) {
				SetChild ();
			}
		}
		
		void ActionItemDelete(EventItemDelete res) {
			if(res.item.itemInfo.properties.is_for_build) {
				SetChild ();
			}
		}
		
		public void SetSelectType() {
			
			int selectTogle = GetActiveToggle ();
			selectType = selectTypes [selectTogle];
			
			SetChild ();
		}
		
		/// <summary>
		/// Turns on only the toggles whose GameObject name equals type. Unlike the parameterless
		/// overload, it does not rebuild the strip itself.
		/// </summary>
		public void SetSelectType(string type) {
			
			selectType = type;
			foreach(Toggle toggle in toggleGroup) {
				toggle.isOn = toggle.name.CompareTo(selectType) == 0;
			}
		}
		
		void SetChild() {
			
			selectItems = MyPlayer.instance.items.GetItemsType (selectType);
			short items = (short)selectItems.Count;
			// The strip width is the template width times the item count; for example, 5 items
			// with a 40-unit template give 200. The height is kept.
			panelContentRectTransform.sizeDelta = new Vector2 (panelTemplateRectTransform.sizeDelta.x * items, panelContentRectTransform.sizeDelta.y);
			
			for(short i = 0; i < items; i++) {
				
				PanelBuildingSlotTemplate child = GetChild (i);
				
				child.SetTemplate (selectItems[i]);
			}
			
			// Pooled slots past the current item count are hidden, not destroyed.
			for(short i = items; i < childObject.Count; i++) {
				PanelBuildingSlotTemplate child = GetChild (i);
				child.Hide ();
			}
		}
		
		public void SetBuildType(string name) {
			buildScript.SetBuildType (name);
		}
		
		int GetActiveToggle() {
			for(int i = 0; i < toggleGroup.Length; i++) {
				if(toggleGroup[i].isOn) {
					return i;
				}
			}
			// When no toggle is on, the first category is used.
			return 0;
		}
		
		int GetActiveToggle(string name) {
			for(int i = 0; i < selectTypes.Length; i++) {
				if(name.CompareTo(selectTypes[i]) == 0) {
					return i;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Grows the pool until index i exists. Each clone is named after the requested i, so
		/// SetChild, which asks for indexes in order, creates one uniquely named clone per call.
		/// </summary>
		PanelBuildingSlotTemplate GetChild(int i) {
			while(i >= childObject.Count) {
				GameObject child = GameObject.Instantiate (panelTemplateRectTransform.gameObject);
				RectTransform childRT = child.GetComponent<RectTransform> ();
				child.SetActive (true);
				child.name = "Item_" + i;
				childRT.SetParent (panelContentRectTransform);
				child.transform.localScale = Vector3.one;
				PanelBuildingSlotTemplate childScript = child.GetComponent<PanelBuildingSlotTemplate> ();
				childObject.Add (childScript);
			}
			
			return childObject[i];
		}
	}
}
