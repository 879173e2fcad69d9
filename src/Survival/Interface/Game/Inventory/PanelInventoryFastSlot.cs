/*
 * Sends a click on a quick-bar slot to its panel, along with this slot's index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Inventory
{
	public class PanelInventoryFastSlot : PanelInventoryFastSlotTemplate
	{
		public PanelInventoryFast fastInventory;

		public override void ClickSlot ()
		{
			// Unity's object bool check skips the call when no panel is assigned.
			if(fastInventory)
			{
				fastInventory.ClickSlot(slotId);
			}
		}
	}
}
