/*
 * Fills the item info panel with the selected item's localized name and a text block. The block is
 * built from the description, positive action bonuses, most positive stats and durability. Clear
 * hides the panel only when the given item is the one being shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Inventory
{
	public class PanelInventoryInfo : MonoBehaviour
	{
		public Text textName;
		public Text textInfo;

		private PlayerItemsTemplate selectItem;

		public void Show (PlayerItemsTemplate item)
		{
			// An item without info leaves the previous name and text on screen.
			if (item.itemInfo == null)
			{
				return;
			}

			selectItem = item;
			string name = selectItem.itemInfo.GetNameLocalization();
			string info = selectItem.itemInfo.GetDescriptionLocalization();

			foreach (ItemActions action in selectItem.itemInfo.actions) 
			{
				if(action.value > 0)
				{
					// Each action is localized through the key "#Stat_" plus its stat, for example
					// " +5" for a value of 5.
					info += "\n" + Localization.GetText("#Stat_" + action.stat) + " +" + action.value;
				}
			}

			foreach (ItemStat stat in selectItem.itemInfo.stats)
			{
				// Attack range, speed and alt stats are left out of the list, even when positive.
				if(stat.value > 0 && stat.name != StatEnum.ATTACK_RANGE && stat.name != StatEnum.ATTACK_SPEED && stat.name != StatEnum.ATTACK_ALT)
				{
					info += "\n" + Localization.GetText("#Stat_" + stat.name.ToString()) + " " + stat.value;
				}
			}


		

			int maxDur = selectItem.itemInfo.durability;
			if (maxDur > 0)
			{
				// Items with a maximum durability of zero or less get no durability line.
				// Otherwise the line reads, for example, "40/100".
				info += "\n" + Localization.GetText("#GameDurability") + " " + selectItem.itemDurability + "/" + maxDur;
			}


			textName.text = name;
			textInfo.text = info;
		}

		/// <summary>
		/// Returns true and clears the panel when item equals the one shown. This lets the caller
		/// know whether the info it removed belonged to that item.
		/// </summary>
		public bool Clear (PlayerItemsTemplate item)
		{
			if (selectItem != null && selectItem.Equals(item))
			{
				Hide();
				return true;
			}

			return false;
		}

		public void Hide()
		{
			selectItem = null;
			textName.text = string.Empty;
			textInfo.text = string.Empty;
		}
	}
}
