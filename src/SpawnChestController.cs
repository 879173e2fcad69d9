/*
 * Applies the shared SpawnController behaviour to loot chests, with despawn records and respawn
 * checks held in MyPlayer.instance.chests. Chest spawn and despawn events are routed by object id
 * to the matching chest. On load every chest listed as despawned is hidden until ShowDespawed
 * brings it back.
 */
using UnityEngine;

public class SpawnChestController : SpawnController
{
    public override void AddListener()
    {
        base.AddListener();
        Events.instance.AddListener<EventChestSpawn>(ActionSpawnStatickObject);
        Events.instance.AddListener<EventChestDespawn>(ActionDespawnStatickObject);
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
        Events.instance.RemoveListener<EventChestSpawn>(ActionSpawnStatickObject);
        Events.instance.RemoveListener<EventChestDespawn>(ActionDespawnStatickObject);
    }
    public override void FillObjects()
    {
        base.FillObjects();
        // Used only when LoadPart is off; collects the active chests across the whole scene once.
        LootChest[] chests = FindObjectsOfType<LootChest>();
        for (int i = 0; i < chests.Length; i++)
        {
            objects.Add(chests[i]);
        }
    }

    public override void CheckSpawn()
    {
        base.CheckSpawn();
        // Called every few seconds by the base timer; respawn decisions live in chests.CheckSpawn.
        MyPlayer.instance.chests.CheckSpawn(MyPlayer.instance.time);
    }

    public override void Load()
    {
        base.Load();
        var despawn = MyPlayer.instance.chests.GetDespawed();
        foreach (ResourceDespawed res in despawn)
        {
            HideStatickObject(res.id);
        }
    }

    public override void ShowDespawed()
    {
        var despawn = MyPlayer.instance.chests.GetDespawed();
        foreach (ResourceDespawed res in despawn)
        {
            ShowStatickObject(res.id);
        }
    }

    public override bool isDespawned(int objectUniqueId)
    {
        // True whenever chests.isNotDespawned reports false for the id; the base class checks this
        // as each world cell loads.
        return !MyPlayer.instance.chests.isNotDespawned(objectUniqueId);
    }

    public override UniqueObject[] GetChildren(Transform Parent)
    {
        // The true argument includes inactive chests, so a despawned chest in the cell is still
        // found and listed.
        return Parent.GetComponentsInChildren<LootChest>(true);
    }

    void ActionSpawnStatickObject(EventChestSpawn res)
    {
        SpawnStatickObject(res.objectUniqueId);
    }

    void ActionDespawnStatickObject(EventChestDespawn res)
    {
        DespawnStatickObject(res.objectUniqueId);
    }
}
