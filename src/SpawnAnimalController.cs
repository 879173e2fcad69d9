/*
 * Specializes SpawnController for animals, tying the shared object list to
 * MyPlayer.instance.animals, which holds the despawn records and respawn timing. Spawn and despawn
 * events carrying an object id act on the matching animal. Load hides every animal recorded as
 * despawned, and ShowDespawed makes them visible again.
 */
using UnityEngine;

public class SpawnAnimalController : SpawnController
{
    public override void AddListener()
    {
        base.AddListener();
        Events.instance.AddListener<EventAnimalSpawn>(ActionSpawnStatickObject);
        Events.instance.AddListener<EventAnimalDespawn>(ActionDespawnStatickObject);
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
        Events.instance.RemoveListener<EventAnimalSpawn>(ActionSpawnStatickObject);
        Events.instance.RemoveListener<EventAnimalDespawn>(ActionDespawnStatickObject);
    }

    public override void FillObjects()
    {
        base.FillObjects();
        // FindObjectsOfType returns only active animals, whereas GetChildren, used for cell
        // loading, also includes inactive ones.
        UniqueObject[] Animals = FindObjectsOfType<AnimalObject>();
        for (int i = 0; i < Animals.Length; i++)
        {
            objects.Add(Animals[i]);
        }
    }

    public override void CheckSpawn()
    {
        base.CheckSpawn();
        // Runs on every SpawnController tick with the player's current time; what respawns is
        // decided inside animals.CheckSpawn.
        MyPlayer.instance.animals.CheckSpawn(MyPlayer.instance.time);
    }

    public override void Load()
    {
        base.Load();
        var despawn = MyPlayer.instance.animals.GetDespawed();
        foreach (ResourceDespawed res in despawn)
        {
            // An id with no listed animal is skipped by HideStatickObject, so Load reaches only
            // animals already in the list.
            HideStatickObject(res.id);
        }
    }

    public override void ShowDespawed()
    {
        var despawn = MyPlayer.instance.animals.GetDespawed();
        foreach (ResourceDespawed res in despawn)
        {
            ShowStatickObject(res.id);
        }
    }

    public override bool isDespawned(int objectUniqueId)
    {
        // Inverts isNotDespawned so the base class can despawn animals in a freshly loaded cell.
        return !MyPlayer.instance.animals.isNotDespawned(objectUniqueId);
    }

    public override UniqueObject[] GetChildren(Transform Parent)
    {
        return Parent.GetComponentsInChildren<AnimalObject>(true);
    }

    void ActionSpawnStatickObject(EventAnimalSpawn res)
    {
        SpawnStatickObject(res.objectUniqueId);
    }

    void ActionDespawnStatickObject(EventAnimalDespawn res)
    {
        DespawnStatickObject(res.objectUniqueId);
    }
}
