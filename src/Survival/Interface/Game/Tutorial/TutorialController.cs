/*
 * Runs the step-by-step tutorial overlay. The step number stored in MyPlayer.instance.tutorial
 * decides which HUD controls are visible, where the Back highlight, Hand pointer and text sit, and
 * what advances to the next step. Steps move forward through NextStep from three sources: a left
 * click in Update when CanSkip is set, an EventTutorialNextStep listener that some steps add, and
 * an EventTargetFind listener that SetToTarget adds. Step 21, and any step without a case such as
 * 100 from SkipTutorial, calls ShowAllObject, which restores the full HUD and deactivates this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BelnoFen.Utility;

namespace Survival.Interface.Game.Tutorial
{
	public class TutorialController : MonoBehaviour
	{
		/// <summary>
		/// Highlight frame that most steps move; only steps 0 and 14 resize it, so the steps after
		/// 14 keep the 3000×700 size set there.
		/// </summary>
		public RectTransform Back;
		public HandTween Hand;
		public GameObject Player;
		public GameObject PanelSliders;
		public GameObject BtnJump;
		public GameObject BtnRun;
		public GameObject BtnAction;
		public GameObject BtnSwitchCamera;
		public GameObject BtnSettings;
		public GameObject PanelFastInventory;
		public GameObject panelJoystick;
		public GameObject bntbuild;
		public GameObject BtnGift;
		public GameObject btnShareScreen;
		/// <summary>
		/// Shown by several steps and hidden only in ShowAllObject; each step that uses it sets its
		/// RectTransform anchoredPosition.
		/// </summary>
		public GameObject TextBack;
		public Text Description;
		public PanelOption panelOption;
		public GameObject TutorialQuest;

		public GiftManager gift;

		public SpawnController resources;
		public TargetUI targetUI;

		void OnEnable()
		{
			// Reset to -1 so the SetStep call below passes its increase check even if a step was
			// stored earlier.
			MyPlayer.instance.tutorial.tutorialStep = -1;
			// When tutorialQuest is set, jumping to 100 reaches the default case and restores the
			// full HUD at once.
			if(MyPlayer.instance.tutorial.tutorialQuest)
			{
				SetStep(100);
			}
			else
			{
				PanelSliders.SetActive(false);
				BtnJump.SetActive(false);
				BtnRun.SetActive(false);
				BtnAction.SetActive(false);
				bntbuild.SetActive(false);
				btnShareScreen.SetActive(false);
				BtnGift.SetActive(false);
				BtnSwitchCamera.SetActive(false);
				BtnSettings.SetActive(false);
				PanelFastInventory.SetActive(false);
				panelJoystick.SetActive(false);
				
				Back.gameObject.SetActive(true);
				Hand.gameObject.SetActive(true);
				TextBack.SetActive(true);
				SetStep(0);
			}
		}

		/// <summary>
		/// Removes both listeners whichever step added them, so events raised while disabled do not
		/// advance the tutorial.
		/// </summary>
		void OnDisable()
		{
			Events.instance.RemoveListener<EventTutorialNextStep>(ListenerTutorialNextStep);
			Events.instance.RemoveListener<EventTargetFind>(ListenerTargetFind);
		}

		void Update()
		{
			// CanSkip is set only by steps 16–18 and cleared by every SetStep, so a left click
			// advances only from those steps.
			if(MyPlayer.instance.tutorial.CanSkip)
			{
				if(Input.GetMouseButtonDown(0))
				{
					NextStep();
				}
			}
		}

		public void ResetStep()
		{
			MyPlayer.instance.tutorial.tutorialStep = -1;
			UserControlPerson.instance.ResetSteps();
			TutorialQuest.SetActive(true);
			TutorialQuest.transform.SetAsFirstSibling();
			panelOption.SetEnable(true);
		}

		public void SetStep(int step)
		{
			// Steps only move forward: with tutorialStep at 5, SetStep(5) or SetStep(3) returns
			// unchanged while SetStep(6) proceeds, so a duplicate event cannot replay a step.
			if(MyPlayer.instance.tutorial.tutorialStep >= step)
				return;
			MyPlayer.instance.tutorial.tutorialStep = step;
			// Keys are 1-based: step 0 reads #TutorStep1, step 21 reads #TutorStep22 and step 100
			// reads #TutorStep101.
			Description.text = Localization.GetText("#TutorStep" + (MyPlayer.instance.tutorial.tutorialStep + 1));
			// Only steps 0–21 are reported; finishing values such as 100 are not.
			if(step >= 0 && step <= 21)
			{
				Analytics.StartTutorialStep(step);
			}
			// Per-step requirements are cleared first; only steps 3, 5 and 9 set neadItem again,
			// steps 11 and 12 set SelectItemId, and steps 16–18 set CanSkip.
			MyPlayer.instance.tutorial.neadItem = null;
			MyPlayer.instance.tutorial.SelectItemId = 0;
			MyPlayer.instance.tutorial.CanSkip = false;
			switch(MyPlayer.instance.tutorial.tutorialStep)
			{
				case 0:
				TextBack.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				Back.anchoredPosition = new Vector2(200, -135);
				Back.sizeDelta = new Vector2(1500, 1500);
				Hand.SetRotation(new Vector3(0, 0, -90));
				Hand.SetTweener(new Vector2(200, -135), new Vector2(70, 0), true);
				break;

				case 1:
				Back.anchoredPosition = new Vector2(-350, -135);
				Hand.SetRotation(Vector3.zero);
				Hand.SetTweener(new Vector2(-260, -170), new Vector2(0, 30), true);
				panelJoystick.SetActive(true);
				break;

				case 2:
				TextBack.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				TextBack.SetActive(true);
				Back.gameObject.SetActive(false);
				Hand.gameObject.SetActive(false);
				BtnJump.SetActive(true);
				BtnRun.SetActive(true);
				// No EventTutorialNextStep listener here: steps 2 and 4 advance through
				// ListenerTargetFind, which SetToTarget registers.
				StartCoroutine(SetToTarget("NormTrees"));
				break;

				case 3:
				TextBack.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				TextBack.SetActive(true);
				Back.gameObject.SetActive(false);
				Hand.gameObject.SetActive(false);
				BtnAction.SetActive(true);
				BtnJump.SetActive(true);
				BtnRun.SetActive(true);
				// Step 3 waits for one EventTutorialNextStep; neadItem keeps ResourceAddItem(3, 1)
				// until the next SetStep clears it.
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				MyPlayer.instance.tutorial.neadItem = new ResourceAddItem(3, 1);
				break;

				case 4:
				TextBack.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				TextBack.SetActive(true);
				Back.gameObject.SetActive(false);
				Hand.gameObject.SetActive(false);
				BtnAction.SetActive(true);
				BtnJump.SetActive(true);
				BtnRun.SetActive(true);
				StartCoroutine(SetToTarget("BigStone"));
				break;

				case 5:
				TextBack.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				TextBack.SetActive(true);
				Back.gameObject.SetActive(false);
				Hand.gameObject.SetActive(false);
				BtnAction.SetActive(true);
				BtnJump.SetActive(true);
				BtnRun.SetActive(true);
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				MyPlayer.instance.tutorial.neadItem = new ResourceAddItem(14, 3);
				break;

				case 6:
				Back.gameObject.SetActive(true);
				Hand.gameObject.SetActive(true);
				Back.anchoredPosition = new Vector2(-180, -245);
				Hand.SetRotation(new Vector3(0, 0, 30));
				Hand.SetTweener(new Vector2(-150, -175), new Vector2(15, 15), true, true);
				PanelFastInventory.SetActive(true);
				break;

				case 7:
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				panelOption.SetEnable(2);
				Back.gameObject.SetActive(true);
				Hand.gameObject.SetActive(true);
				Back.anchoredPosition = new Vector2(-160, 190);
				Hand.SetRotation(new Vector3(0, 0, -90));
				Hand.SetTweener(new Vector2(-160, 130), new Vector2(0, 15), true, true);
				break;

				case 8:
				Back.gameObject.SetActive(true);
				Hand.gameObject.SetActive(true);
				Back.anchoredPosition = new Vector2(-263, 108);
				Hand.SetRotation(new Vector3(0, 0, -90));
				Hand.SetTweener(new Vector2(-263, 17), new Vector2(0, 15), true, true);
				break;

				case 9:
				TextBack.SetActive(true);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -200);
				Back.gameObject.SetActive(false);
				Hand.gameObject.SetActive(true);
				Hand.SetRotation(new Vector3(0, 0, 90));
				Hand.SetTweener(new Vector2(290, -93), new Vector2(0, -15), true, true);
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				// The same id 1001000 is granted in step 11 and set as SelectItemId in steps 11
				// and 12.
				MyPlayer.instance.tutorial.neadItem = new ResourceAddItem(1001000, 1);
				break;

				case 10:
				Back.gameObject.SetActive(true);
				Back.anchoredPosition = new Vector2(-190, 220);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				panelOption.SetEnable(1);
				Hand.SetRotation(Vector3.zero);
				Hand.SetTweener(new Vector2(-170, 215), new Vector2(15, -10), true, true);
				break;

				case 11:
				Back.gameObject.SetActive(false);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);
				Hand.gameObject.SetActive(false);
				MyPlayer.instance.AddItem(PlayerItemsColection.ItemFoSave(1001000, 1), false);
				MyPlayer.instance.tutorial.SelectItemId = 1001000;
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				break;

				case 12:
				Back.gameObject.SetActive(false);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				Hand.gameObject.SetActive(true);
				Hand.SetRotation(new Vector3(0, 0, 90));
				Hand.SetTweener(new Vector2(-280, -120), new Vector2(0, 15), true, true);
				MyPlayer.instance.tutorial.SelectItemId = 1001000;
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				break;

				case 13:
				Back.gameObject.SetActive(true);
				Back.anchoredPosition = new Vector2(-105, 220);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				panelOption.SetEnable(3);
				Hand.gameObject.SetActive(true);
				Hand.SetRotation(Vector3.zero);
				Hand.SetTweener(new Vector2(-45, 215), new Vector2(15, -10), true, true);
				break;

				case 14:
				Back.gameObject.SetActive(true);
				Back.anchoredPosition = new Vector2(0, 75);
				Back.sizeDelta = new Vector2(3000, 700);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -200);
				Hand.SetRotation(new Vector3(0, 0, -30));
				Hand.SetTweener(new Vector2(335, 60), new Vector2(15, -10), true, true);
				break;

				case 15:
				// Restores most controls hidden by OnEnable; btnShareScreen, BtnGift and
				// BtnSettings wait for ShowAllObject, and BtnSwitchCamera waits for step 20.
				PanelSliders.SetActive(true);
				BtnJump.SetActive(true);
				BtnRun.SetActive(true);
				BtnAction.SetActive(true);
				bntbuild.SetActive(true);
				PanelFastInventory.SetActive(true);
				panelJoystick.SetActive(true);
				Back.gameObject.SetActive(false);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);
				Hand.SetRotation(new Vector3(0, 0, 180));
				Hand.SetTweener(new Vector2(300, 100), new Vector2(-15, 0), true, true);
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				break;

				case 16:
				// Steps 16–18 advance on a click through Update, not on an event; the hand sits at
				// x -140, -45 and 5 in turn.
				MyPlayer.instance.tutorial.CanSkip = true;
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				Hand.SetRotation(new Vector3(0, 0, 90));
				Hand.SetTweener(new Vector2(-140, -100), new Vector2(0, 0), false, false);
				break;

				case 17:
				MyPlayer.instance.tutorial.CanSkip = true;
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				Hand.SetRotation(new Vector3(0, 0, 90));
				Hand.SetTweener(new Vector2(-45, -100), new Vector2(0, 0), false, false);
				break;

				case 18:
				MyPlayer.instance.tutorial.CanSkip = true;
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
				Hand.SetRotation(new Vector3(0, 0, 90));
				Hand.SetTweener(new Vector2(5, -100), new Vector2(0, 0), false, false);
				break;

				case 19:
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);
				Hand.SetRotation(new Vector3(0, 0, 180));
				Hand.SetTweener(new Vector2(300, 100), new Vector2(-15, 0), true, true);
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				break;

				case 20:
				BtnSwitchCamera.SetActive(true);
				TextBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -300);
				Hand.SetRotation(new Vector3(0, 0, 180));
				Hand.SetTweener(new Vector2(300, 160), new Vector2(-15, 0), true, true);
				Events.instance.AddListener<EventTutorialNextStep>(ListenerTutorialNextStep);
				break;

				case 21:
				// Last tutorial step: the gift panel is shown, then ShowAllObject ends the
				// tutorial in the same call.
				gift.PanelShow();
				ShowAllObject();
				break;

				default:
				// Reached by any step outside 0–21, such as 100 from SkipTutorial or OnEnable,
				// which ends the tutorial without the gift panel.
				ShowAllObject();
				break;
			}
		}

		/// <summary>
		/// Ends the tutorial: it sets tutorialQuest so a later OnEnable skips straight to the end,
		/// shows every HUD control, hides the overlays and deactivates this GameObject, which runs
		/// OnDisable and removes the listeners.
		/// </summary>
		public void ShowAllObject()
		{
			panelOption.SetEnable(true);
			MyPlayer.instance.tutorial.tutorialQuest = true;
			PanelSliders.SetActive(true);
			BtnJump.SetActive(true);
			BtnRun.SetActive(true);
			BtnAction.SetActive(true);
			bntbuild.SetActive(true);
			btnShareScreen.SetActive(true);
			BtnGift.SetActive(true);
			BtnSwitchCamera.SetActive(true);
			BtnSettings.SetActive(true);
			PanelFastInventory.SetActive(true);
			panelJoystick.SetActive(true);
			Back.gameObject.SetActive(false);
			Hand.gameObject.SetActive(false);
			TextBack.SetActive(false);
			gameObject.SetActive(false);
			// Still runs after deactivation, because SetActive(false) does not stop the current
			// method.
			MyPlayer.instance.tutorial.neadItem = null;
		}

		public void SkipTutorial()
		{
			// 100 is above every real step and has no case, so SetStep falls to the default and
			// ends the tutorial.
			SetStep(100);
		}

		public void NextStep()
		{
			// Advances by exactly one; every click or event trigger goes through here.
			SetStep(MyPlayer.instance.tutorial.tutorialStep + 1);
		}

		/// <summary>
		/// Picks the position nearest the player among objects tagged TargetTag, registers
		/// ListenerTargetFind and passes the position to targetUI. All of this runs in the frame
		/// StartCoroutine is called, before the single yield.
		/// </summary>
		IEnumerator SetToTarget(string TargetTag)
		{
			Vector3 targetPosition = Vector3.zero;
			while(true)
			{
				List<Vector3> listOtherPoins = resources.GetObjectPositions(TargetTag);
				targetPosition = MyUtils.GetNear(Player.transform.position, listOtherPoins);
				break;
			}
			Events.instance.AddListener<EventTargetFind>(ListenerTargetFind);
			targetUI.SetTargetPosition(targetPosition);
			yield return null;
		}

		void ListenerTargetFind(EventTargetFind arg)
		{
			// Removed before advancing so that one found target moves one step, taking step 2 to 3
			// or step 4 to 5.
			Events.instance.RemoveListener<EventTargetFind>(ListenerTargetFind);
			NextStep();
		}

		void ListenerTutorialNextStep(EventTutorialNextStep arg)
		{
			Debug.Log("NextStep");
			// Removes itself; steps 3, 5, 9, 11, 12, 15, 19 and 20 each re-add it so they wait for
			// exactly one event.
			Events.instance.RemoveListener<EventTutorialNextStep>(ListenerTutorialNextStep);
			NextStep();
		}
	}
}
