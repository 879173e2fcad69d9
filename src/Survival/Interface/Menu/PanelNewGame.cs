/*
 * Starts a new game in a chosen save slot. An empty slot goes straight to the tutorial prompt,
 * while an occupied slot first shows the accept panel. The id chosen in NewGame is kept in
 * selectId for the tutorial answers, which create the game and then set the player's tutorial
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
	public class PanelNewGame : MonoBehaviour
	{
		public PanelMenu panelMenu;
		public GameObject panelAccept;
		public GameObject TutorialWindow;

		/// <summary>
		/// -1 until a slot is chosen through NewGame.
		/// </summary>
		private int selectId = -1;

		public void Show()
		{
			this.gameObject.SetActive(true);
			HidePanelAccept();
		}

		public void Tutorial()
		{
				TutorialWindow.SetActive (true);
		}

		/// <summary>
		/// The game is created before the flag is set. False here marks the tutorial as running,
		/// and its step counter starts over.
		/// </summary>
		public void YesTutorial()
		{
			panelMenu.NewGame (selectId);
			MyPlayer.instance.tutorial.tutorialQuest = false;
			panelMenu.TutorialController.ResetStep();
			TutorialWindow.SetActive (false);
		}

		public void NoTutorial()
		{
			panelMenu.NewGame(selectId);
			MyPlayer.instance.tutorial.tutorialQuest = true;
			TutorialWindow.SetActive (false);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		public void NewGame(int id)
		{
			selectId = id;
			// An empty save time means the slot holds no save.
			if (SaveLoad.GetSaveTimeSlot(selectId) == string.Empty)
			{
				CreateNewGame();
			}
			else
			{
				ShowPanelAccept();
			}
		}

		public void CreateNewGame()
		{
			Tutorial ();
		}

		public void ShowPanelAccept()
		{
			panelAccept.SetActive(true);
		}

		public void HidePanelAccept()
		{
			panelAccept.SetActive(false);
		}
	}
}
