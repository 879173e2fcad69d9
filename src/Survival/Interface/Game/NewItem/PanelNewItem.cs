/*
 * Shows short popups when an item's count changes or an item is deleted. At most MAX_ITEM popups
 * are visible at once. Popups come from a pool of clones of a template. Each popup raises
 * showingItem when shown and lowers it when hidden, and this panel uses that counter to drop
 * events once the limit is reached. Listeners are registered only while the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.NewItem
{
	public class PanelNewItem : MonoBehaviour
	{
		public GameObject template;

		private const byte MAX_ITEM = 5;
		private List<PanelNewItemSlotTemplate> pullList = new List<PanelNewItemSlotTemplate>();
		public byte showingItem;
		
		void OnEnable ()
		{
			Events.instance.AddListener<EventItemUpdateCount>(ActionItemUpdateCount);
			Events.instance.AddListener<EventItemDelete>(ActionItemDelete);
		}
		
		void OnDisable ()
		{
			Events.instance.RemoveListener<EventItemUpdateCount>(ActionItemUpdateCount);
			Events.instance.RemoveListener<EventItemDelete>(ActionItemDelete);
		}
		
		private void ActionItemUpdateCount (EventItemUpdateCount arg)
		{
			// With 5 popups visible, any further events are discarded, not queued.
			if (showingItem >= MAX_ITEM)
			{
				return;
			}
			
			PanelNewItemSlotTemplate t = GetTemplate();
			t.SetUpdateCount(arg.item, arg.delta);
		}
		
		private void ActionItemDelete (EventItemDelete arg)
		{
			if (showingItem >= MAX_ITEM)
			{
				return;
			}
			
			PanelNewItemSlotTemplate t = GetTemplate();
			t.SetDelete(arg.item);
		}
		
		private PanelNewItemSlotTemplate GetTemplate ()
		{
			// An inactive pooled popup is reused first. A new clone is made only when every pooled
			// one is visible.
			foreach (PanelNewItemSlotTemplate t in pullList)
			{
				if (!t.gameObject.activeSelf)
				{
					return t;
				}
			}
			
			// The clone is placed under the template's parent with the template's scale, so it
			// lands in the same layout. The template itself is never added to the pool.
			GameObject o = GameObject.Instantiate (template.gameObject);
			o.transform.SetParent (template.transform.parent);
			o.transform.localScale = template.transform.localScale;
			PanelNewItemSlotTemplate slot = o.GetComponent<PanelNewItemSlotTemplate>();
			pullList.Add (slot);
			
			return slot;
		}
	}
}
