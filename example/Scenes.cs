/*
 * Builds each game scene in code. Register maps scene names to builder methods. Each builder calls
 * Begin, which resets made and Active, then creates objects and adds components through Add so
 * that made records them, and then sets the fields that need real values. Wire() comes last. It
 * fills every still-empty public field: first by reusing a component from made whose type lies
 * outside the UnityEngine namespaces, otherwise by creating a child object, and it recurses into
 * new components to a limited depth. Some builders change Wire-created objects afterwards, so
 * steps that rely on those fields must follow Wire().
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BelnoFen.DrawGUI;
using BelnoFen.Game.Controllers;
using BelnoFen.Game.Utility.WorldCell;
using RootMotion;
using RootMotion.Demos;
using RootMotion.FinalIK;
using Survival.Building;
using Survival.Interface.Game;
using Survival.Interface.Game.AfterResurrect;
using Survival.Interface.Game.Building;
using Survival.Interface.Game.Craft;
using Survival.Interface.Game.Die;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Game.NewItem;
using Survival.Interface.Game.PlayerChest;
using Survival.Interface.Game.Quests;
using Survival.Interface.Game.Settings;
using Survival.Interface.Game.Shop;
using Survival.Interface.Game.Tutorial;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of the game as the Unity editor would hold them: built from code, wired by Wire().
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The name given to the last Begin call, printed by Program once the run ends.
    /// </summary>
    public static string Active;
    /// <summary>
    /// Guards Prefabs() so it runs at most once even if Register is called again.
    /// </summary>
    static bool prefabs;
    /// <summary>
    /// Every component added through Add since the last Begin, in order. Get, Wire, Value and the
    /// Game loop search it. Components that Wire creates through New are not added to it.
    /// </summary>
    static readonly List<Component> made = new List<Component>();

    /// <summary>
    /// Program loads "Splash" by name after this, so that builder must be registered here. Each
    /// builder runs when its scene is loaded.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Splash", Splash);
        EngineHost.RegisterScene("DownloadObb", DownloadObb);
        EngineHost.RegisterScene("SceneLoader", SceneLoader);
        EngineHost.RegisterScene("Game", Game);
        EngineHost.RegisterScene("Island", Island);
        RegisterTools();
        if (!prefabs)
        {
            prefabs = true;
            Prefabs();
        }
    }

    public static void Splash()
    {
        Begin("Splash");
        // Splash names DownloadObb as the next scene to load.
        Add<SplashScreen>(Ui("Canvas", null)).LoadScene = "DownloadObb";
        Wire();
    }

    public static void DownloadObb()
    {
        Begin("DownloadObb");
        Add<DownloadObbExample>(new GameObject("DownloadObb"));
        Wire();
    }

    public static void SceneLoader()
    {
        Begin("SceneLoader");
        // global:: picks the SceneLoader type, since this class's SceneLoader method has the same
        // name.
        Add<global::SceneLoader>(Ui("Canvas", null));
        Wire();
    }

    public static void Game()
    {
        Begin("Game");
        foreach (var t in new[] { typeof(SpawnResourceController), typeof(SpawnAnimalController), typeof(SpawnChestController),
            typeof(SpawnBuildingController), typeof(WorldToCellLoad), typeof(PullObjects), typeof(SaveManager), typeof(AutoSave),
            typeof(UpdateGameTime), typeof(StatsCounter), typeof(DoOnMainThread), typeof(AverageFPS), typeof(MusicController),
            typeof(DropItems), typeof(BuildScript), typeof(TOD_Sky), typeof(FPSDisplay) })
        {
            // One object per controller, named after its type, so Get and Wire can find each one
            // in made.
            Add(t, new GameObject(t.Name));
        }
        // Only the controllers added so far are checked, so any SpawnController subclass in the
        // list above gets LoadPart set.
        foreach (var c in made)
        {
            if (c is SpawnController s)
            {
                s.LoadPart = true;
            }
        }
        var music = Get<MusicController>();
        music.musics = new List<MusicEnterval>();
        for (int i = 0; i < 2; i++)
        {
            // Two tracks under the music object, with starts 6 (i 0) and 18 (6 + 12 × 1) and an
            // interval of 12 each.
            music.musics.Add(new MusicEnterval { clip = Add<MyMusic>(Go("Music" + i, music.transform)), start = 6 + 12 * i, interval = 12 });
        }
        var weather = new GameObject("Weather");
        Add<TOD_Weather>(weather);
        Add<WeatherUpdateer>(weather).enabled = false;

        var player = new GameObject("Player");
        player.tag = "Player";
        // Layer 2 is Unity's built-in Ignore Raycast layer, and the AutoTarget child below uses
        // the same layer.
        player.layer = 2;
        player.transform.position = GetSpawnPoint.GetPoint();
        player.transform.rotation = Quaternion.Euler(GetSpawnPoint.GetRotation());
        player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.8f, 0.6f);
        foreach (var t in new[] { typeof(CharacterThirdPerson), typeof(UserControlPerson), typeof(PlayerSound), typeof(PlayerMoveSound),
            typeof(EquipmentManager), typeof(EquipmentController), typeof(PlayerSkillsEnable), typeof(Grounder), typeof(IKDisable) })
        {
            Add(t, player);
        }
        var ucp = player.GetComponent<UserControlPerson>();
        ucp.modelFirst = Go("ModelFirst", player.transform);
        ucp.modelThird = Go("ModelThird", player.transform);
        ucp.AnimatorFirst = ucp.modelFirst.AddComponent<Animator>();
        ucp.AnimatorThird = ucp.modelThird.AddComponent<Animator>();
        ucp.FirePointThird = Go("FirePointThird", player.transform).transform;
        // Set as a local position, so it stays relative to the player wherever the spawn point
        // lies.
        ucp.FirePointThird.localPosition = new Vector3(0.3f, 1.4f, 0.5f);
        var skillsFx = player.GetComponent<PlayerSkillsEnable>();
        // Arr creates children named Charge0 to Charge2 and Particles0 to Particles2, each with a
        // ParticleSystem.
        skillsFx.charge = Arr<ParticleSystem>(player.transform, "Charge", 3);
        skillsFx.particles = Arr<ParticleSystem>(player.transform, "Particles", 3);
        var target = Add<AutoTarget>(Go("AutoTarget", player.transform));
        target.gameObject.layer = 2;
        // A 4-unit trigger sphere around the player, on the same ignored layer.
        var sphere = target.gameObject.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 4f;
        var torch = Go("TorchT", player.transform);
        player.GetComponent<EquipmentController>().TorchT = torch;
        Go("Model", torch.transform);
        Add<Torch>(Go("Light", torch.transform)).gameObject.AddComponent<Light>();
        Go("Fire", torch.transform).AddComponent<ParticleSystem>();
        // The torch's children are built while it is active, and the whole torch is hidden last.
        torch.SetActive(false);

        var pivot = Go("CameraPivot", player.transform);
        // The pivot is 1.6 above the player's origin, and the main camera and the sky camera hang
        // beneath it.
        pivot.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        var cam = Go("Main Camera", pivot.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Add<CameraController>(cam);
        Go("CameraSky", cam.transform).AddComponent<Camera>();

        Get<WorldToCellLoad>()._TargetPoint = player.transform;
        var rain = Add<RainController>(new GameObject("Rain"));
        Go("RainParticles", rain.transform).AddComponent<ParticleSystem>();
        rain.Player = player.transform;
        // The sea is a 10000 by 20 by 10000 box centred 60 below the spawn point. The lake is 20
        // by 20 by 20 at (60, -6, 60) from it.
        Water<UnderSeaWater>("Sea", new Vector3(0f, -60f, 0f), 10000f);
        Water<UnderLakeWater>("Lake", new Vector3(60f, -6f, 60f), 20f);
        Add<WaterCircle>(new GameObject("WaterCircle")).gameObject.AddComponent<ParticleSystem>();
        Thing<AltarController>("AltarFireboll", "AltarController", new Vector3(-20f, 0f, 30f)).skill = SkillsEnum.Fireboll;
        Thing<AltarController>("AltarMap", "AltarController", new Vector3(25f, 0f, 35f)).skill = SkillsEnum.OpenMap;
        Thing<SavePoint>("Bed", "SavePoint", new Vector3(-6f, 0f, -6f));
        var fireball = Add<Fireboll>(new GameObject("Fireboll"));
        // The fireball starts inactive and is handed to SkillsController further down.
        fireball.gameObject.SetActive(false);

        var canvas = (RectTransform)Ui("Canvas", null).transform;
        // The canvas size is copied from the screen size at build time.
        canvas.sizeDelta = new Vector2(Screen.width, Screen.height);
        // This runs before Wire(), so touchInput must already be non-null on a new
        // CameraController.
        cam.GetComponent<CameraController>().touchInput.canvas = canvas;
        var hud = Ui("PanelMain", canvas).transform;
        var sliders = Add<SlidersController>(Ui("PanelSliders", hud));
        Add<PanelInteraction>(Ui("PanelInteraction", hud))._player = player;
        var joystick = Add<JoystickController>(Ui("PanelJoystick", hud));
        // Arr names the buttons Move0, Move1, Build0 and Build1. They are UI objects because the
        // joystick sits under a RectTransform.
        joystick.BtnMove = Arr<GameObject>(joystick.transform, "Move", 2);
        joystick.BtnBuild = Arr<GameObject>(joystick.transform, "Build", 2);
        var fastHud = Ui("PanelFastInventory", hud).transform;
        var skills = Add<SkillsController>(Ui("PanelSkills", hud));
        skills.ButtonSkill = Arr<GameObject>(skills.transform, "Skill", 3);
        foreach (var b in skills.ButtonSkill)
        {
            Ui("Icon", b.transform).AddComponent<Image>();
            Ui("Lock", b.transform);
        }
        skills.FirebollObject = fireball.gameObject;
        Add<TargetHP>(Ui("TargetHP", hud));
        var newItem = Add<PanelNewItem>(Ui("PanelNewItem", hud));
        // Tpl returns an inactive slot, so the template itself stays hidden.
        newItem.template = Tpl<PanelNewItemSlotTemplate>("Template", newItem.transform).gameObject;
        Add<GiftManager>(Ui("Gift", hud, false));
        Add<TargetUI>(Ui("TargetUI", hud, false));

        var menu = Add<PanelMenu>(Ui("PanelMenu", canvas));
        menu.cameraPivot = pivot;
        menu.cameraMain = cam;
        menu.panelMain = hud.gameObject;
        // The menu camera values are fixed here and not left to Wire(), which would fill no value
        // types anyway.
        menu.cameraStartRotation = new Vector3(10f, 180f, 0f);
        menu.cameraStartPos = new Vector3(0f, 1f, -4f);
        menu.cameraEndPos = new Vector3(0f, 0.5f, -3f);
        menu.time = 1f;
        var title = Ui("Title", menu.transform);
        title.AddComponent<Text>().text = "#NewGame";
        Add<LocalizationStaticText>(title);
        var newGame = Add<PanelNewGame>(Ui("PanelNewGame", menu.transform));
        var load = Add<PanelLoad>(Ui("PanelLoad", menu.transform));
        for (int i = 0; i < 3; i++)
        {
            // The new-game and load panels each get slots 0 to 2 with matching ids.
            Slot<PanelNewGameSlot>("Slot" + i, newGame.transform).id = i;
            Slot<PanelLoadSlot>("Slot" + i, load.transform).id = i;
        }
        var option = Add<PanelOption>(Ui("PanelOption", canvas)).transform;

        // Every option tab starts inactive under PanelOption.
        var inv = Add<PanelInventory>(Ui("PanelInventory", option, false));
        inv.panelContentRectTransform = Grid("Content", inv.transform);
        inv.panelTemplateRectTransform = Tpl<PanelInventoySlotTemplate>("Template", inv.transform);
        inv.itemAddNew = Ui("AddCell", inv.panelContentRectTransform).transform;
        Add<PanelInventortBuyCell>(Ui("BuyCell", inv.transform, false));
        Add<PanelInventoryInfo>(Ui("Info", inv.transform));
        var fast = Add<PanelInventoryFast>(Ui("PanelInventoryFast", inv.transform));
        // Six pairs share slot id i: one slot in the inventory panel and one on the HUD's fast
        // bar.
        fast.fastSlots = new PanelInventoryFastSlot[6];
        fast.fastInventoryslot = new PanelFastInventorySlot[6];
        for (int i = 0; i < 6; i++)
        {
            (fast.fastSlots[i] = Slot<PanelInventoryFastSlot>("Slot" + i, fast.transform)).slotId = i;
            (fast.fastInventoryslot[i] = Slot<PanelFastInventorySlot>("Slot" + i, fastHud)).slotId = i;
        }

        var craft = Add<PanelCraft>(Ui("PanelCraft", option, false));
        // Toggles turns the first toggle on, and selectType names that same first tab.
        craft.toggleGroup = Toggles(craft.transform, "Instruments", "Weapon", "Clother", "Buildings");
        craft.selectType = "Instruments";
        var recipes = Add<PanelCraftRecipe>(Ui("Recipes", craft.transform));
        recipes.panelCraftPageTemplate = Tpl<PanelCraftPage>("PageTemplate", recipes.transform);
        for (int i = 0; i < 20; i++)
        {
            Slot<PanelCraftSlotTemplate>("Slot" + i, recipes.panelCraftPageTemplate);
        }
        Add<PanelCraftRecipeInfo>(Ui("Info", craft.transform));
        var ingredients = Add<PanelCraftIngredients>(Ui("Ingredients", craft.transform));
        ingredients.panelTemplateRectTransform = Tpl<PanelCraftIngredientTemplate>("Template", ingredients.transform);

        var build = Add<PanelBuilding>(Ui("PanelBuilding", option, false));
        build.panelTemplateRectTransform = Tpl<PanelBuildingSlotTemplate>("Template", build.transform);
        build.toggleGroup = Toggles(build.transform, "BuildingsWood", "BuildingsStone", "BuildingsInterior", "BuildingsOther");

        var shop = Add<PanelShop>(Ui("PanelShop", option, false));
        shop.toggleGroup = Toggles(shop.transform, "Gold", "Items");
        var gold = Add<PanelShopGold>(Ui("PanelShopGold", shop.transform));
        gold.panelTemplateRectTransform = Tpl<PanelShopSlotTemplate>("Template", gold.transform);
        gold.panelOfferRectTransform = (RectTransform)Add<PanelOfferBuyShop>(Ui("Offer", gold.transform)).transform;
        var items = Add<PanelShopItem>(Ui("PanelShopItem", shop.transform, false));
        items.toggleGroup = Toggles(items.transform, "Resources", "Instruments", "Weapon", "Clother", "Other");
        Add<PanelShopItemSelect>(Ui("Select", items.transform));

        var settings = Add<PanelSettings>(Ui("PanelSettings", option, false));
        settings.langLocaliz = new[] { Resources.Load<Sprite>("UI/EN"), Resources.Load<Sprite>("UI/RU") };
        settings.imglang = Ui("Lang", settings.transform).AddComponent<Image>();
        settings.imglang.sprite = settings.langLocaliz[0];

        var map = Add<MapOpener>(Ui("PanelMap", option, false));
        var quests = Add<PanelQuests>(Ui("PanelQuests", option, false));
        quests.Template = Slot<QuestTemplate>("Template", quests.transform, false);
        // Seven tabs, and Arr makes seven buttons Tab0 to Tab6, so buttons[i] and groups[i] line
        // up in this order.
        var tabs = new Component[] { map, inv, craft, quests, shop, build, settings };
        option.GetComponent<PanelOption>().groups = Array.ConvertAll(tabs, c => c.gameObject);
        option.GetComponent<PanelOption>().buttons = Arr<Button>(option, "Tab", tabs.Length);
        foreach (var t in new[] { typeof(PanelDie), typeof(PanelAfterResurrect), typeof(PanelShare), typeof(PanelLoot), typeof(PanelSavePosition),
            typeof(PanelPlayerChest), typeof(PanelRateUs), typeof(PanelAdmin) })
        {
            // Each of these panels is a hidden UI object named after its type, left for Wire() to
            // fill.
            Add(t, Ui(t.Name, canvas, false));
        }
        var push = Add<PushController>(Ui("PushController", canvas));
        // Seven of each per day entry, Reward0 to Reward6 and so on, with every current-day marker
        // starting hidden.
        push.RewardCount = Arr<Text>(push.transform, "Reward", 7);
        push.DayNumber = Arr<Text>(push.transform, "Day", 7);
        push.Checkmark = Arr<GameObject>(push.transform, "Check", 7);
        push.CurrentDay = Arr<GameObject>(push.transform, "Current", 7);
        Array.ForEach(push.CurrentDay, d => d.SetActive(false));

        var tutorial = Add<TutorialController>(Ui("Tutorial", canvas, false));
        tutorial.Player = player;
        tutorial.PanelSliders = sliders.gameObject;
        tutorial.PanelFastInventory = fastHud.gameObject;
        tutorial.panelJoystick = joystick.gameObject;
        var hand = Ui("Hand", tutorial.transform);
        hand.AddComponent<Image>();
        tutorial.Hand = Add<HandTween>(hand);
        tutorial.Hand.speed = 2f;
        // These tutorial fields get fresh objects under the HUD before Wire() runs. Survival()
        // then reads BtnAction from them.
        Place(tutorial, hud, "BtnJump", "BtnRun", "BtnAction", "BtnSwitchCamera", "BtnSettings", "bntbuild", "BtnGift", "btnShareScreen");
        // The sub-builders run after the main objects exist, since they look those up with Get.
        Loot();
        Survival();
        Quests();
        Shop();
        World();
        Building();
        // Wire() comes after every explicit assignment, so it fills only what is still empty.
        Wire();
        // Admin() adds listeners to controls that Wire() has only just created, so it must come
        // after it.
        Admin();
    }

    static void Begin(string scene)
    {
        Active = scene;
        Console.WriteLine("Scene " + scene);
        // Clearing made keeps Get and Wire from reaching components of the previous scene.
        made.Clear();
    }

    public static GameObject Go(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        // SetParent keeps the world position by default, so the local position is reset to put the
        // object at its parent's origin.
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        // UI objects get a RectTransform and, unlike Go, keep whatever position SetParent leaves
        // them.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.SetActive(active);
        return go;
    }

    static T Get<T>() where T : Component
    {
        // Returns the first component in made that is a T, or null when none is found.
        return (T)made.Find(c => c is T);
    }

    static Component Add(Type t, GameObject go)
    {
        // Only components added here enter made and can be reused by Get and Wire.
        var c = go.AddComponent(t);
        made.Add(c);
        return c;
    }

    static T Add<T>(GameObject go) where T : Component
    {
        return (T)Add(typeof(T), go);
    }

    static T Thing<T>(string name, string tag, Vector3 offset) where T : Component
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.transform.position = GetSpawnPoint.GetPoint() + offset;
        // A trigger box collider at the spawn point plus the offset, tagged with the given tag.
        go.AddComponent<BoxCollider>().isTrigger = true;
        return Add<T>(go);
    }

    static void Water<T>(string name, Vector3 offset, float size) where T : Component
    {
        // Water volumes are untagged, and their box is given the size across and a fixed height of
        // 20.
        Thing<T>(name, "Untagged", offset).GetComponent<BoxCollider>().size = new Vector3(size, 20f, size);
    }

    static T Slot<T>(string name, Transform parent, bool active = true) where T : Component
    {
        var go = Ui(name, parent, active);
        // Every slot has both a Button and a Toggle on the same object.
        var button = go.AddComponent<Button>();
        var toggle = go.AddComponent<Toggle>();
        var slot = Add<T>(go);
        if (slot is Survival.Interface.SlotTemplate cell)
        {
            cell._thisBtn = button;
            cell._thisToogle = toggle;
            // GetMethod finds only a public BtnClick. Without one the handler is null and Listen
            // adds nothing.
            Listen(toggle, cell, typeof(T).GetMethod("BtnClick"));
        }
        return slot;
    }

    /// <summary>
    /// The cell's toggle calls the cell's handler, as its prefab's persistent listener (a clone's calls the clone).
    /// </summary>
    static void Listen(Toggle toggle, Component cell, MethodInfo handler)
    {
        if (handler != null)
        {
            // Invoke passes no arguments, so BtnClick must take none.
            toggle.onValueChanged.AddListener(on => handler.Invoke(cell, null));
        }
    }

    static RectTransform Tpl<T>(string name, Transform parent) where T : Component
    {
        return (RectTransform)Slot<T>(name, parent, false).transform;
    }

    static RectTransform Grid(string name, Transform parent)
    {
        var go = Ui(name, parent);
        var grid = go.AddComponent<GridLayoutGroup>();
        // Cells are 100 by 100 with 10 of spacing.
        grid.constraintCount = 5;
        grid.cellSize = new Vector2(100f, 100f);
        grid.spacing = new Vector2(10f, 10f);
        return (RectTransform)go.transform;
    }

    static Toggle[] Toggles(Transform parent, params string[] names)
    {
        var all = Array.ConvertAll(names, n => Ui(n, parent).AddComponent<Toggle>());
        // The first name's toggle starts on, and at least one name is needed.
        all[0].isOn = true;
        return all;
    }

    static T[] Arr<T>(Transform parent, string name, int n) where T : class
    {
        var all = new T[n];
        for (int i = 0; i < n; i++)
        {
            var go = parent is RectTransform ? Ui(name + i, parent) : Go(name + i, parent);
            // For GameObject the new object itself is stored, and for any other T a component of
            // that type is added.
            all[i] = typeof(T) == typeof(GameObject) ? go as T : go.AddComponent(typeof(T)) as T;
        }
        return all;
    }

    /// <summary>
    /// Gives the named fields of c fresh objects under parent instead of under c.
    /// </summary>
    static void Place(Component c, Transform parent, params string[] fields)
    {
        // Each name must be a public instance field of c, or GetField returns null and SetValue
        // throws. Depth 0 lets New fill the whole new component.
        foreach (var name in fields)
        {
            var f = c.GetType().GetField(name);
            f.SetValue(c, New(f.FieldType, name, parent, 0));
        }
    }

    /// <summary>
    /// Does what the inspector would: each unassigned public field of c gets the scene's instance of a game type,
    /// else a fresh child holding that component; strings, lists, arrays and curves get empty values.
    /// </summary>
    static void Wire()
    {
        // The index walks made in insertion order, so earlier components are filled first and are
        // the ones Value finds when reusing.
        for (int i = 0; i < made.Count; i++)
        {
            Fill(made[i], 0);
        }
    }

    static void Fill(Component c, int depth)
    {
        // Only public instance fields are filled, and value-type fields are never null, so they
        // are left as they are.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var t = f.FieldType;
            var v = f.GetValue(c);
            // Unity objects compare equal to null when unassigned or destroyed, so those fields
            // are filled too.
            if (v is UnityEngine.Object o ? o == null : v == null)
            {
                v = Value(t.IsArray ? t.GetElementType() : t, f.Name, c.transform, depth);
                if (t.IsArray)
                {
                    // An array of Unity objects gets one element holding the new value. A string
                    // array or a list array gets an empty array.
                    var a = Array.CreateInstance(t.GetElementType(), v is UnityEngine.Object ? 1 : 0);
                    if (a.Length > 0)
                    {
                        a.SetValue(v, 0);
                    }
                    v = a;
                }
                f.SetValue(c, v);
            }
        }
    }

    static object Value(Type t, string name, Transform parent, int depth)
    {
        if (t == typeof(string))
        {
            return "";
        }
        if (t == typeof(AnimationCurve))
        {
            // A flat curve at 1 from time 0 to 1.
            return AnimationCurve.Linear(0f, 1f, 1f, 1f);
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            return Activator.CreateInstance(t);
        }
        // Assets are loaded from Resources by the field's own name, so a field named icon loads
        // the resource "icon".
        if (Asset(t))
        {
            return Load(t, name);
        }
        // depth < 3 stops the recursion. Wire fills at depth 0, New creates at depth 1 to 3, and a
        // Fill at depth 3 gets null for its object fields. Abstract types also get null.
        if ((t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract && depth < 3)
        {
            // Types outside the UnityEngine namespaces reuse the first matching component in made,
            // so a PanelMenu field gets the scene's PanelMenu. Buttons, images and other
            // UnityEngine types are always created anew.
            bool own = t.Namespace == null || !t.Namespace.StartsWith("UnityEngine");
            return (own ? made.Find(t.IsInstanceOfType) : null) ?? New(t, name, parent, depth + 1);
        }
        return null;
    }

    static bool Asset(Type t)
    {
        // Unity objects that are neither components nor GameObjects, such as sprites or materials,
        // count as assets.
        return typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject);
    }

    static object Load(Type t, string name)
    {
        // Reflection picks the generic Resources.Load<T>(string) overload, closes it over t and
        // calls it with the field name.
        return typeof(Resources).GetMethod("Load", 1, new[] { typeof(string) }).MakeGenericMethod(t).Invoke(null, new object[] { name });
    }

    static object New(Type t, string name, Transform parent, int depth)
    {
        // Under a RectTransform parent the child is a UI object. A GameObject field gets the
        // object itself and a Transform field its transform. Any other component is added and
        // filled at the same depth.
        var go = parent is RectTransform ? Ui(name, parent) : Go(name, parent);
        if (t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t))
        {
            return t == typeof(GameObject) ? go : go.transform;
        }
        var c = go.AddComponent(t);
        Fill(c, depth);
        return c;
    }
}
