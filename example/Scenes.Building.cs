/*
 * Two builders used by the Game scene. One lays a wide collider under the spawn point for the
 * ground. The other creates one building prefab per block name, giving each its block component, a
 * renderer and a box collider sized and centred so the block rests on its pivot. Chest and
 * Campfire also get their extra components.
 */
using System;
using System.Collections.Generic;
using Survival.Building;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The flat ground that blocks stand on.
    /// </summary>
    static void Building()
    {
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.size = new Vector3(2000f, 1f, 2000f);
        // The box is 1 unit tall and centred half a unit below the spawn point, so its top face
        // lies exactly at spawn height. For a spawn at y 10, it spans y 9 to 10.
        ground.transform.position = GetSpawnPoint.GetPoint() + Vector3.down * 0.5f;
    }

    /// <summary>
    /// Blank building prefabs: the item's block type, a renderer for the ghost colours and a collider of the block's size, pivot at the bottom.
    /// </summary>
    static void BuildingPrefabs()
    {
        foreach (var (name, type, size) in new[] {
            ("WoodFloor", typeof(BuildBlockType0), new Vector3(3f, 0.2f, 3f)), ("StoneFloor", typeof(BuildBlockType0), new Vector3(3f, 0.2f, 3f)),
            ("WoodWall", typeof(BuildBlockType1), new Vector3(0.2f, 3f, 3f)), ("StoneWall", typeof(BuildBlockType1), new Vector3(0.2f, 3f, 3f)),
            ("WoodWallDoor", typeof(BuildBlockType1), new Vector3(0.2f, 3f, 3f)), ("WoodDoor", typeof(BuildBlockType2), new Vector3(0.2f, 2f, 1f)),
            ("WoodRoof", typeof(BuildBlockType4), new Vector3(3f, 0.2f, 3f)), ("Chest", typeof(BuildBlockType8), new Vector3(1f, 0.8f, 0.6f)),
            ("Campfire", typeof(BuildBlockType6), new Vector3(1f, 0.5f, 1f)) })
        {
            var types = new List<Type> { type, typeof(Renderer) };
            // A Chest gets PlayerChest and Animator, a Campfire gets FireObject, and every other
            // block gets no extra component.
            types.AddRange(name == "Chest" ? new[] { typeof(PlayerChest), typeof(Animator) } : name == "Campfire" ? new[] { typeof(FireObject) } : new Type[0]);
            var go = Prefab("prefab/Buildings/" + name, "House", types.ToArray());
            var box = go.GetComponent<BoxCollider>();
            box.size = size;
            // Lifting the centre by half the height puts the collider's bottom at the pivot. A
            // 3-tall wall has its centre at y 1.5 and spans 0 to 3.
            box.center = new Vector3(0f, size.y / 2f, 0f);
            var block = go.GetComponent<BuildBlock>();
            // The first 14 characters are "BuildBlockType", so the rest is the number.
            // BuildBlockType8 gives 8.
            block.buildType = byte.Parse(type.Name.Substring(14));
            if (block is BuildBlockType1 wall)
            {
                // The beams sit at the wall's two ends along z, at -1.5 and 1.5 for a 3-wide wall.
                wall.LeftBeam.transform.localPosition = new Vector3(0f, 0f, -size.z / 2f);
                wall.RightBeam.transform.localPosition = new Vector3(0f, 0f, size.z / 2f);
            }
            go.GetComponent<FireObject>()?.fire.SetActive(false);
        }
    }
}
