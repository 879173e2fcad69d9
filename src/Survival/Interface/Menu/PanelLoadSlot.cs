/*
 * A save slot on the load screen. Clicking it loads the save with this slot's id, and an empty
 * slot can't be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
	public class PanelLoadSlot : PanelMenuSlot
	{
		public PanelMenu panelMenu;

		public override void HideSlot()
		{
			base.HideSlot();
			SetBtn(false);
		}

		public override void ClickSlot()
		{
			panelMenu.Load(id);
		}
	}
}
