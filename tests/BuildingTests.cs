/*
 * Runs the building flow through the game's own UI objects. Each test starts a new game with build
 * items in the bag, turns the camera so the ghost block follows the aim point, and uses the build
 * button to place, reject or remove blocks. The build controller's block list is read throughout;
 * the same list is emptied by a new game and refilled by a load. A save, a new game in slot 1 and
 * a load of slot 0 check that placed blocks and their links come back. Each test ends by requiring
 * that the engine logged no errors.
 */
using System.Collections.Generic;
using Survival.Building;
using Survival.Interface.Game.Building;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Menu;
using UnityEngine;
using Xunit;

public class BuildingTests : GameTest
{
    PanelMenu menu;
    PanelBuilding panel;
    BuildScript build;
    /// <summary>
    /// Held by reference, so it shows later placements, the clearing by a new game and the blocks a
    /// load brings back.
    /// </summary>
    List<BuildBlock> built;

    // A new game in slot 0 with the given build items; the building panel and script of the scene.
    void Begin(params int[] items)
    {
        menu = StartNewGame();
        panel = Object.FindObjectOfType<PanelFastInventorySlot>().panelBuilding;
        build = SpawnBuildingController.instance.buildScript;
        built = SpawnBuildingController.instance.buildings;
        // One item per id, so each block type can be placed once; placing the floor uses up its
        // only item, which is why its count later reads 0.
        foreach (int id in items)
        {
            MyPlayer.instance.AddItem(id, 1);
        }
    }

    /// <summary>
    /// Selects a block type, aims the ghost at p, builds and steps a frame so the new block is
    /// appended, then returns the last entry; if nothing was built, that is an older block, or an
    /// index error on an empty list.
    /// </summary>
    BuildBlock Place(string name, Vector3 p)
    {
        panel.SetBuildType(name);
        Aim(p);
        build.BtnBuildClick();
        EngineHost.Step();
        return built[built.Count - 1];
    }

    [Fact]
    public void FloorSnapsToGridWallSnapsToItsEdgeAndBothComeBackOnLoad()
    {
        Begin(2000100, 2000101);
        // Showing the panel for the floor item puts up the floor ghost, so the aim below has a
        // ghost to colour.
        panel.Show(MyPlayer.instance.items.GetItemsType("BuildingsWood").Find(i => i.itemInfo.itemId == 2000100));
        // Green marks a ghost that may be built; the red case is in the next test.
        Assert.Equal(Color.green, Aim(Ground(0.5f, 2.5f)).GetComponent<Renderer>().material.color);
        build.BtnBuildClick();
        EngineHost.Step();
        Vector3 floor = built[0].transform.position;
        // Both checks pass only if x and z are whole multiples of 3, so the floor is snapped onto
        // a 3-unit grid rather than left at the aim point.
        Assert.Equal(0f, floor.x % 3f);
        Assert.Equal(0f, floor.z % 3f);

        // Aimed 1 unit in from the floor centre and 0.2 up, the wall goes to the floor's edge at
        // 1.5 in z and 0.1 up; == allows a squared distance under 1e-10, so float error passes
        // where Assert.Equal would compare exactly.
        BuildBlock wall = Place("WoodWall", floor + new Vector3(0f, 0.2f, 1f));
        Assert.True(wall.transform.position == floor + new Vector3(0f, 0.1f, 1.5f));
        // The wall records the floor it snapped to by that floor's uniqueId.
        Assert.Equal(built[0].uniqueId, wall.GetClickObjectId());
        Assert.Equal(0, MyPlayer.instance.items.GetItemCountByTemplateId(2000100));
        Assert.Null(Object.FindObjectOfType<BuildBlockMoving>());

        menu.saveManager.SaveGame();
        EngineHost.Step(2);
        // A new game in slot 1 must clear the placed blocks before the load of slot 0 brings them
        // back.
        NewGame(menu, 1);
        Assert.Empty(built);
        menu.Load(0);
        EngineHost.Step(2);
        Assert.Equal(2, built.Count);
        // Assert.Equal uses exact Equals, so the floor must come back at the very same position.
        Assert.Equal(floor, built[0].transform.position);
        Assert.Equal(built[0].uniqueId, built[1].GetClickObjectId());
        Assert.True(built[1].transform.position == floor + new Vector3(0f, 0.1f, 1.5f));
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void InvalidGhostIsNotBuiltAndCancelTakesTheGhostAway()
    {
        Begin(2000101);
        panel.SetBuildType("WoodWall");
        BuildBlock ghost = Aim(Ground(0.5f, 2.5f));
        // With no floor placed, a wall aimed at bare ground is not buildable and shows red.
        Assert.False(ghost.canBuild);
        Assert.Equal(Color.red, ghost.GetComponent<Renderer>().material.color);
        build.BtnBuildClick();
        EngineHost.Step();
        Assert.Empty(built);
        // The rejected build keeps the wall item in the bag and removes the ghost.
        Assert.Equal(1, MyPlayer.instance.items.GetItemCountByTemplateId(2000101));
        Assert.Null(Object.FindObjectOfType<BuildBlockMoving>());

        panel.SetBuildType("WoodWall");
        ghost = Aim(Ground(0.5f, 2.5f));
        build.BtnCancelClick();
        // ghost still points at the old object, so activeSelf reads its state after the cancel.
        Assert.False(ghost.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void PlacedCampfireBurnsAndIsRemovedWhenSelectedTwice()
    {
        Begin(2000401);
        BuildBlock fire = Place("Campfire", Ground(0.5f, 2.5f));
        Assert.True(fire.GetComponent<FireObject>().fire.activeSelf);

        // Aiming at the placed campfire, 0.25 above its base, targets that block instead of
        // raising a ghost.
        Aim(fire.transform.position + new Vector3(0f, 0.25f, 0f));
        build.BtnBuildClick();
        // The first click only selects the block, shown in blue, and leaves it in place; the
        // second removes it from both lists and hides it.
        Assert.Single(built);
        Assert.Equal(Color.blue, fire.GetComponent<Renderer>().material.color);
        build.BtnBuildClick();
        Assert.Empty(built);
        Assert.Empty(MyPlayer.instance.buildings.buildings);
        Assert.False(fire.gameObject.activeSelf);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    // BuildBlock.FindMaxValue takes the y branch when |y| is the largest.
    [Fact]
    public void PlacedBlockSnapsMostlyUpwardDirectionToY()
    {
        Begin(2000100);
        BuildBlock floor = Place("WoodFloor", Ground(0.5f, 2.5f));
        // In (0.1, 0.9, 0.4), |y| of 0.9 is above 0.4 and 0.1, so the result must be exactly (0,
        // 1, 0) under Assert.Equal's exact compare.
        Assert.Equal(Vector3.up, floor.FindMaxValue(new Vector3(0.1f, 0.9f, 0.4f)));
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
