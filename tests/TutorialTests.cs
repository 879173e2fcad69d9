/*
 * Drives the tutorial, its skip path and the daily reward panel through their UI methods and
 * simulated input. After each action the tests check the player's tutorialStep and what is shown.
 * ReachAndGather places the player by the nearest tagged resource and taps it until the tutorial
 * moves on two steps. Launch reloads the game, optionally marking the daily wait as over, and
 * returns the reward panel so each call acts as one game start.
 */
using System.Linq;
using BelnoFen.Utility;
using Survival.Interface.Game.Craft;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Game.Quests;
using Survival.Interface.Game.Tutorial;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TutorialTests : GameTest
{
    /// <summary>
    /// Read through MyPlayer.instance on every use, so it follows the player of the current load.
    /// </summary>
    static TutorialManager Tut => MyPlayer.instance.tutorial;

    // Walks to the nearest object of the tag the pointer shows, then gathers there until the step after it.
    static void ReachAndGather(TutorialController tc, string tag)
    {
        // The starting step lets the helper check that reaching the target adds one and gathering
        // adds two.
        int step = Tut.tutorialStep;
        var ucp = UserControlPerson.instance;
        var target = MyUtils.GetNear(ucp.position, tc.resources.GetObjectPositions(tag));
        // Two frames show the pointer without moving the step on.
        EngineHost.Step(2);
        Assert.True(tc.targetUI.gameObject.activeSelf);
        Assert.Equal(step, Tut.tutorialStep);
        // The player stands 1.2 units from the target on the side away from the spawn point,
        // facing it. For a spawn at the origin and a target at (10, 0, 0), the player stands at
        // (11.2, 0, 0) and looks along −x.
        var outward = (target - GetSpawnPoint.GetPoint()).normalized;
        ucp.position = target + outward * 1.2f;
        ucp.rotation = Quaternion.LookRotation(-outward);
        EngineHost.Run(0.5f);
        Assert.False(tc.targetUI.gameObject.activeSelf);
        Assert.Equal(step + 1, Tut.tutorialStep);
        // A tap on the target selects it, each further tap acts on it.
        Vector3 aim = target + Vector3.up * 0.9f;
        // Aims 0.9 units above the target's base, and the tap goes to that point's screen
        // position.
        Aim(aim);
        var tap = new PointerEventData { position = Camera.main.WorldToScreenPoint(aim) };
        var interaction = Object.FindObjectOfType<PanelInteraction>();
        // At most ten taps, one second apart, stopping once the step moves on. Needing more fails
        // the assertion below.
        for (int i = 0; i < 10 && Tut.tutorialStep == step + 1; i++)
        {
            interaction.OnPointerDown(tap);
            EngineHost.Run(1f);
        }
        Assert.Equal(step + 2, Tut.tutorialStep);
    }

    [Fact]
    public void TutorialRunsEveryStepToTheGift()
    {
        LoadGame();
        var menu = Object.FindObjectOfType<PanelMenu>();
        // Slot 0, with the tutorial. Running menu.time plus half a second waits for the game to
        // start.
        menu.panelNewGame.NewGame(0);
        menu.panelNewGame.YesTutorial();
        EngineHost.Run(menu.time + 0.5f);
        var tc = menu.TutorialController;
        var ucp = UserControlPerson.instance;
        Assert.Equal(0, Tut.tutorialStep);
        // The action button stays hidden until later steps.
        Assert.False(tc.BtnAction.activeSelf);
        var start = ucp.position;
        // A drag that begins over the joystick's lower-left zone does not look around.
        Drag(50f, 50f);
        Assert.Equal(0, Tut.tutorialStep);
        // A drag from screen centre does look around, which gives step 1, and half a second on the
        // vertical axis gives step 2.
        Drag(Screen.width / 2f, Screen.height / 2f);
        Assert.Equal(1, Tut.tutorialStep);
        Hold("Vertical", 0.5f);
        Assert.Equal(2, Tut.tutorialStep);
        // The stick walks at 0.7 of 2 m/s.
        Assert.InRange(Vector3.Distance(start, ucp.position), 0.6f, 0.7f);
        // Trees then stone take the step from 2 to 6. The item counts below are what those
        // gatherings yield.
        ReachAndGather(tc, "NormTrees");
        ReachAndGather(tc, "BigStone");
        Assert.Equal((1, 3), (MyPlayer.instance.items.GetItemCountByTemplateId(3), MyPlayer.instance.items.GetItemCountByTemplateId(14)));

        // Steps 6-8: the pointed button (quick inventory, menu, craft tab) also calls NextStep.
        tc.NextStep();
        tc.NextStep();
        // Opening the craft group comes before its NextStep, so the craft panel is active when it
        // is read.
        menu.panelOption.ShowGroup(2);
        tc.NextStep();
        EngineHost.Step();
        var craft = menu.panelOption.groups[2].GetComponent<PanelCraft>();
        // Crafting recipe 1 moves the tutorial on to step 10, and only the inventory tab is left
        // usable.
        craft.SelectItem(ParseObjects.instance.recipes.GetRecipeById(1));
        craft.craftIngredients.BtnCraft();
        Assert.Equal(10, Tut.tutorialStep);
        Assert.True(menu.panelOption.buttons[1].interactable && !menu.panelOption.buttons[2].interactable);

        menu.panelOption.ShowGroup(1);
        tc.NextStep();
        EngineHost.Step();
        var inv = menu.panelOption.groups[1].GetComponent<PanelInventory>();
        // The first slot holding item 1001000. Selecting it gives step 12, and putting it in quick
        // slot 0 gives step 13.
        var slot = inv.childObject.Select(c => c.GetComponent<PanelInventoySlotTemplate>()).First(s => s.GetItem()?.itemInfo.itemId == 1001000);
        slot._thisToogle.isOn = true;
        Assert.Equal(12, Tut.tutorialStep);
        inv.GetComponentInChildren<PanelInventoryFast>().ClickSlot(0);
        Assert.Equal(13, Tut.tutorialStep);
        // Step 13: the hand sways over the quests tab, the only usable one; step 14 shows the tutorial quest's row and its reward.
        var hand = (RectTransform)tc.Hand.transform;
        var at = hand.anchoredPosition;
        // Within five frames the hand has moved, which is the sway.
        EngineHost.Step(5);
        Assert.NotEqual(at, hand.anchoredPosition);
        Assert.True(menu.panelOption.buttons[3].interactable && !menu.panelOption.buttons[5].interactable);
        menu.panelOption.ShowGroup(3);
        tc.NextStep();
        EngineHost.Step();
        var row = tc.TutorialQuest.GetComponent<QuestTemplate>();
        // Before the reward the content is 500 high. Taking it hides the row and the option panel,
        // and the content drops to 400.
        Assert.True(row.gameObject.activeInHierarchy && row.CheckMark.activeSelf && row.RewardCount.text == "50");
        Assert.Equal(500f, row.Panel.Content.sizeDelta.y);
        float gold = MyPlayer.instance.balance.golds;
        row.GetReward(50);
        Assert.Equal(gold + 50, MyPlayer.instance.balance.golds);
        Assert.False(row.gameObject.activeSelf || menu.panelOption.gameObject.activeSelf);
        Assert.Equal(400f, row.Panel.Content.sizeDelta.y);
        tc.NextStep();
        Assert.Equal(15, Tut.tutorialStep);

        var joystick = Object.FindObjectOfType<JoystickController>();
        joystick.SwithActionBtn();
        // In action mode each mouse press moves one step, from 16 through 18.
        for (int step = 16; step <= 18; step++)
        {
            Assert.Equal(step, Tut.tutorialStep);
            EngineHost.PressMouseButton(0);
            EngineHost.Step();
        }
        Assert.Equal(19, Tut.tutorialStep);
        // Switching back shows the camera button, and switching the animator ends the tutorial at
        // step 21 with its quest done.
        joystick.SwithActionBtn();
        Assert.True(tc.BtnSwitchCamera.activeSelf);
        joystick.SwitchAnimator();
        Assert.Equal(21, Tut.tutorialStep);
        Assert.True(Tut.tutorialQuest);
        Assert.False(tc.gameObject.activeSelf);
        Assert.True(tc.BtnGift.activeSelf && tc.BtnSettings.activeSelf);

        Assert.True(tc.gift.gameObject.activeSelf);
        gold = MyPlayer.instance.balance.golds;
        // The gift pays 500 gold once and then hides.
        tc.gift.TakeGift();
        Assert.Equal(gold + 500, MyPlayer.instance.balance.golds);
        Assert.False(tc.gift.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void NoTutorialStartsWithoutItAndSkipEndsItAtOnce()
    {
        LoadGame();
        var menu = Object.FindObjectOfType<PanelMenu>();
        var tc = menu.TutorialController;
        menu.panelNewGame.NewGame(0);
        menu.panelNewGame.NoTutorial();
        EngineHost.Run(menu.time + 0.5f);
        // Without the tutorial the step is set straight to 100, the finished value, and the
        // gameplay buttons show at once.
        Assert.Equal(100, Tut.tutorialStep);
        Assert.False(tc.gameObject.activeSelf);
        Assert.True(tc.BtnAction.activeSelf && tc.BtnGift.activeSelf);

        // A second new game, in slot 1 and with the tutorial, is brought to step 2 so the pointer
        // is showing when skipped.
        menu.panelNewGame.NewGame(1);
        menu.panelNewGame.YesTutorial();
        EngineHost.Run(menu.time + 0.5f);
        Assert.True(tc.gameObject.activeSelf && !tc.BtnAction.activeSelf);
        Drag(Screen.width / 2f, Screen.height / 2f);
        Hold("Vertical", 0.5f);
        Assert.Equal(2, Tut.tutorialStep);
        Assert.True(tc.targetUI.gameObject.activeSelf);

        // Skipping while the pointer shows ends all at once, without the gift; later triggers change nothing.
        tc.SkipTutorial();
        EngineHost.Step();
        Assert.Equal(100, Tut.tutorialStep);
        Assert.True(Tut.tutorialQuest);
        Assert.False(tc.gameObject.activeSelf || tc.targetUI.gameObject.activeSelf || tc.gift.gameObject.activeSelf);
        Assert.True(tc.BtnAction.activeSelf && tc.BtnSettings.activeSelf && tc.panelJoystick.activeSelf);
        // Toggling the action button would move the tutorial during its steps. After the skip, the
        // step stays at 100.
        Object.FindObjectOfType<JoystickController>().SwithActionBtn();
        Assert.Equal(100, Tut.tutorialStep);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    // One launch of the game; nextDay: the day's wait is over.
    static PushController Launch(bool nextDay)
    {
        if (nextDay)
        {
            // NextPushTime set one second in the past makes the daily wait already over.
            PlayerPrefsX.SetLong("NextPushTime", MyUtils.getTimeSec() - 1);
        }
        LoadGame();
        // The true argument includes the inactive reward panel.
        return Object.FindObjectOfType<PanelMenu>().transform.parent.GetComponentsInChildren<PushController>(true)[0];
    }

    [Fact]
    public void DailyRewardGivesEachDayOnceOverASevenDayCycle()
    {
        // A launch before the wait is over keeps the panel hidden. The checks after it cover the
        // notifications scheduled then.
        var push = Launch(false);
        Assert.False(push.gameObject.activeSelf);
        Assert.Equal(new[] { 3600, 3600, 7200 }, AndroidNotificationManager.Instance.scheduled.Select(n => n.seconds));

        push = Launch(true);
        // Day 1 is current, and the last of the seven reward labels reads 1200.
        Assert.True(push.Content.activeSelf && push.CurrentDay[0].activeSelf && !push.CurrentDay[1].activeSelf);
        Assert.Equal(("Day 1", "1200"), (push.DayNumber[0].text, push.RewardCount[6].text));
        Assert.Equal(new[] { 86400, 3600, 90000 }, AndroidNotificationManager.Instance.scheduled.Select(n => n.seconds));
        // Closing stays disabled until the reward is collected. After the three-second count-up,
        // 100 gold is credited and the day is checked.
        Assert.False(push.CloseButton.interactable);
        float gold = MyPlayer.instance.balance.golds;
        push.TakeReward();
        EngineHost.Run(3f);
        Assert.Equal(gold + 100, MyPlayer.instance.balance.golds);
        Assert.True(push.CloseButton.interactable && push.Checkmark[0].activeSelf && !push.CollectButton.interactable);

        // Again the same day: nothing shows.
        Assert.False(Launch(false).gameObject.activeSelf);

        // Day 2: a tap skips the count-up, crediting once.
        push = Launch(true);
        Assert.True(push.Checkmark[0].activeSelf && push.CurrentDay[1].activeSelf);
        push.TakeReward();
        // A press during the count-up credits day 2's 200 at once, making 300 in all with the gold
        // text matching. Three more seconds add nothing.
        EngineHost.Step(3);
        EngineHost.PressMouseButton(0);
        EngineHost.Step();
        Assert.Equal(gold + 300, MyPlayer.instance.balance.golds);
        Assert.Equal((gold + 300).ToString(), push.CurrentGold.text);
        EngineHost.Run(3f);
        Assert.Equal(gold + 300, MyPlayer.instance.balance.golds);

        // Each launch after the wait makes the next day current, up to day 7.
        for (int day = 3; day <= 7; day++)
        {
            Assert.True(Launch(true).CurrentDay[day - 1].activeSelf);
        }
        // The eighth launch wraps to day 1 with its checkmark cleared, and RewardTime is stored as
        // 2.
        push = Launch(true);
        Assert.True(push.CurrentDay[0].activeSelf && !push.Checkmark[0].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("RewardTime"));
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
