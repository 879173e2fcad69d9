/*
 * Shows a notice after the player is resurrected, unless the player chose not to see it again.
 * That choice is saved in preferences when the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.AfterResurrect
{
	public class PanelAfterResurrect : MonoBehaviour
	{
		public Toggle toggleNotShow;

		public void Show()
		{
			if (!PlayerPrefsX.GetBool("NotShowPanelAfterResurrect", false))
			{
				this.gameObject.SetActive (true);
			}
		}

		public void Hide()
		{
			// Saves the toggle's state every time the panel closes, so unticking it turns the
			// notice back on.
			PlayerPrefsX.SetBool("NotShowPanelAfterResurrect", toggleNotShow.isOn);
			this.gameObject.SetActive (false);
		}
	}
}
