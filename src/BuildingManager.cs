/*
 * Stores placed buildings by unique id and hands out those ids. pullItemId mirrors the ids in use:
 * Load rebuilds it from the dictionary and raises a spawn event for each building, and Clear
 * despawns every listed id and empties both collections. BuildingSpawn builds a template from item
 * data under a fresh id, and BuildingDespawn reverses it. SetBuildings swaps the dictionary
 * without touching pullItemId, which only Load refills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Survival.Building;

public class BuildingManager
{
    private List<int> pullItemId = new List<int>();

    /// <summary>
    /// Keyed by buildingUniqueId, which GetNewObjectId keeps distinct from ids already in
    /// pullItemId.
    /// </summary>
    public Dictionary<int, BuildingTemplate> buildings = new Dictionary<int, BuildingTemplate>();

    public void Load()
    {
        pullItemId.Clear();

        foreach (int key in buildings.Keys)
        {
            BuildingTemplate build = buildings[key];

            pullItemId.Add(build.buildingUniqueId);

            WorldEvents.BuildingSpawn(build);
        }
    }

    public void Clear()
    {
        foreach (int id in pullItemId)
        {
            Debug.Log(id);
            WorldEvents.BuildingDespawn(id);
        }

        pullItemId.Clear();
        buildings.Clear();
    }

    public void BuildingSpawn(int buildingId, int clickObjectId, Vector3 pos, int heading)
    {
        // An unknown item id spawns nothing.
        ItemTemplate item = ParseObjects.instance.items.GetTemplateById(buildingId);

        if (item == null)
            return;

        BuildingTemplate building = new BuildingTemplate();
        building.buildingUniqueId = GetNewObjectId();
        building.buildingId = buildingId;
        building.childId = clickObjectId;
        building.pos = pos;
        building.heading = heading;
        // A new building starts at the item's full durability.
        building.currentHp = item.durability;

        buildings.Add(building.buildingUniqueId, building);

        WorldEvents.BuildingSpawn(building);
    }

    public void BuildingDespawn(int id)
    {
        WorldEvents.BuildingDespawn(id);
        ClearId(id);
        buildings.Remove(id);
    }

    /// <summary>
    /// Reuses the first gap above the smallest id, otherwise returns the largest id plus one.
    /// Examples: empty list gives 1; [1,2,4] gives 3; [1,2,3] gives 4; [2,3] gives 4, since space
    /// below the smallest id is never checked.
    /// </summary>
    private int GetNewObjectId()
    {
        if (pullItemId.Count == 0)
        {
            pullItemId.Add(1);
            return pullItemId[pullItemId.Count - 1];
        }

        // Gap search needs ascending order; the new id is appended at the end and the list is
        // sorted again on the next call.
        pullItemId.Sort((v1, v2) => v1.CompareTo(v2));

        for (int i = 0; i < pullItemId.Count - 1; i++)
        {
            if (pullItemId[i + 1] - pullItemId[i] > 1)
            {
                pullItemId.Add(pullItemId[i]+ 1);
                return pullItemId[pullItemId.Count - 1];
            }
        }

        pullItemId.Add(pullItemId[pullItemId.Count - 1]+ 1);
        return pullItemId[pullItemId.Count - 1];
    }

    private void ClearId(int id)
    {
        pullItemId.Remove(id);
    }

    public Dictionary<int, BuildingTemplate> GetBuildings()
    {
        return buildings;
    }

    public void SetBuildings(Dictionary<int, BuildingTemplate> dict)
    {
        buildings = dict;
    }
}
