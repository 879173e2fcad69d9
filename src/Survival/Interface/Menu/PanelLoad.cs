/*
 * Shows and hides the load panel by activating its game object.
 */
using UnityEngine;

namespace Survival.Interface.Menu
{
	public class PanelLoad : MonoBehaviour
	{
		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}
	}
}
