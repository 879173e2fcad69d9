/*
 * Plays whole game sessions through GameTest's StartNewGame, NewGame and EngineHost to check
 * quests, the fireball, heal and speed skills, map fog and the share and rate panels. Each test
 * works on live singletons such as MyPlayer.instance and UserControlPerson.instance. It moves time
 * on by frames with EngineHost.Step or by seconds with EngineHost.Run, and it ends by requiring
 * EngineHost.ErrorCount to be zero. Several tests save slot 0 and start slot 1 through
 * SaveAndPlaySlot1 to see fresh state. They then load slot 0 back to show that their changes were
 * kept per slot.
 */
using System;
using System.IO;
using System.Linq;
using Survival.Interface.Game.Quests;
using Survival.Interface.Menu;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class QuestTests : GameTest
{
    /// <summary>
    /// Saves the running slot and lets two frames pass before a new game starts in slot 1. Callers
    /// compare that fresh slot with slot 0 reloaded by menu.Load(0).
    /// </summary>
    static void SaveAndPlaySlot1(PanelMenu menu)
    {
        menu.saveManager.SaveGame();
        EngineHost.Step(2);
        NewGame(menu, 1);
    }

    /// <summary>
    /// Finds the visible row for a quest id, or returns null. Inactive rows are searched but
    /// skipped, so a claimed quest counts as missing.
    /// </summary>
    static QuestTemplate Row(PanelQuests quests, int id)
    {
        return quests.Content.GetComponentsInChildren<QuestTemplate>(true).FirstOrDefault(r => r.gameObject.activeSelf && r.quest_id == id);
    }

    [Fact]
    public void ReceivedQuestItemsCompleteTheQuestWhoseRewardIsTakenOnce()
    {
        var menu = StartNewGame();
        var quests = menu.saveManager.quests;
        var player = MyPlayer.instance;
        var gold = player.balance.golds;
        // Only the 15 from the second add count toward quest 1, as the next assertion shows; the
        // add passed true and the other item id leave its progress alone.
        player.AddItem(3, 5, true);
        player.AddItem(3, 15);
        player.AddItem(14, 5);
        Assert.Equal(15, player.quests.GetProgress(1).progress);
        Assert.False(Row(quests, 1).CheckMark.activeSelf);
        // Five more make 20, which completes quest 1 where 15 did not.
        player.AddItem(3, 5);
        Assert.True(Row(quests, 1).CheckMark.activeSelf && Row(quests, 1).GetRewardButton.interactable);

        // Opening group 3 lays out the quest list, and the Content height is read after two
        // frames.
        quests.Template.option.ShowGroup(3);
        EngineHost.Step(2);
        Assert.Equal(400f, quests.Content.sizeDelta.y);
        Row(quests, 1).GetReward(0);
        EngineHost.Step(2);
        Assert.Equal(gold + 50, player.balance.golds);
        // Claiming pays 50 gold and removes the row, so the list height drops from 400 to 300.
        Assert.Equal(300f, quests.Content.sizeDelta.y);
        // Slot 1 starts with quest 1 open, while slot 0 reloaded keeps it claimed and shows quest
        // 2 instead.
        SaveAndPlaySlot1(menu);
        Assert.NotNull(Row(quests, 1));
        menu.Load(0);
        Assert.True(Row(quests, 1) == null && Row(quests, 2) != null);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void AltarUnlocksFireballThatLaunchesAfterASecondAndHits()
    {
        var menu = StartNewGame();
        var altar = Object.FindObjectsOfType<AltarController>().First(a => a.skill == SkillsEnum.Fireboll);
        // Standing 2 m in front of the altar and facing +z, the player waits half a second before
        // the action button is pressed.
        UserControlPerson.instance.position = altar.transform.position - new Vector3(0f, 0f, 2f);
        UserControlPerson.instance.rotation = Quaternion.identity;
        EngineHost.Run(0.5f);
        Object.FindObjectOfType<PanelInteraction>().BtnActionClick();
        EngineHost.Step();

        // Using the altar unlocks the skill, turns the altar off, counts once for quest 4 and
        // opens the rate panel, which the test closes.
        Assert.True(MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Fireboll) && !altar.enabled);
        Assert.Equal(1, MyPlayer.instance.quests.GetProgress(4).progress);
        var rate = menu.saveManager.panelRateUs;
        Assert.True(rate.gameObject.activeSelf);
        rate.Hide();
        var skills = menu.saveManager.skillsController;
        // Skill button 0 shows the aim first. The fireball is still out of sight after 0.8 s and
        // appears in the next 0.2 s.
        skills.SkillButtonClick(0);
        Assert.True(skills.goAim.activeSelf);
        EngineHost.Run(0.8f);
        var fireball = skills.FirebollObject.transform;
        Assert.False(fireball.gameObject.activeSelf);
        // The view aims at a wolf 8 m ahead, away from the altar; the fireball leaves the hand that way.
        var wolf = Object.FindObjectsOfType<AnimalObject>().First(a => a.name == "Wolf").transform;
        // The wolf stands 8 m behind the player, so the shot hits only if it follows the view
        // rather than the altar.
        wolf.position = UserControlPerson.instance.position - new Vector3(0f, 0f, 8f);
        Aim(wolf.position + Vector3.up * 0.8f);
        EngineHost.Run(0.2f);
        Assert.True(fireball.gameObject.activeSelf);
        Assert.InRange(MyPlayer.instance.stats.GetStatValue(StatEnum.ENERGY), 850f, 860f);
        EngineHost.Run(1f);
        // Within another second the fireball is gone and the wolf counts as a kill, with the
        // slot-0 charge and particle effects playing.
        Assert.True(!fireball.gameObject.activeSelf && MyPlayer.instance.Kills == 1);
        var fx = UserControlPerson.instance.GetComponent<PlayerSkillsEnable>();
        Assert.True(fx.charge[0].isPlaying && fx.particles[0].isPlaying);

        // A fresh slot 1 has the altar on again, and reloading slot 0 turns it off.
        SaveAndPlaySlot1(menu);
        Assert.True(altar.enabled);
        menu.Load(0);
        Assert.False(altar.enabled);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void HealAndSpeedNeedEnergyAndCoolDownAndTheBoostEndsHalfway()
    {
        var skills = StartNewGame().saveManager.skillsController;
        EngineHost.Step();
        var player = MyPlayer.instance;
        var ucp = UserControlPerson.instance;
        float walk = ucp.speed;
        // With only 40 energy the speed skill on button 2 does nothing.
        player.stats.SetStatValue(StatEnum.ENERGY, 40f);
        skills.SkillButtonClick(2);
        Assert.Equal(walk, ucp.speed);

        player.stats.SetStatValue(StatEnum.ENERGY, 1000f);
        player.stats.SetStatValue(StatEnum.HP, 500f);
        // Heal and speed together take energy from 1000 to 850, and heal lifts HP from 500 to 520.
        skills.SkillButtonClick(1);
        skills.SkillButtonClick(2);
        Assert.Equal(850f, player.stats.GetStatValue(StatEnum.ENERGY), 0.5f);
        Assert.Equal(520f, player.stats.GetStatValue(StatEnum.HP), 1f);
        Assert.True(ucp.speed > walk);
        // A second heal straight away is refused, so HP stays at 520.
        skills.SkillButtonClick(1);
        Assert.Equal(520f, player.stats.GetStatValue(StatEnum.HP), 1f);

        // At 5 s the speed button's image is 0.7 to 0.8 full and the boost still holds. By 11 s
        // the speed is back to walking.
        EngineHost.Run(5f);
        Assert.InRange(skills.ButtonSkill[2].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount, 0.7f, 0.8f);
        Assert.True(ucp.speed > walk);
        EngineHost.Run(6f);
        Assert.Equal(walk, ucp.speed, 0.01f);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    static int Cleared(PanelMap map)
    {
        // Counts fog pixels whose alpha is exactly 0, meaning uncovered map; tests compare these
        // counts, not positions.
        return map.Fog.sprite.texture.GetPixels().Count(c => c.a == 0f);
    }

    [Fact]
    public void MapClearsFogAsThePlayerGoesPlacesMarkersAndKeepsFogPerSlot()
    {
        var menu = StartNewGame();
        var map = Object.FindObjectOfType<PanelMap>();
        int start = Cleared(map);
        Assert.True(start > 0);
        // Moving 100 m along x uncovers a second patch the size of the first with no overlap, so
        // the count exactly doubles.
        UserControlPerson.instance.position += new Vector3(100f, 0f, 0f);
        UserControlPerson.instance.rotation = Quaternion.Euler(0f, 90f, 0f);
        EngineHost.Step();
        int walked = Cleared(map);
        Assert.Equal(2 * start, walked);

        var altar = Object.FindObjectsOfType<AltarController>().First(a => a.skill == SkillsEnum.OpenMap);
        // The OpenMap altar uncovers much more fog. With the map shown, a player turned 90° about
        // y gives a marker at 270° about z, and no bed or grave marker shows yet.
        altar.ActivateButton();
        var option = menu.saveManager.quests.Template.option;
        option.ShowGroup(0);
        EngineHost.Step();
        Assert.Equal(270f, map.MapPlayer.localEulerAngles.z, 0.01f);
        Assert.False(map.Bed.gameObject.activeSelf || map.Grave.gameObject.activeSelf);
        int opened = Cleared(map);
        Assert.True(opened > walked + 100);

        // Slot 1 has only the starting patch, and slot 0 reloaded gets its opened fog back after
        // one frame.
        option.Hide();
        SaveAndPlaySlot1(menu);
        Assert.Equal(start, Cleared(map));
        menu.Load(0);
        EngineHost.Step();
        Assert.Equal(opened, Cleared(map));
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void ShareTellsTheDaysAndRateUsOpensTheStoreForHighStarsOnce()
    {
        var save = StartNewGame().saveManager;
        // Console output is captured so the share lines can be read, and it is restored before the
        // assertions so a failing one does not leave it redirected.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        MyPlayer.instance.daysCount = 3;
        WorldEvents.ShowShare();
        Assert.Equal("I have survived 3 days!", save.panelShare.Main.text);
        // Both share buttons print lines and close the panel within two frames.
        save.panelShare.Buttonshare();
        save.panelShare.StartShareScreenShot();
        EngineHost.Step(2);
        Console.SetOut(console);
        Assert.False(save.panelShare.gameObject.activeSelf);
        Assert.Contains("Share: I have survived 3 days on the island", output.ToString());
        Assert.Contains("Share: Look at my island!", output.ToString());

        var rate = save.panelRateUs;
        WorldEvents.ShowRateUs();
        Assert.True(rate.gameObject.activeSelf && MApplication.instance.pause);
        // A 3-star rating closes the panel, ends the pause and opens no link, and ShowRateUs no
        // longer shows it afterwards.
        rate.Rate(3);
        Assert.False(rate.gameObject.activeSelf || MApplication.instance.pause);
        Assert.Empty(EngineHost.OpenedUrls);
        WorldEvents.ShowRateUs();
        Assert.False(rate.gameObject.activeSelf);
        // Show forces the panel open again, and 5 stars opens exactly one link, to the store page.
        rate.Show();
        rate.Rate(5);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.survival", Assert.Single(EngineHost.OpenedUrls));
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
