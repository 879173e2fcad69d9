/*
 * Starts the game from the splash scene and from the menu, and checks that a save round trip keeps
 * slots 0 and 1 apart.
 */
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashLoadsTheLoaderWhichLoadsGameAndShowsMenu()
    {
        SceneManager.LoadScene("Splash");
        // Three seconds plus two frames reach the DownloadObbExample scene. Three more seconds
        // replace the SceneLoader with the menu, which shows no Continue button.
        EngineHost.Run(3f);
        EngineHost.Step(2);
        Assert.NotNull(Object.FindObjectOfType<DownloadObbExample>());
        EngineHost.Run(3f);

        Assert.Null(Object.FindObjectOfType<SceneLoader>());
        var menu = Object.FindObjectOfType<PanelMenu>();
        Assert.NotNull(menu);
        Assert.True(MyPlayer.instance.inMenu);
        Assert.False(menu.btnContinue.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void NewGameInEmptySlotAsksTutorialThenStartsAfterCameraTween()
    {
        LoadGame();
        var menu = Object.FindObjectOfType<PanelMenu>();

        menu.panelNewGame.NewGame(0);
        Assert.True(menu.panelNewGame.TutorialWindow.activeSelf);
        // After the tutorial is declined the player stays in the menu until menu.time has passed.
        menu.panelNewGame.NoTutorial();
        Assert.True(MyPlayer.instance.inMenu);
        EngineHost.Run(menu.time + 0.5f);

        Assert.False(MyPlayer.instance.inMenu);
        Assert.True(menu.panelMain.activeSelf);
        // Slot 0 now has a save time, so it counts as used.
        Assert.NotEqual(string.Empty, SaveLoad.GetSaveTimeSlot(0));

        // A used slot asks before it is overwritten.
        menu.panelNewGame.NewGame(0);
        Assert.True(menu.panelNewGame.panelAccept.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void SaveAndLoadRoundTripKeepsSlotsApart()
    {
        var menu = StartNewGame();
        var player = MyPlayer.instance;
        var saved = new Vector3(12f, 0f, -7f);
        UserControlPerson.instance.position = saved;
        player.AddItem(3, 5);
        // The position, five of item 3 and the food value are saved to slot 0, and slot 1 starts
        // without the item.
        player.stats.SetStatValue(StatEnum.FOOD, 40f);
        menu.saveManager.SaveGame();
        EngineHost.Step(2);

        NewGame(menu, 1);
        Assert.Equal(0, MyPlayer.instance.items.GetItemCountByTemplateId(3));

        menu.Load(0);
        EngineHost.Step(2);
        Assert.Equal(saved, UserControlPerson.instance.position);
        Assert.Equal(5, MyPlayer.instance.items.GetItemCountByTemplateId(3));
        // Food may drain a little while frames run, hence 39 to 40. Quest 1's progress of 5
        // matches the reloaded items.
        Assert.InRange(MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD), 39f, 40f);
        Assert.Equal(5, MyPlayer.instance.quests.GetProgress(1).progress);

        // In the game after a load, a balance change saves the slot; an item change within 30 s of that save does not.
        EngineHost.Run(menu.time + 0.5f);
        var moved = UserControlPerson.instance.position += Vector3.right;
        MyPlayer.instance.balance.golds += 10;
        MyPlayer.instance.AddItem(3, 1);
        // Showing the menu brings back the slot as last saved. The moved position proves the gold
        // change saved the slot, and the count of 5 proves the item change did not.
        menu.Show();
        Assert.Equal(moved, UserControlPerson.instance.position);
        Assert.Equal(5, MyPlayer.instance.items.GetItemCountByTemplateId(3));
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
