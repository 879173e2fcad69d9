/*
 * Main menu that parks the camera at a start pose, offers new, load and continue, and animates the
 * camera into play. Show prepares the menu and loads the current save slot if one is set. NewGame
 * and Load pick a slot, then StartGame hides the menu and tweens the camera. StartGameComplete
 * hands control back to the player once the rotation tween ends. MyPlayer.inMenu stays true from
 * Show until that completion.
 */
using Survival.Interface.Game;
using Survival.Interface.Game.Tutorial;
using DG.Tweening;
using BelnoFen.Utility;
using RootMotion;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
	public class PanelMenu : MonoBehaviour
	{
		public SaveManager saveManager=null;
		public PanelOption panelOption=null;
		public PanelNewGame panelNewGame=null;
		public PanelLoad panelLoad=null;

		public GameObject btnContinue=null;
		public Button btnLoad=null;
		public CameraController cameraCtrl=null;

		public GameObject cameraPivot=null;
		public GameObject cameraMain=null;
		public GameObject panelMain=null;

		public Vector3 cameraStartRotation;
		public Vector3 cameraEndRotation=new Vector3(0f,0f,0f);

		public Vector3 cameraStartPos;
		public Vector3 cameraEndPos;

		public float time;

		public TutorialController TutorialController=null;

		public void Show()
		{
			gameObject.SetActive(true);

			// -1 means no slot has been chosen yet, so loading and continuing are disabled.
			if (SaveLoad.GetCurrentSlot()!=-1)
			{
				btnLoad.interactable=true;
				btnContinue.SetActive(true);
				// The current slot's game is loaded while the menu is open, which lets Load skip
				// reloading it.
				saveManager.LoadGame();
			}
			else
			{
				btnLoad.interactable=false;
				btnContinue.SetActive(false); 
			}

			// master reset
			panelMain.SetActive(false);
			panelOption.Close();
			panelNewGame.Hide();
			panelLoad.Hide();

			saveManager.SetThirdPerson();
			// menu true
			MyPlayer.instance.inMenu=true;
			
			cameraCtrl.x=180f;
			cameraCtrl.y=0f;

			cameraPivot.transform.localRotation=Quaternion.Euler(cameraStartRotation);
			cameraMain.transform.localPosition=cameraStartPos;
			cameraMain.transform.localRotation=Quaternion.Euler(0f,0f,0f);
		}
		private void Start()
		{
			Show();
		}
		public void StartGame()
		{
			gameObject.SetActive(false);

			cameraMain.transform.DOLocalMove(cameraEndPos, time);
			// Both tweens run for the same time, and only the rotation tween's completion triggers
			// StartGameComplete.
			cameraPivot.transform.DOLocalRotate(cameraEndRotation, time).OnComplete(StartGameComplete);
		}
		void StartGameComplete()
		{
			cameraCtrl.UpdateValue();
			MyPlayer.instance.inMenu=false;
			panelMain.SetActive(true);
			TutorialController.gameObject.SetActive(true);
			saveManager.SetPlayerCamera();
		}
		public void NewGame(int i)
		{
			// The slot is set first so the new game is created with it as the current slot.
			SaveLoad.SetCurrentSlot(i);
			saveManager.NewGame();
			StartGame();
		}
		public void Load(int i)
		{
			int lastSlot=SaveLoad.GetCurrentSlot();
			// A slot is loaded only if it differs from the current one, since Show already loaded
			// the current slot.
			if (lastSlot!=i)
			{
				SaveLoad.SetCurrentSlot(i);
				saveManager.LoadGame();
			}

			StartGame();
		}
	}
}
