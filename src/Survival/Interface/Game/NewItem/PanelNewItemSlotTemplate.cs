/*
 * One popup in the new-item list. It shows the item's icon with either the count change or a
 * delete mark. It then plays a show animation, starts a hide animation after one second and
 * deactivates after two. It keeps the parent panel's showingItem counter in step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.NewItem
{
	public class PanelNewItemSlotTemplate : SlotTemplate
	{
		public PanelNewItem panelNewItem;
		public Animator anim;
		public GameObject imgDelete;

		private const float SHOW_TIME = 2;

		public void SetUpdateCount (PlayerItemsTemplate item, int delta)
		{
			if (item == null || item.itemInfo == null)
			{
				return;
			}
			
			SetSprite (item.itemInfo.GetIcon());
			// Shows the change in count, not the new total.
			SetCount (delta);
			imgDelete.SetActive (false);
			Show ();
		}
		
		public void SetDelete (PlayerItemsTemplate item)
		{
			if (item == null || item.itemInfo == null)
			{
				return;
			}
			
			SetSprite (item.itemInfo.GetIcon());
			SetCount (false);
			imgDelete.SetActive (true);
			Show ();
		}
		
		public override void Show ()
		{
			panelNewItem.showingItem ++;
			// Moving to the first sibling puts the newest popup first in the layout.
			transform.SetAsFirstSibling();
			gameObject.SetActive (true);
			anim.Play ("Show");
			// The hide animation starts at 1 s, leaving it about one second before the object is
			// turned off at SHOW_TIME (2 s).
			Invoke ("Hide", SHOW_TIME);
			Invoke ("HideInvoke", 1);
		}

		private void HideInvoke()
		{
			anim.Play ("Hide");
		}
		
		public override void Hide ()
		{
			panelNewItem.showingItem --;
			gameObject.SetActive (false);
		}
	}
}
