/*
 * Keeps the list of spawned building blocks in step with building spawn and despawn events. Init
 * subscribes to both events. A spawn event has buildScript create the block under parent and
 * records it. A despawn event finds the block by uniqueId, returns its object to PullObjects and
 * drops it from the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Survival.Building;

public class SpawnBuildingController : MonoBehaviour
{
    static SpawnBuildingController _instance;
    public static SpawnBuildingController instance
    {
        get
        {
            // Looked up lazily once and cached; gives null if no such component is in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<SpawnBuildingController>();
            }
            return _instance;
        }
    }

    public Transform parent;

    public BuildScript buildScript;

    public List<BuildBlock> buildings = new List<BuildBlock>();

    public void Init()
    {
        Events.instance.AddListener<EventBuildingSpawn>(BuildingSpawnListener);
        Events.instance.AddListener<EventBuildingDespawn>(BuildingDespawnListener);
    }


    void OnDestroy()
    {
        Events.instance.RemoveListener<EventBuildingSpawn>(BuildingSpawnListener);
        Events.instance.RemoveListener<EventBuildingDespawn>(BuildingDespawnListener);
    }

    void BuildingSpawnListener(EventBuildingSpawn arg)
    {
        BuildBlock building = buildScript.BuildingSpawn(arg.building, parent);
        // A null result from BuildingSpawn is ignored, so nothing is tracked for it.
        if (building == null)
        {
            return;
        }
        buildings.Add(building);
    }

    void BuildingDespawnListener(EventBuildingDespawn arg)
    {
        Debug.Log("SpawnBuildingController BuildingDespawnListener" + arg.id);
        // Only the first block with this id is removed; an unknown id is logged and otherwise
        // ignored.
        BuildBlock building = buildings.Find(r => r.uniqueId == arg.id);
        if (building == null)
        {
            return;
        }

        PullObjects.Return(building.gameObject);
        buildings.Remove(building);
    }

    public BuildBlock GetBuildBlock(int id)
    {
        return buildings.Find(r => r.uniqueId == id);
    }
}
