/*
 * Plays a seeded game in slot 0 to check gathering, tapping, hunting, animal behaviour, stats,
 * death and bed respawn, and player controls. Short properties reach the player, its controller,
 * the interaction panel, its action icon and the target health bar. Near places the player by an
 * object's uniqueId and runs 0.3 s; Equip adds and uses one item; Act presses the action button
 * and waits out a swing; Tap aims at a target and presses the screen centre. Random drops and
 * animal paths are checked only after NewGame fixes the seed.
 */
using System.Collections.Generic;
using System.Linq;
using Survival.Interface.Game;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : GameTest
{
    static MyPlayer P => MyPlayer.instance;
    static UserControlPerson U => UserControlPerson.instance;
    static PanelInteraction Panel => Object.FindObjectOfType<PanelInteraction>();
    static Sprite Icon => Panel.btnAction.GetComponent<Image>().sprite;
    /// <summary>
    /// Returns the first TargetHP under the panel's parent, found even while inactive; it holds the
    /// target's name and health fraction.
    /// </summary>
    static TargetHP Hp => Panel.transform.parent.GetComponentsInChildren<TargetHP>(true)[0];

    static void NewGame()
    {
        LoadGame();
        // Seeding before the game starts makes the random values used from here on repeat between
        // runs.
        Random.InitState(4);
        NewGame(Object.FindObjectOfType<PanelMenu>(), 0);
    }

    /// <summary>
    /// First throws if no object has the id.
    /// </summary>
    static T Obj<T>(int id) where T : UniqueObject => Object.FindObjectsOfType<T>().First(u => u.uniqueId == id);

    static T Near<T>(int id, Vector3 offset) where T : UniqueObject
    {
        var o = Obj<T>(id);
        // The player stands at the object's position minus the offset, so the object lies one
        // offset away.
        U.position = o.transform.position - offset;
        EngineHost.Run(0.3f);
        return o;
    }

    static void Equip(int id)
    {
        P.AddItem(id, 1);
        // Uses the first item of that template, which equips it.
        P.ActionItem(P.items.GetItemsTemplateId(id)[0]);
    }

    static void Act()
    {
        Panel.BtnActionClick();
        // 1.3 s lets one swing finish before anything else happens.
        EngineHost.Run(1.3f);
    }

    [Fact]
    public void GatherByAutoTargetDespawnRespawn()
    {
        NewGame();
        var tree = Near<ResourceObject>(1000001, Vector3.right * 2f);
        Assert.Same(Panel.spAxe, Icon);

        // The first press starts the attack. The second press plus 0.5 s lands a hit and clears
        // the flag, taking 5 of the tree's 40 with nothing equipped by the test.
        Panel.BtnActionClick();
        EngineHost.Run(0.3f);
        Assert.True(U.AnimatorCurrent.GetBool("Attack"));
        Panel.BtnActionClick();
        EngineHost.Run(0.5f);
        Assert.True(Hp.gameObject.activeSelf && Hp.textName.text == "Tree" && !U.AnimatorCurrent.GetBool("Attack"));
        Assert.Equal(35f / 40f, Hp.sliderHP.value);

        EngineHost.Run(0.5f);
        // With item 1001000, four swings and 2.5 s fell the tree and give item 3. No target is
        // left, so the icon falls back to the sword.
        Equip(1001000);
        for (int i = 0; i < 4; i++)
        {
            Act();
        }
        EngineHost.Run(2.5f);
        Assert.True(P.items.GetItemCountByTemplateId(3) > 0 && !tree.gameObject.activeSelf && Icon == Panel.spSword);

        // Adding 301 s to player time and running 5 s brings the tree back.
        P.time += 301;
        EngineHost.Run(5f);
        Assert.True(tree.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void TapSelectsActsAndOutOfRangeClears()
    {
        NewGame();
        var stone = Near<ResourceObject>(2000002, Vector3.forward * 2f);
        Equip(1001000);
        // The first tap selects the stone and the second acts on it, taking 2 of its 60.
        Tap(stone.transform);
        Assert.Same(Panel.spKirk, Icon);
        Tap(stone.transform);
        EngineHost.Run(1f);
        // An axe on stone hits with ATTACK_ALT.
        Assert.Equal(58f / 60f, Hp.sliderHP.value);

        // Tapping a resource out of reach clears the selection.
        Tap(Obj<ResourceObject>(1000010).transform);
        Assert.Same(Panel.spSword, Icon);

        // The auto target picks the stone again; a chest's taps then open the chest and leave the stone alone.
        EngineHost.Run(1f);
        Assert.Same(Panel.spKirk, Icon);
        var chest = Object.FindObjectsOfType<LootChest>().First(c => c.typeId == 1).transform;
        Tap(chest);
        Tap(chest);
        EngineHost.Run(1.2f);
        // The chest's menu is open and the stone's health is unchanged.
        Assert.True(P.inMenu && Hp.sliderHP.value == 58f / 60f);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void HuntKillDropsQuestDespawnRespawn()
    {
        NewGame();
        Equip(1004000);
        var deer = Near<AnimalObject>(1000013, Vector3.forward * 3f);
        Assert.Same(Panel.spSwordAttack, Icon);
        Act();
        // Each of the two swings takes half the deer's health, and the kill counts once for quest
        // 2.
        Assert.True(Hp.textName.text == "Deer" && Hp.sliderHP.value == 0.5f);
        Act();
        Assert.True(P.Kills == 1 && P.quests.GetProgress(2).progress == 1 && Icon == Panel.spSword);
        // Each of the two hits wears the pike once.
        Assert.Equal(118, P.items.GetItemsTemplateId(1004000)[0].itemDurability);
        // Item 20 drops in a count of 2 or 3.
        Assert.InRange(P.items.GetItemCountByTemplateId(20), 2, 3);
        EngineHost.Run(5f);
        Assert.False(deer.gameObject.activeSelf);
        // Its Skeleton leaves the ragdoll bones where it fell, for three seconds.
        var bones = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Bones(Clone)");
        Assert.Equal(deer.transform.position, bones.position);
        P.time += 301;
        EngineHost.Run(5f);
        // Bones that were destroyed compare equal to null through Unity's object equality.
        Assert.True(deer.gameObject.activeSelf && bones == null);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void AnimalsWanderWolfChasesBitesFireballHits()
    {
        NewGame();
        var animals = Object.FindObjectsOfType<AnimalObject>();
        var start = animals.Select(a => a.transform.position).ToList();
        var states = new HashSet<int>();
        for (int i = 0; i < 1500; i++)
        {
            // 1500 frames gather every animator State value the animals pass through.
            EngineHost.Step();
            states.UnionWith(animals.Select(a => a.GetComponent<Animator>().GetInteger("State")));
        }
        // Sleep, eat, walk (moving once FadeEnd starts it).
        Assert.Superset(new HashSet<int> { 1, 2, 3 }, states);
        Assert.NotEqual(start, animals.Select(a => a.transform.position));
        var wolf = animals.First(a => a.typeId == 2).transform;
        // Waits up to 5000 frames for the wolf to be walking before the player is placed.
        for (int i = 0; i < 5000 && wolf.GetComponent<Animator>().GetInteger("State") != (int)AnimalAnimator.AnimState.WALK; i++)
        {
            EngineHost.Step();
        }

        Equip(3002100);
        // From this side a stop exactly at the stopping distance ends a hair outside the bite.
        U.position = wolf.position + Quaternion.Euler(0f, 85f, 0f) * Vector3.forward * 8f;
        // Waits up to 500 frames for the first bite, after which the wolf must be within 3 m.
        for (int i = 0; i < 500 && Stat(StatEnum.HP) == 1000f; i++)
        {
            EngineHost.Step();
        }
        Assert.True((wolf.position - U.position).magnitude < 3f);
        // One bite of 8 scaled by 0.95 leaves 992.4, checked to 3 decimals.
        Assert.Equal(1000f - 8f * 0.95f, Stat(StatEnum.HP), 3);

        var fire = Object.FindObjectOfType<SkillsController>().FirebollObject;
        fire.transform.position = U.GetFireBallPos();
        fire.transform.LookAt(wolf.position);
        // Power 20 takes the wolf to 0.6 of its health in one hit.
        fire.GetComponent<Fireboll>().power = 20;
        fire.SetActive(true);
        EngineHost.Run(0.5f);
        Assert.True(Hp.textName.text == "Wolf" && Hp.sliderHP.value == 0.6f);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    static float Stat(StatEnum s) => P.stats.GetStatValue(s);

    [Fact]
    public void StatsDrainHealAndSliderButtons()
    {
        NewGame();
        var bars = Object.FindObjectOfType<SlidersController>();
        P.AddHP(-600f);
        P.AddEnergy(-500f);
        // 400 of 1000 HP fills the bar to 0.4 and shows the HP button, while the food button stays
        // hidden.
        Assert.Equal(0.4f, bars.HPBar.fillAmount);
        Assert.True(bars.HPAddButton.activeSelf && !bars.FoodAddButton.activeSelf);
        var food = Stat(StatEnum.FOOD);
        EngineHost.Run(2f);
        // Over 2 s, HP gains about 1, energy about 0.66, and food loses about 0.66.
        Assert.Equal(401f, Stat(StatEnum.HP), 1);
        Assert.Equal(500.66f, Stat(StatEnum.ENERGY), 1);
        Assert.Equal(food - 0.66f, Stat(StatEnum.FOOD), 2);

        // Without food HP drains instead of healing.
        P.AddFood(-2000f);
        EngineHost.Run(2f);
        // HP falls from about 401 to 399 in 2 s.
        Assert.Equal(399f, Stat(StatEnum.HP), 1);
        Assert.True(bars.FoodAddButton.activeSelf);

        // An owned item first, else a rewarded video.
        bars.AddFoodButton();
        // One owned item 6 sets food to 5 and leaves 23 of it. The HP button then fills HP to 1000
        // and hides.
        Assert.True(Stat(StatEnum.FOOD) == 5f && P.items.GetItemCountByTemplateId(6) == 23);
        bars.AddHPButton();
        Assert.True(Stat(StatEnum.HP) == 1000f && !bars.HPAddButton.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void DeathResurrectOrBackToSpawnOrBed()
    {
        NewGame();
        var save = Object.FindObjectOfType<SaveManager>();
        P.AddHP(-2000f);
        Assert.True(save.panelDie.gameObject.activeSelf && P.inMenu);
        // Resurrecting closes the panel, ends the menu state and restores full HP.
        save.BtnResurrectClick();
        Assert.False(save.panelDie.gameObject.activeSelf || P.inMenu);
        Assert.Equal(1000f, Stat(StatEnum.HP));

        Equip(1000012);
        var died = U.position += new Vector3(10f, 0f, 10f);
        P.AddHP(-2000f);
        // With no bed set, back-to-bed goes to the spawn point. Everything except the equipped
        // item drops in a box at the death spot.
        save.BtnMoveToBedClick();
        Assert.Equal(2, P.Deads);
        Assert.Equal(GetSpawnPoint.GetPoint(), U.position);
        var box = P.dropBox.boxs.Values.Single();
        Assert.Equal(died, (Vector3)box.pos);
        Assert.Contains(box.items, i => i.itemTemplateId == 6 && i.itemCount == 24);
        Assert.True(P.items.Items.Single().isEquipped && save.panelAfterResurrect.gameObject.activeSelf && !save.panelDie.gameObject.activeSelf);

        // Tapping the bed and saying yes makes it where back-to-bed goes, marked on the map.
        var bed = Object.FindObjectOfType<SavePoint>().transform;
        var slept = U.position = bed.position + new Vector3(1.5f, 0f, 0f);
        Tap(bed);
        // The first tap selects the bed and the second opens the save prompt.
        Tap(bed);
        Assert.True(save.panelSave.gameObject.activeSelf && P.inMenu);
        save.panelSave.transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Assert.False(save.panelSave.gameObject.activeSelf || P.inMenu);
        P.AddHP(-2000f);
        save.BtnMoveToBedClick();
        Assert.Equal(slept, U.position);
        // Waking at the bed also sets food to 1000.
        Assert.Equal(1000f, Stat(StatEnum.FOOD));
        save.quests.Template.option.ShowGroup(0);
        EngineHost.Step();
        var map = Object.FindObjectOfType<PanelMap>();
        Assert.True(map.Bed.gameObject.activeSelf && map.Bed.localPosition == map.MapPlayer.localPosition);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void PlayerControl()
    {
        NewGame();
        // The camera starts behind the head, looking the player's way; a drag carries it around the head, still looking
        // past it at the same distance; turning the player alone leaves the view.
        Transform cam = Camera.main.transform, head = cam.parent;
        // The camera starts 3 m behind the head, facing the player's way. A drag from the screen
        // centre moves it more than 1 m but keeps it 3 m from the head along its view.
        Assert.True(Vector3.Dot(cam.forward, U.transform.forward) > 0.99f && Vector3.Dot(cam.position - head.position, U.transform.forward) < -2.9f);
        Vector3 before = cam.position;
        Drag(Screen.width / 2f, Screen.height / 2f);
        Vector3 toHead = head.position - cam.position;
        Assert.True((cam.position - before).magnitude > 1f);
        Assert.Equal(3f, Vector3.Dot(toHead, cam.forward), 3);
        Vector3 view = cam.forward;
        U.rotation *= Quaternion.Euler(0f, 90f, 0f);
        EngineHost.Step();
        Assert.True((cam.forward - view).magnitude < 0.001f && (head.position - cam.position - toHead).magnitude < 0.001f);

        var pad = Object.FindObjectOfType<JoystickController>();
        pad.SpeedButtonSwith();
        // Running doubles the speed. Running out of food stops it, switches to walking sounds and
        // keeps the button from starting it again.
        Assert.True(P.SpeedMultiplier == 2f && U.isRunning && U.speedEnabled.enabled);
        P.AddFood(-2000f);
        EngineHost.Step();
        Assert.False(P.SpeedMultiplier != 1f || U.isRunning || U.speedEnabled.enabled || !U.snd.isWalk);
        pad.SpeedButtonSwith();
        Assert.False(U.isRunning);

        pad.JumpButtonClick();
        pad.AttackButtonClick();
        U.ActionButtonClick();
        Assert.True(U.state.jump && U.AnimatorCurrent.GetBool("Attack") && U.AnimatorCurrent.GetBool("Action"));
        EngineHost.Run(0.2f);
        Assert.False(U.AnimatorCurrent.GetBool("Action"));
        // 0.2 s after the jump the player is off the ground with the jump sound playing, and the
        // action flag has cleared.
        Assert.False(U.state.jump || U.characterController.animState.onGround || !U.snd.sndJump.isPlaying);

        Equip(1004000);
        Equip(1000012);
        Assert.True(U.AnimatorThird.GetBool("Take"));
        // Switching to first person shows that model, hides the third-person one and carries the
        // attack flag over.
        pad.SwitchAnimator();
        Assert.True(U.isFirst && U.modelFirst.activeSelf && !U.modelThird.activeSelf && U.AnimatorFirst.GetBool("Attack"));
        // Pike: weapon type 2; with the torch movement type 1.5; carried over.
        Assert.Equal(2f, U.AnimatorFirst.GetFloat("WeaponType"));
        Assert.Equal(1.5f, U.AnimatorFirst.GetFloat("MovementType"));

        pad.SwithActionBtn();
        // The action switch shows the build buttons, hides the move buttons and swaps the build
        // sprite to its off state.
        Assert.True(pad.BtnBuild.All(b => b.activeSelf) && !pad.BtnMove.Any(b => b.activeSelf) && pad.btn_build.sprite == pad.btn_build_off);

        Hold("Vertical", 0.1f);
        // 0.1 s of forward input starts movement and the left step sound. A second more brings the
        // right step and a landing sound on the ground.
        Assert.True(U.isMovig && U.snd.sndStepL.isPlaying);
        Hold("Vertical", 1f);
        Assert.True(U.snd.sndStepR.isPlaying && U.characterController.animState.onGround && U.snd.sndLand.isPlaying);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    static void Tap(Transform target)
    {
        Aim(target.position);
        // Aims the view at the target, then sends a pointer-down at the screen centre to the
        // interaction panel.
        Panel.OnPointerDown(new PointerEventData { position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
    }
}
