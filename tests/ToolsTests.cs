/*
 * Tests for the game's scene loader, promotion banners, admin panel, world-cell streaming, editor
 * helpers and tween samples. Each test loads a scene through the hosted engine, advances it by
 * frames (Step) or by seconds (Run), then checks scene objects and the host's logged-error count.
 * Web requests are answered from local folders through EngineHost.MapUrl, so loaders read canned
 * files instead of the network. Finding objects with Find needs the scene in place, which is why
 * Load always steps one frame.
 */
using System;
using System.IO;
using System.Linq;
using BelnoFen.Game.Utility.WorldCell;
using SurvivalClient.EditorHelper;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelneTo.Helper;
using Xunit;
using Object = UnityEngine.Object;

public class ToolsTests : GameTest
{
    /// <summary>
    /// Folder of canned server responses under the test output directory. Server URL prefixes are
    /// mapped onto it so loaders read its files.
    /// </summary>
    static readonly string Promo = Path.Combine(AppContext.BaseDirectory, "promo-server");

    /// <summary>
    /// Returns the first active object of the type, or null when there is none, so NotNull on the
    /// result shows which scene is up.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// SceneManager.LoadScene only takes effect on the next frame, so the single Step is what lets
    /// Find see the new scene's objects.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Step();
    }

    [Fact]
    public void VKLoaderShowsAnAlbumPhotoOrNoneThenLoadsTheLevel()
    {
        // The loader runs twice: once against canned VK API responses, and once against a folder
        // that does not exist, where every request fails. Both runs must still end in the menu.
        foreach (var folder in new[] { Path.Combine(Promo, "vk"), "/unreachable" })
        {
            EngineHost.MapUrl("https://api.vk.com/method/", folder);
            Load("SceneLoaderVK");
            var back = Find<SceneLoaderVK>().backImage;
            var fitter = back.GetComponent<AspectRatioFitter>();
            EngineHost.Run(3f);
            Assert.NotNull(Find<PanelMenu>());
            // A loaded photo gives a sprite 16 px wide. On failure there is no sprite, and ?. with
            // ?? turns that into 0.
            Assert.Equal(folder == "/unreachable" ? 0 : 16, back.sprite?.texture.width ?? 0);
            // The fitter takes the photo's ratio, 16/9 ≈ 1.778. With no photo it stays at 1.
            Assert.Equal(folder == "/unreachable" ? 1f : 16f / 9f, fitter.aspectRatio);
        }
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void BannersAndOtherAppsOpenTheirStorePages()
    {
        EngineHost.MapUrl(MarketSettings.ServerURL, Promo);
        Load("Banner");
        var manager = Find<BannerManager>();
        manager.StopAllCoroutines(); // no config yet: the menu moves on after 10 seconds
        // At 9.5 s the banner menu is still up, and one second later the menu has replaced it,
        // which brackets the 10-second fallback.
        EngineHost.Run(9.5f);
        Assert.NotNull(Find<BannerLoaderMenu>());
        EngineHost.Run(1f);
        Assert.NotNull(Find<PanelMenu>());
        Object.Destroy(manager.gameObject);

        // Object.Destroy only happens at the end of the frame, so this Step removes the old
        // manager before the reload. Find<BannerManager>() later then sees one manager.
        EngineHost.Step();
        Load("Banner");
        // Four frames let the banner config and its 16 px image arrive from the canned folder.
        EngineHost.Step(4);
        var menu = Find<BannerLoaderMenu>();
        Assert.True(menu.isShow && menu.panelBanner.activeSelf && menu.imageBanner.sprite.texture.width == 16);
        menu.ClickBanner();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.tordarix.survival2", EngineHost.OpenedUrls.Last());

        // The true argument includes inactive objects, so the hidden other-apps panel is found
        // before Show opens it.
        var apps = menu.transform.parent.GetComponentsInChildren<PanelOtherApps>(true)[0];
        apps.Show();
        EngineHost.Step(3);
        var slots = apps.content.GetComponentsInChildren<PanelOtherAppsSlotTemplate>();
        Assert.Equal(new[] { "1. Survival 2", "2. Survival 3" }, slots.Select(s => s.TextName.text));
        Assert.Equal("Survive in the woods $0.99", slots[1].TextDescription.text + " " + slots[1].TextCost.text);
        Assert.DoesNotContain(slots, s => s.ImageIcon.sprite == null);
        slots[1].BtnClick();
        Assert.EndsWith("id=com.tordarix.survival3", EngineHost.OpenedUrls.Last());

        // Takes a plain banner rather than the menu subtype, to test the in-game show and close
        // path.
        var banner = Object.FindObjectsOfType<BannerLoader>().First(b => !(b is BannerLoaderMenu));
        banner.Show();
        EngineHost.Step(3);
        Assert.True(banner.isShow);
        banner.CloseBanner();
        EngineHost.Step(5);
        Assert.NotNull(Find<PanelMenu>());
        Assert.Equal(0, EngineHost.ErrorCount);

        // A banner whose image cannot be had closes, and the next scene loads.
        Find<BannerManager>().Banners.ForEach(b => { b.IsLoading = false; b.imageURL += ".missing"; });
        // With IsLoading cleared and every image URL pointing at a file that is not there, the
        // reload must fail the image fetch and still reach the menu.
        Load("Banner");
        EngineHost.Run(0.5f);
        Assert.NotNull(Find<PanelMenu>());
        // The failed image fetch adds exactly one logged error to the count, which was zero
        // before.
        Assert.Equal(1, EngineHost.ErrorCount);
    }

    [Fact]
    public void AdminPanelOpensInDebugOnlyAndSetsThePlayer()
    {
        LoadGame();
        var admin = Find<PanelMenu>().transform.parent.GetComponentsInChildren<PanelAdmin>(true)[0];
        var player = MyPlayer.instance;
        // With isDebug false, Show leaves the panel closed.
        admin.Show();
        Assert.False(admin.gameObject.activeSelf);
        // The flag is on only around the second Show and is reset at once. The panel stays open,
        // which shows the check happens in Show alone.
        BuildSettings.isDebug = true;
        admin.Show();
        BuildSettings.isDebug = false;
        EngineHost.Step();
        Assert.True(admin.gameObject.activeSelf);

        // The dropdown value is an index into the items list, so the index of the template with
        // itemId 14 is looked up.
        admin.itemDropDown.value = ParseObjects.instance.items.Items.FindIndex(i => i.itemId == 14);
        admin.BtnAddItem();
        admin.ToggleSkillHeal.isOn = true;
        // The speed skill's time is zeroed first, so after ResetSkillCD the assertion can see the
        // time set to the full cooldown.
        player.skills.SetSkillTime(SkillsEnum.Speed, 0f);
        admin.ResetSkillCD();
        // The sliders are fractions of each stat's maximum. A maximum of 100 gives 25, which is
        // checked to three decimals.
        admin.sliderHP.value = admin.sliderFood.value = admin.sliderEnergy.value = 0.25f;
        admin.goldInputField.text = "321";
        admin.BtnSetGold();
        admin.bagSizeInputField.text = "30";
        admin.BtnBagSize();
        // Flips whatever useIK currently is, so the check works from either starting value.
        admin.ToggleUseIK.isOn = !MyGameManager.useIK;

        Assert.Equal(1, player.items.GetItemCountByTemplateId(14));
        Assert.True(player.skills.GetSkillActive(SkillsEnum.Heal));
        Assert.Equal(player.skills.GetSkillCoolDown(SkillsEnum.Speed), player.skills.GetSkillTime(SkillsEnum.Speed));
        Assert.All(new[] { StatEnum.HP, StatEnum.FOOD, StatEnum.ENERGY }, s => Assert.Equal(0.25f * player.stats.GetMaxValue(s), player.stats.GetStatValue(s), 3));
        // Gold, bag size and the IK flag are compared as one tuple.
        Assert.Equal((321f, 30, admin.ToggleUseIK.isOn), (player.balance.golds, player.bag.size, MyGameManager.useIK));
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void NearCellsLoadFarOnesReturnDespawnedStayHidden()
    {
        LoadGame();
        // Twenty frames let the cells around the player load their static objects and resources.
        EngineHost.Step(20);
        var loader = Find<WorldToCellLoad>();
        var spawn = Find<SpawnResourceController>();
        // The spawn list holds exactly the ResourceObjects active in the scene.
        Assert.True(loader.WorldStaticObject.childCount > 0 && spawn.objects.Count == Object.FindObjectsOfType<ResourceObject>().Length);

        var tree = spawn.objects[0];
        int id = tree.uniqueId;
        Assert.True(tree.gameObject.activeSelf);
        var action = MyPlayer.instance.resources.GetResourceActions(id, tree.tag);
        // A repeat count of zero marks the action as used up, so CheckDespawn hides the tree
        // within the three seconds run next.
        action.repeat_count = 0;
        MyPlayer.instance.resources.CheckDespawn(action, id);
        EngineHost.Run(3f);
        Assert.False(tree.gameObject.activeSelf);

        var home = loader.TargetPoint.position;
        // The target moves 5000 units along x and along z, far outside every loaded cell.
        // UpdateCells then unloads everything, and the pooled resources sit under parents whose
        // names start with "_".
        loader.TargetPoint.position = home + new Vector3(5000f, 0f, 5000f);
        loader.UpdateCells();
        Assert.Empty(spawn.objects);
        Assert.All(PullObjects.instance.GetComponentsInChildren<ResourceObject>(true), r => Assert.StartsWith("_", r.transform.parent.name));

        loader.TargetPoint.position = home;
        loader.UpdateCells();
        EngineHost.Run(3f);
        // FindObjectsOfType skips inactive objects, so the list holding one more than the scene
        // shows means the despawned tree came back listed but still hidden.
        Assert.Equal(Object.FindObjectsOfType<ResourceObject>().Length + 1, spawn.objects.Count);
        Assert.False(spawn.objects.Find(o => o.uniqueId == id).gameObject.activeSelf);

        // A world under one cell across is one cell.
        var small = new WorldToCellPointCollection { StaticObjects = new[] { new Vector3(0f, 0f, 0f), new Vector3(100f, 0f, 100f) }.Select(p => new WorldStaticObjectTemplate("Bush", p, Quaternion.identity, Vector3.one)).ToArray() };
        // For two bushes 100 units apart, a point at (90, 0, 90) falls in the one cell, and that
        // cell's position is expected at (100, 0, 100).
        small.FindvPoint();
        small.InitSize();
        Assert.Equal(new Vector3(100f, 0f, 100f), small.GetPosition(small.GetCell(new Vector3(90f, 0f, 90f))));
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void EditorToolsDoTheirWork()
    {
        Load("Island");
        // The tool writes under "Data", and the result is compared with the committed file under
        // "data".
        string res = Path.Combine(Application.dataPath, "Resources"), written = Path.Combine(res, "Data", "system", "ItemsPoint.bytes");
        Directory.CreateDirectory(Path.GetDirectoryName(written));
        try
        {
            Find<WorldCellSave>().SaveWorldPosition();
            Assert.Equal(Find<WorldGroupeUniqueObject>().transform.childCount, WorldToCellPointCollection.LoadFromBytes(File.ReadAllBytes(written)).UniqueObjects.Length);
            // The saved bytes must match the committed file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(res, "data", "system", "ItemsPoint.bytes")), File.ReadAllBytes(written));
        }
        finally
        {
            // The name test is case-sensitive, so only a folder actually named "Data" is deleted.
            // A committed "data" folder that the same path reaches on a case-insensitive file
            // system is kept.
            if (Directory.GetDirectories(res).Any(d => Path.GetFileName(d) == "Data"))
            {
                Directory.Delete(Path.Combine(res, "Data"), true);
            }
        }

        Load("EditorTools");
        EngineHost.Step();
        Find<SetUniqueIdAnimals>().Set();
        Find<SetUniqueIdChest>().Set();
        Find<SetUniqueIdResources>().Set();
        // Ids are sorted so the order FindObjectsOfType returns does not matter. Duplicates in the
        // list are expected values.
        Assert.Equal(new[] { 1000001, 1000001, 1000002, 1000002, 1000003, 2000001, 3000000, 3000001 },
            Object.FindObjectsOfType<UniqueObject>().Select(a => a.uniqueId).OrderBy(i => i));

        var stone = Find<SetOnTerrain>();
        stone.Set();
        Assert.Equal(new Vector3(3f, 1f, 4f), stone.transform.position);
        var sort = Find<SortToGrope>();
        sort.Sort();
        // After sorting, one child stays on the sorter and two are moved under Groupe.
        Assert.Equal((1, 2), (sort.transform.childCount, sort.Groupe.childCount));

        Find<SwapOnPrefab>().Swap();
        Find<SwapAndCorrectPrefab>().Swap();
        var palms = Find<SwapOnPrefab>().GetComponentsInChildren<Transform>(true).Concat(Find<SwapAndCorrectPrefab>().GetComponentsInChildren<Transform>(true));
        // Each palm is reduced to the sum of its coordinates and the sums are sorted, so positions
        // can be compared without depending on object order.
        Assert.Equal(new[] { -6f, 4f, 5f, 15f }, palms.Where(t => t.name.StartsWith("Palm")).Select(t => t.position.x + t.position.y + t.position.z).OrderBy(v => v));

        var island = Find<SwapPrefabOnIsland>();
        island.SwapAround();
        // GetComponentsInChildren includes the parent's own transform, which Skip(1) drops.
        var planted = island.newTestParent.GetComponentsInChildren<Transform>().Skip(1);
        Assert.NotEmpty(planted);
        Assert.All(planted, t => Assert.True(t.name == "Palm" && t.position.y == 1f && Mathf.Abs(t.position.x) < 40f));
        // The last row and column of cells are planted too.
        Assert.Contains(planted, t => t.position.x > 14f);
        Assert.Contains(planted, t => t.position.z > 14f);

        var check = Find<ChechPosition>();
        // Check leaves exactly two children under the checker.
        check.Check();
        Assert.Equal(2, check.transform.childCount);
        Assert.Equal(0, EngineHost.ErrorCount);
    }

    [Fact]
    public void SamplesTweenAndOverlayDrawsFrameRate()
    {
        Load("Samples");
        var basics = Find<Basics>();
        var target = Find<Sequences>().target;
        EngineHost.Run(1f);
        // After one second cubeA is near (-2, 2, 0) and cubeB has reached cubeA. The two distances
        // are summed against one tolerance.
        Assert.True(Vector3.Distance(new Vector3(-2f, 2f, 0f), basics.cubeA.position) + Vector3.Distance(basics.cubeA.position, basics.cubeB.position) < 0.1f);
        EngineHost.Run(1f);
        // After two seconds cubeA is back at the origin while the sequence target is near (4, 2,
        // 0) with y scale 0.2.
        Assert.True(basics.cubeA.position.magnitude < 0.1f);
        Assert.True(Vector3.Distance(new Vector3(4f, 2f, 0f), target.position) < 0.1f);
        Assert.Equal(0.2f, target.localScale.y, 1);
        // At 8.5 s in all, the sequence has returned its target to the origin, and the overlay's
        // last label reads "50".
        EngineHost.Run(6.5f);
        Assert.True(target.position.magnitude < 0.1f);
        Assert.Equal("50", EngineHost.LastGuiLabel);
        Assert.Equal(0, EngineHost.ErrorCount);
    }
}
