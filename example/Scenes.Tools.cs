/*
 * Builds the loader, banner, editor-tool and sample scenes. Each builder starts with Begin, adds
 * components through the shared helpers so that they land in made, and sets the values that
 * matter. Where Wire() is called, it fills the remaining public fields, and the fields it creates
 * are adjusted afterwards.
 */
using System.Collections.Generic;
using BelnoFen.DrawGUI;
using SurvivalClient.EditorHelper;
using UnityEngine;
using UnityEngine.UI;
using WelneTo.Helper;

/// <summary>
/// The album loader, banner and other-apps scenes, the editor tools' scene and the DOTween/FPS samples.
/// </summary>
public static partial class Scenes
{
    static void RegisterTools()
    {
        EngineHost.RegisterScene("SceneLoaderVK", SceneLoaderVK);
        EngineHost.RegisterScene("Banner", Banner);
        EngineHost.RegisterScene("EditorTools", EditorTools);
        EngineHost.RegisterScene("Samples", Samples);
    }

    public static void SceneLoaderVK()
    {
        Begin("SceneLoaderVK");
        var canvas = Ui("Canvas", null);
        // The type is written as global:: because this class's SceneLoaderVK method has the same
        // name.
        var loader = Add<global::SceneLoaderVK>(canvas);
        loader.loader = Add<LoadImageFromVK>(canvas);
        var back = Ui("BackImage", canvas.transform, false);
        back.AddComponent<AspectRatioFitter>();
        loader.backImage = back.AddComponent<Image>();
        Wire();
        // The slider exists only after Wire() has created it for the loader's unassigned field, so
        // it can be hidden only at this point.
        loader.slider.gameObject.SetActive(false);
    }

    public static void Banner()
    {
        Begin("Banner");
        // Both managers come from Service, so their BundleID is set while their objects are still
        // inactive.
        Service<BannerManager>().MarketID = MarketName.google;
        Service<OtherAppManager>().MarketID = MarketName.google;
        // Begin has just cleared made, so at this point it holds only the two service components,
        // and this loop activates just their objects.
        foreach (var go in made.ConvertAll(c => c.gameObject))
        {
            go.SetActive(true);
        }
        var canvas = Ui("Canvas", null).transform;
        var menu = Add<BannerLoaderMenu>(Ui("BannerLoaderMenu", canvas));
        var banner = Add<BannerLoader>(Ui("BannerLoader", canvas));
        banner.ShowBanner = menu.ShowBanner = true;
        banner.nextScene = menu.nextScene = "Game";
        var apps = Add<PanelOtherApps>(Ui("PanelOtherApps", canvas, false));
        apps.template = Slot<PanelOtherAppsSlotTemplate>("Template", apps.transform, false).gameObject;
        Wire();
        // Both banner panels were created by Wire() and are hidden once it has run.
        menu.panelBanner.SetActive(false);
        banner.panelBanner.SetActive(false);
    }

    static T Service<T>() where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // The object is made inactive before the component is added, so Unity holds back the
        // component's Awake and OnEnable until the object is activated, which happens after the
        // reflection write below.
        go.SetActive(false);
        var c = Add<T>(go);
        // T must declare a public instance field named BundleID. Otherwise GetField returns null
        // and this line throws.
        c.GetType().GetField("BundleID").SetValue(c, BuildSettings.bundleGoogle);
        return c;
    }

    /// <summary>
    /// One group per editor tool, as the island's editor scene would hold them before the tool runs.
    /// </summary>
    public static void EditorTools()
    {
        Begin("EditorTools");
        var ground = new GameObject("Terrain");
        ground.tag = "Map";
        ground.AddComponent<BoxCollider>().size = new Vector3(100f, 2f, 100f);
        var control = new Texture2D(4, 4);
        // new Color[16] matches the 4 by 4 texture, and every pixel becomes red before Apply
        // uploads them.
        control.SetPixels(System.Array.ConvertAll(new Color[16], c => Color.red));
        control.Apply();
        ground.AddComponent<Renderer>().sharedMaterial.SetTexture("_Control", control);

        var animals = new GameObject("Animals").transform;
        // Three deer with typeId 1, 2, 1 (1 + i % 2), and alongside them three loot chests with
        // typeId 1, all under Animals.
        for (int i = 0; i < 3; i++)
        {
            var deer = Object.Instantiate(Resources.Load<GameObject>("prefab/Animals/Deer"));
            deer.transform.SetParent(animals);
            deer.GetComponent<AnimalObject>().typeId = 1 + i % 2;
            Go("Chest", animals).AddComponent<LootChest>().typeId = 1;
        }
        var group = Go("Trees", null).AddComponent<UniqueIdGroupResources>();
        group.Type = 3;
        Go("Tree", group.transform).AddComponent<ResourceObject>();
        Go("Tree", group.transform).AddComponent<ResourceObject>();
        Add<SetUniqueIdAnimals>(new GameObject("SetUniqueIdAnimals"));
        Add<SetUniqueIdChest>(new GameObject("SetUniqueIdChest"));
        Add<SetUniqueIdResources>(new GameObject("SetUniqueIdResources"));

        var stone = Add<SetOnTerrain>(new GameObject("Stone"));
        stone.transform.position = new Vector3(3f, 20f, 4f);

        var sort = Add<SortToGrope>(new GameObject("SortToGrope"));
        sort.strPrefix = "Rock";
        sort.Groupe = new GameObject("Rocks").transform;
        // The children mix names that start with the "Rock" prefix and a name that does not.
        foreach (var name in new[] { "Rock1", "Palm1", "Rock2" })
        {
            Go(name, sort.transform);
        }

        // The template is inactive and has no parent, so it does not show up as a scene object of
        // its own.
        var template = Go("Palm", null, false);
        var swap = Add<SwapOnPrefab>(new GameObject("SwapOnPrefab"));
        swap.Template = template;
        var correct = Add<SwapAndCorrectPrefab>(new GameObject("SwapAndCorrectPrefab"));
        correct.newTemplate = template;
        correct.oldTemplate = Go("OldPalm", null, false);
        correct.oldTemplate.transform.position = new Vector3(0f, 1f, 0f);
        // Two boxes under each swapper, at x 0 and 10, on z 5 for SwapOnPrefab and z -5 for
        // SwapAndCorrectPrefab.
        for (int i = 0; i < 2; i++)
        {
            Go("Box", swap.transform).transform.position = new Vector3(10f * i, 0f, 5f);
            Go("Box", correct.transform).transform.position = new Vector3(10f * i, 0f, -5f);
        }

        var island = Add<SwapPrefabOnIsland>(new GameObject("SwapPrefabOnIsland"));
        island.newTestParent = new GameObject("Planted").transform;
        island.PoligonParent = new GameObject("Poligon").transform;
        foreach (var p in new[] { new Vector3(-40f, 0f, -40f), new Vector3(-40f, 0f, 40f), new Vector3(40f, 0f, 40f), new Vector3(40f, 0f, -40f) })
        {
            Go("P", island.PoligonParent).transform.position = p;
        }
        // Children 0 and 2 are the opposite corners (-40, -40) and (40, 40) of the 80 by 80 square
        // polygon.
        island.PointLD = island.PoligonParent.GetChild(0);
        island.PointRU = island.PoligonParent.GetChild(2);
        island.Templates = new List<PutTemplates> { new PutTemplates { Channel = "R", templates = new List<PutTemplate> { new PutTemplate { Object = template } } } };

        var check = Add<ChechPosition>(new GameObject("ChechPosition"));
        // The bushes sit at x 0, 0.5 and 5, so one pair is close together and one is far apart.
        foreach (var x in new[] { 0f, 0.5f, 5f })
        {
            Go("Bush", check.transform).transform.position = new Vector3(x, 0f, 0f);
        }
    }

    public static void Samples()
    {
        Begin("Samples");
        var basics = Add<Basics>(new GameObject("Basics"));
        basics.cubeA = Go("CubeA", null).transform;
        basics.cubeB = Go("CubeB", null).transform;
        Add<Sequences>(new GameObject("Sequences")).target = Go("Target", null).transform;
        Add<FPSDisplay>(new GameObject("FPSDisplay"));
    }
}
