/*
 * Builds prefab objects for the island's art and an editor scene that lays them out, then writes
 * that layout to a file. Prefabs creates each prefab with its tag, collider and components and
 * registers it under its resource path. Island places plain objects in a ring and tagged unique
 * objects in a spiral around the spawn point, with a WorldCellSave object beside them. WriteIsland
 * loads the scene named "Island" and has that WorldCellSave save the positions.
 */
using System;
using System.IO;
using BelnoFen.Game.Utility.WorldCell;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The island: blank placeholder prefabs for the art, and the editor scene that WorldCellSave turns into ItemsPoint.bytes.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Each name is both a prefab under prefab/Static and an object name in Island, which cycles
    /// through them with i % 3.
    /// </summary>
    static readonly string[] Statics = { "Rock", "Palm", "Grass" };
    /// <summary>
    /// Each entry is both the prefab's file name and its tag, so each must also exist as a tag.
    /// </summary>
    static readonly string[] Trees = { "NormTrees", "BigStone", "Bush" };
    static readonly string[] Animals = { "Deer", "Wolf", "Bosses/Bear", "Bosses/Mammoth" };
    /// <summary>
    /// Index-aligned with Animals: Deer 1, Wolf 2, Bosses/Bear 101, Bosses/Mammoth 102; Island uses
    /// these as typeId.
    /// </summary>
    static readonly int[] AnimalIds = { 1, 2, 101, 102 };

    static void Prefabs()
    {
        made.Clear();
        BuildingPrefabs();
        foreach (var name in Statics)
        {
            Prefab("prefab/Static/" + name, "Untagged");
        }
        foreach (var tag in Trees)
        {
            Prefab("prefab/Resources/" + tag, tag, typeof(ResourceObject));
        }
        // Builds Chest1 and Chest2, the same names Island gives its two chests.
        for (int i = 1; i <= 2; i++)
        {
            Prefab("prefab/Static/Chest" + i, "LootChest", typeof(LootChest), typeof(Animator));
        }
        Prefab("prefab/Static/DropBox", "DropboxController", typeof(DropboxController));
        foreach (var name in Animals)
        {
            // For "Bosses/Bear", Prefab names the object "Bear" but registers it under the full
            // path.
            var go = Prefab("prefab/Animals/" + name, "Animals", typeof(AnimalObject), typeof(AnimalController), typeof(AnimalAnimator),
                typeof(NavMeshAgent), typeof(Animator), typeof(NPCSound));
            // autoTarget must already be assigned once the components are added, or this line
            // throws; its object gets a trigger sphere.
            go.GetComponent<AnimalController>().autoTarget.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            // The WALK and FIND_TARGET states get the same "FadeEnd" event at 0.3.
            EngineHost.RegisterClipEvent(go, "State", (int)AnimalAnimator.AnimState.WALK, "FadeEnd", 0.3f);
            EngineHost.RegisterClipEvent(go, "State", (int)AnimalAnimator.AnimState.FIND_TARGET, "FadeEnd", 0.3f);
            if (name == "Deer")
            {
                go.AddComponent<Skeleton>().bones = Go("Bones", go.transform, false);
            }
        }
    }

    static GameObject Prefab(string path, string tag, params Type[] types)
    {
        // The object takes only the last path segment as its name: "prefab/Animals/Bosses/Bear"
        // gives "Bear".
        var go = new GameObject(Path.GetFileName(path));
        // Components added to an inactive object get no Awake or OnEnable until it is activated,
        // so Fill runs on each before they start.
        go.SetActive(false);
        // Unity throws if this tag is not defined in the project's tag list.
        go.tag = tag;
        // Every prefab gets a 1 by 2 by 1 box collider, whatever its other components.
        go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
        foreach (var t in types)
        {
            Fill(go.AddComponent(t), 0);
        }
        EngineHost.RegisterPrefab(path, go);
        // Activation comes after registration, so Awake and OnEnable of the filled components run
        // here.
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// A small island around the spawn point, laid out as the editor scene that WorldCellSave reads.
    /// </summary>
    public static void Island()
    {
        Begin("Island");
        var statics = new GameObject("Static").AddComponent<WorldGroupeStaticObject>().transform;
        var uniques = new GameObject("Unique").AddComponent<WorldGroupeUniqueObject>().transform;
        // WriteIsland finds this object with FindObjectOfType, so exactly this one should exist in
        // the scene.
        new GameObject("WorldCellSave").AddComponent<WorldCellSave>();
        for (int i = 0; i < 12; i++)
        {
            // Angle steps 30 degrees; every third object sits far out at radius 270, the rest at
            // 40 + 15i, e.g. i = 3 gives 90 degrees, r = 270, offset (0, 3, 270); i = 1 gives Palm
            // at r = 55, height 1.
            float a = i * Mathf.PI / 6f, r = i % 3 == 0 ? 270f : 40f + 15f * i;
            Put(statics, Statics[i % 3], new Vector3(Mathf.Cos(a) * r, i % 4, Mathf.Sin(a) * r));
        }
        for (int i = 0; i < 12; i++)
        {
            // Spiral radius 6 + 3i, from 6 at i = 0 to 39 at i = 11; typeId i % 3 + 1 gives
            // NormTrees 1, BigStone 2, Bush 3.
            float a = i * Mathf.PI / 6f, r = 6f + 3f * i;
            Unique(uniques, Trees[i % 3], Trees[i % 3], i % 3 + 1, new Vector3(Mathf.Cos(a) * r, 0f, Mathf.Sin(a) * r));
        }
        for (int i = 0; i < 4; i++)
        {
            // Animals line up from (30, 0, 35) to (-30, 0, 65); the object name drops the
            // "Bosses/" folder.
            Unique(uniques, Path.GetFileName(Animals[i]), "Animals", AnimalIds[i], new Vector3(30f - 20f * i, 0f, 35f + 10f * i));
        }
        // Chests reuse typeIds 1 and 2; their uniqueIds still differ from the trees' and animals'
        // because the child count differs.
        Unique(uniques, "Chest1", "LootChest", 1, new Vector3(6f, 0f, -10f));
        Unique(uniques, "Chest2", "LootChest", 2, new Vector3(-15f, 0f, 15f));
    }

    static GameObject Put(Transform group, string name, Vector3 offset)
    {
        var go = new GameObject(name);
        go.transform.SetParent(group);
        // Offsets are relative to whatever GetSpawnPoint.GetPoint returns when the scene is built.
        go.transform.position = GetSpawnPoint.GetPoint() + offset;
        return go;
    }

    /// <summary>
    /// Every unique object is tagged and given a type and an id within its group.
    /// </summary>
    static void Unique(Transform group, string name, string tag, int typeId, Vector3 offset)
    {
        var go = Put(group, name, offset);
        go.tag = tag;
        var u = go.AddComponent<UniqueObject>();
        u.typeId = typeId;
        // childCount is read after Put parented the object, so it counts the object itself: the
        // first tree gets 1000001, Deer as 13th child 1000013, Bear 101000015, Chest2 2000018; ids
        // stay distinct while a group holds fewer than 1000000 children.
        u.uniqueId = 1000000 * typeId + group.childCount;
    }

    /// <summary>
    /// Runs the editor tool on the island: writes Resources/Data/system/ItemsPoint.bytes under Application.dataPath.
    /// </summary>
    public static void WriteIsland()
    {
        // SceneManager.LoadScene completes on a later frame rather than at once, so the scene's
        // objects are looked up only after EngineHost.Step.
        SceneManager.LoadScene("Island");
        EngineHost.Step();
        // The save target folder is created first; CreateDirectory does nothing when it already
        // exists.
        Directory.CreateDirectory(Application.dataPath + "/Resources/Data/system");
        // FindObjectOfType returns null when no WorldCellSave is loaded, and this call then
        // throws.
        UnityEngine.Object.FindObjectOfType<WorldCellSave>().SaveWorldPosition();
    }
}
