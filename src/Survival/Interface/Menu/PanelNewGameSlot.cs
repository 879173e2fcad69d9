/*
 * A save slot on the new-game screen. Unlike the load slot, an empty slot stays clickable, and a
 * click passes this slot's id to the new-game panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
	public class PanelNewGameSlot : PanelMenuSlot
	{
		public PanelNewGame panelNewGame;

		public override void HideSlot()
		{
			base.HideSlot();
			SetBtn(true);
		}

		public override void ClickSlot()
		{
			if (panelNewGame != null)
			{
				panelNewGame.NewGame(id);
			}
		}
	}
}
